/*
 * Turns each acquisition's squared-magnitude IQ samples into averaged power and dBm envelope
 * traces, publishes them, and computes limit-check results for WiMAX OFDMA and GSM/EDGE. DoAverage
 * is the per-acquisition entry point: it sizes buffers, converts to dBm, and averages either in
 * linear power or in dB depending on the average type. It then publishes the traces and, for
 * GSM/EDGE, extracts the selected slot and may average per-slot powers. The GSM "pick up actives"
 * path averages only sample windows around found bursts, tracks how often each point contributed,
 * and keeps max/min hold buffers. InitializeMaxMinHoldTrace raises a one-shot flag that DoAverage
 * consumes and clears, and DoLimitChecking does nothing unless the last acquisition found a valid
 * burst.
 */
using System;
using System.Collections.Generic;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.PvT
{
	public partial class ResultsGenerator
	{
		/// <summary>
		/// Per-acquisition averaging. m_averageCounter selects the averaging depth and its first
		/// value restarts averages, so calls must follow acquisition order.
		/// </summary>
		public void DoAverage() {
			// Every working buffer is sized to the acquisition point count, because the averaging
			// and copy calls below take m_AcqPoints.Value as their element count.
			m_IQ_Volts.Resize(m_AcqPoints.Value);
			m_IQ_Volts_Avg.Resize(m_AcqPoints.Value);
			m_IQ_MagSqr_Avg.Resize(m_AcqPoints.Value);
			m_IQ_dBm.Resize(m_AcqPoints.Value);
			m_IQ_dBm_Avg.Resize(m_AcqPoints.Value);

			bool doLogAverage = true;
			// The current unaveraged dBm trace is rebuilt on every call, whether or not averaging
			// is on. It feeds log averaging and the max/min hold updates.
			ConvertWattToDBm(m_MacMeas.IQ_Data_MagSqr, m_IQ_dBm, doLogAverage);

			if (m_averageState.Value) {
				switch (m_MeasMode) {
					case MeasMode.WiMAXOFDMA:
						switch ((AverageTypePvT)m_AverageType.Value) {
							// Rms averages linear power and derives dBm from the result, while Log
							// averages dBm and derives power from it. Either way both averaged
							// buffers describe the same trace.
							case AverageTypePvT.Rms:
								BriroDor.Dsp.MathUtilities.VectorAverage<float>(m_MacMeas.IQ_Data_MagSqr, m_IQ_MagSqr_Avg, m_AcqPoints.Value, m_averageCounter.Value, BriroDor.Dsp.MathUtilities.VectorAverageType.Scalar);
								ConvertWattToDBm(m_IQ_MagSqr_Avg, m_IQ_dBm_Avg);
								break;
							case AverageTypePvT.Log:
								BriroDor.Dsp.MathUtilities.VectorAverage<float>(m_IQ_dBm, m_IQ_dBm_Avg, m_AcqPoints.Value, m_averageCounter.Value, BriroDor.Dsp.MathUtilities.VectorAverageType.Scalar);
								ConvertDbmToWatt(m_IQ_dBm_Avg, m_IQ_MagSqr_Avg);
								break;
						}
						break;

					case MeasMode.GSM:
					case MeasMode.EDGE:
						// Evaluated here, before the flag is cleared near the end of this method,
						// so a pending init request reaches the GSM hold logic.
						bool initMaxMinHold = NeedToInitializeMaxMinHold() || m_NeedToInitMaxMin;
						// In PickUpActives mode, averaging is restricted to burst windows and the
						// hold traces are kept inside DoGsmSelectiveTraceAverage instead of
						// UpdateMaxMinHoldTraceGsm.
						if ((GsmPvtTraceAverageMode)this.m_gsmTraceAverageMode.Value == GsmPvtTraceAverageMode.PickUpActives) {
							DoGsmSelectiveTraceAverage(initMaxMinHold);
							PublishMaxMinHoldTraceGsm();
							if (m_MaxHoldState.Value == true || m_MinHoldState.Value == true) {
								UpdateSelectedMaxMinHoldTraceGsm();
							}
							else {
								// In this branch both hold states are off, so both selected hold
								// traces are marked invalid.
								if (m_MaxHoldState.Value == false) {
									SetInvalidSelectedMaxHoldTrace();
								}
								if (m_MinHoldState.Value == false) {
									SetInvalidSelectedMinHoldTrace();
								}
							}
						}
						else {
							switch ((AverageTypePvTGsm)m_AverageType.Value) {
								case AverageTypePvTGsm.Rms:
								// Max, Min and VideoAveraging use the same linear-power averaging
								// as Rms in this path.
								case AverageTypePvTGsm.Max:
								case AverageTypePvTGsm.Min:
								case AverageTypePvTGsm.VideoAveraging:
									BriroDor.Dsp.MathUtilities.VectorAverage<float>(m_MacMeas.IQ_Data_MagSqr, m_IQ_MagSqr_Avg, m_AcqPoints.Value, m_averageCounter.Value, BriroDor.Dsp.MathUtilities.VectorAverageType.Scalar);
									ConvertWattToDBm(m_IQ_MagSqr_Avg, m_IQ_dBm_Avg);
									break;
								case AverageTypePvTGsm.Log:
									BriroDor.Dsp.MathUtilities.VectorAverage<float>(m_IQ_dBm, m_IQ_dBm_Avg, m_AcqPoints.Value, m_averageCounter.Value, BriroDor.Dsp.MathUtilities.VectorAverageType.Scalar);
									ConvertDbmToWatt(m_IQ_dBm_Avg, m_IQ_MagSqr_Avg);
									break;
							}
							// Holds are fed the current unaveraged dBm trace, not the averaged
							// one.
							UpdateMaxMinHoldTraceGsm(m_IQ_dBm, initMaxMinHold);
						}
						break;
				}
			}
			else {
				// Copy range over
				m_MacMeas.IQ_Data_MagSqr.CopyTo(m_IQ_MagSqr_Avg, 0, 0, m_AcqPoints.Value);

				// copy dBm as well
				m_IQ_dBm.CopyTo(m_IQ_dBm_Avg, 0, 0, m_AcqPoints.Value);
			}

			// Copy traces to view
			m_RawIQDataTrace.Value = ListValueUtil.CopyAndGetSAListValue(m_MacMeas.IQ_Data_Volts, m_IQRawData_Copy);
			// The displayed envelope is the averaged dBm buffer, and its published length is
			// recorded for consumers of the trace.
			m_RfEnvelopeTrace.Value = ListValueUtil.CopyAndGetSAListValue(m_IQ_dBm_Avg, m_IQ_dBm_Avg_Copy);
			m_RfEnvTraceLength.Value = ((ListValue)m_RfEnvelopeTrace.Value).Length;

			// Additional steps for GSM
			switch (m_MeasMode) {
				case MeasMode.GSM:
				case MeasMode.EDGE:
					// m_IQ_dBm_Avg has the averaged values of RfEnvelopeTrace
					// We'll pull only the selected traces to Selected Envelope Trace
					int selectedSlotLength = (m_GsmSelectedSlotStopPoint - m_GsmSelectedSlotStartPoint + 1);
					// If the selection is empty or falls outside the averaged trace, the selected
					// envelope is replaced by a single NaN point.
					if (selectedSlotLength > 0 &&
					    m_GsmSelectedSlotStartPoint >= 0 &&
					    m_GsmSelectedSlotStopPoint < m_IQ_dBm_Avg.Count) {
						// Resize only when the slot length changes, so the buffer is reused across
						// acquisitions.
						if (m_SelectedIQ_dBm_Avg.Count != selectedSlotLength) {
							m_SelectedIQ_dBm_Avg.Resize(selectedSlotLength);
						}
						for (int i = 0; i < selectedSlotLength; i++) {
							m_SelectedIQ_dBm_Avg[i] = m_IQ_dBm_Avg[m_GsmSelectedSlotStartPoint + i];
						}
						m_SelectedRfEnvelopeTrace.Value = ListValueUtil.CopyAndGetSAListValue(m_SelectedIQ_dBm_Avg, m_SelectedIQ_dBm_Avg_Copy);
					}
					else {
						SetInvalidSelectedRfEnvelopeTrace();
					}

					// Per-slot power averaging is needed only when the reference power is computed
					// on an active-slot basis.
					if ((GsmPvtAvgRefPowerCalcMode)this.m_gsmAvgRefPwrCalcMode.Value == GsmPvtAvgRefPowerCalcMode.ActiveSlotBase) {
						DoGsmSlotPowerAverage();
					}

					break;
			}

			// Re-evaluated for the WiMAX hold update. m_NeedToInitMaxMin still holds the caller's
			// request here because it is cleared only below.
			bool initMaxMinHold_ = NeedToInitializeMaxMinHold() || m_NeedToInitMaxMin;

			switch (m_MeasMode) {
				case MeasMode.WiMAXOFDMA:
					UpdateMaxMinHoldTrace(m_IQ_dBm, initMaxMinHold_);
					break;
			}

			// The one-shot init request is consumed only after both the GSM and the WiMAX hold
			// updates have had a chance to see it.
			if (m_NeedToInitMaxMin) {
				m_NeedToInitMaxMin = false;
			}

			switch (m_MeasMode) {
				case MeasMode.WiMAXOFDMA:
					// Y auto scaling is applied in WiMAX mode only.
					DoYAutoScale();
					break;
			}
		}

		/// <summary>
		/// Keeps per-slot running averages of useful, midamble, tail and estimated power. Each has
		/// separate linear (Rms) and dB (Log) accumulators, indexed by slot and sized by the number
		/// of captured frames.
		/// </summary>
		public void DoGsmSlotPowerAverage() {
			int averageCounter = this.m_averageCounter.Value;
			// A counter of 1 marks the first acquisition of an average. The accumulators are
			// reallocated and reinitialized, which discards earlier results.
			if (averageCounter == 1) {
				int numFrames = m_CaptureNumFrames.Value;
				// Create and initialize avg arrays
				BriroDor.MAC.Utilities.AllocateArray(ref this.m_gsmSlotUsefulPowerRmsAvgArray, numFrames);
				BriroDor.MAC.Utilities.AllocateArray(ref this.m_gsmSlotUsefulPowerLogAvgArray, numFrames);
				BriroDor.MAC.Utilities.AllocateArray(ref this.m_gsmSlotMidamblePowerRmsAvgArray, numFrames);
				BriroDor.MAC.Utilities.AllocateArray(ref this.m_gsmSlotMidamblePowerLogAvgArray, numFrames);
				BriroDor.MAC.Utilities.AllocateArray(ref this.m_gsmSlotTailPowerRmsAvgArray, numFrames);
				BriroDor.MAC.Utilities.AllocateArray(ref this.m_gsmSlotTailPowerLogAvgArray, numFrames);
				BriroDor.MAC.Utilities.AllocateArray(ref this.m_gsmSlotEstimatedPowerRmsAvgArray, numFrames);
				BriroDor.MAC.Utilities.AllocateArray(ref this.m_gsmSlotEstimatedPowerLogAvgArray, numFrames);

				for (int i = 0; i < numFrames; i++) {
					m_gsmSlotUsefulPowerRmsAvgArray[i].initialize();
					m_gsmSlotUsefulPowerLogAvgArray[i].initialize();
					m_gsmSlotMidamblePowerRmsAvgArray[i].initialize();
					m_gsmSlotMidamblePowerLogAvgArray[i].initialize();
					m_gsmSlotTailPowerRmsAvgArray[i].initialize();
					m_gsmSlotTailPowerLogAvgArray[i].initialize();
					m_gsmSlotEstimatedPowerRmsAvgArray[i].initialize();
					m_gsmSlotEstimatedPowerLogAvgArray[i].initialize();
				}
			}

			var averageType = (AverageTypePvTGsm)this.m_AverageType.Value;

			// Only found bursts are visited. m_BurstFoundIndexMap turns the burst ordinal into the
			// slot index used for both the source arrays and the accumulators.
			for (int burstIndex = 0; burstIndex < m_NumOfBurstsFound; burstIndex++) {
				int slotIndex = (int)m_BurstFoundIndexMap[burstIndex];
				double srms;

				srms = m_BurstUsefulMagSqArray[slotIndex];
				// Rms stores linear power, and every other type stores 10·log10 of it, e.g. 0.01
				// becomes -20. Non-positive values are skipped because their log is undefined, so
				// that slot's accumulator is left unchanged this time.
				if (averageType == AverageTypePvTGsm.Rms) {
					if (srms > 0)
						this.m_gsmSlotUsefulPowerRmsAvgArray[slotIndex].setValue(srms, averageCounter);
				}
				else {
					if (srms > 0)
						this.m_gsmSlotUsefulPowerLogAvgArray[slotIndex].setValue(10 * Math.Log10(srms), averageCounter);
				}

				// Midamble, tail and estimated power follow the same Rms-or-dB pattern with the
				// same positivity check.
				srms = m_BurstMidambleMagSqArray[slotIndex];
				if (averageType == AverageTypePvTGsm.Rms) {
					if (srms > 0)
						m_gsmSlotMidamblePowerRmsAvgArray[slotIndex].setValue(srms, averageCounter);
				}
				else {
					if (srms > 0)
						m_gsmSlotMidamblePowerLogAvgArray[slotIndex].setValue(10 * Math.Log10(srms), averageCounter);
				}

				srms = m_BurstTailMagSqArray[slotIndex];
				if (averageType == AverageTypePvTGsm.Rms) {
					if (srms > 0)
						m_gsmSlotTailPowerRmsAvgArray[slotIndex].setValue(srms, averageCounter);
				}
				else {
					if (srms > 0)
						m_gsmSlotTailPowerLogAvgArray[slotIndex].setValue(10 * Math.Log10(srms), averageCounter);
				}

				srms = m_EstimatedMagSqArray[slotIndex];
				if (averageType == AverageTypePvTGsm.Rms) {
					if (srms > 0)
						m_gsmSlotEstimatedPowerRmsAvgArray[slotIndex].setValue(srms, averageCounter);
				}
				else {
					if (srms > 0)
						m_gsmSlotEstimatedPowerLogAvgArray[slotIndex].setValue(10 * Math.Log10(srms), averageCounter);
				}
			}
		}
		/// <summary>
		/// Averages only the points that lie inside each found burst's window.
		/// m_Selective_Avg_ActiveCount counts how many acquisitions each point has contributed to.
		/// Points never inside a window are averaged with the global counter instead, and both
		/// results end up in the shared averaged buffers.
		/// </summary>
		private void DoGsmSelectiveTraceAverage(bool initMaxMinHold) {
			m_IQ_MagSqr_Selective_Avg.Resize(m_AcqPoints.Value);
			m_IQ_dBm_Selective_Avg.Resize(m_AcqPoints.Value);
			m_IQ_dBm_Avg_Selective_Copy.Resize(m_AcqPoints.Value);
			m_Selective_Avg_ActiveCount.Resize(m_AcqPoints.Value);

			int iPoint;
			int iBurst;

			bool doMaxHold = this.m_MaxHoldState.Value;
			bool doMinHold = this.m_MinHoldState.Value;

			// A hold buffer is reseeded from the current dBm trace when its length changes or an
			// init is requested. Its active flags are cleared at the same time, so every point
			// starts inactive.
			if (doMaxHold == true) {
				if (m_MaxHold_IQ_dBm.Length != m_IQ_dBm.Length) {
					m_MaxHold_IQ_dBm.Resize(m_IQ_dBm.Length);
					this.m_IQ_dBm.CopyTo(m_MaxHold_IQ_dBm, 0);
				}
				else if (initMaxMinHold) {
					this.m_IQ_dBm.CopyTo(m_MaxHold_IQ_dBm, 0);
				}
				if (m_MaxHold_ActiveFlags.Length != m_IQ_dBm.Length) {
					m_MaxHold_ActiveFlags.Resize(m_IQ_dBm.Length);
					m_MaxHold_ActiveFlags.Clear();
				}
				else if (initMaxMinHold) {
					m_MaxHold_ActiveFlags.Clear();
				}
			}

			if (doMinHold == true) {
				if (m_MinHold_IQ_dBm.Length != m_IQ_dBm.Length) {
					m_MinHold_IQ_dBm.Resize(m_IQ_dBm.Length);
					this.m_IQ_dBm.CopyTo(m_MinHold_IQ_dBm, 0);
				}
				else if (initMaxMinHold) {
					this.m_IQ_dBm.CopyTo(m_MinHold_IQ_dBm, 0);
				}
				if (m_MinHold_ActiveFlags.Length != m_IQ_dBm.Length) {
					m_MinHold_ActiveFlags.Resize(m_IQ_dBm.Length);
					m_MinHold_ActiveFlags.Clear();
				}
				else if (initMaxMinHold) {
					m_MinHold_ActiveFlags.Clear();
				}
			}

			if (m_averageState.Value) {
				// On the first acquisition the per-point counts are zeroed and both selective
				// averages are seeded from the current power and its dBm conversion.
				if (m_averageCounter.Value == 1) {
					for (iPoint = 0; iPoint < m_Selective_Avg_ActiveCount.Length; iPoint++) {
						m_Selective_Avg_ActiveCount[iPoint] = 0;
					}

					m_MacMeas.IQ_Data_MagSqr.CopyTo(m_IQ_MagSqr_Selective_Avg);

					bool doLogAverage = true;
					ConvertWattToDBm(m_IQ_MagSqr_Selective_Avg, m_IQ_dBm_Selective_Avg, doLogAverage);
				}

				// iActiveBurst counts found bursts only, so the useful start/stop arrays are
				// indexed by found-burst ordinal while m_BurstModeArray is indexed by slot
				// position.
				int iActiveBurst = -1;
				for (iBurst = 0; iBurst < m_BurstFoundArray.Length; iBurst++) {
					if (m_BurstFoundArray[iBurst]) {
						iActiveBurst++;
						// The window is centred midway between the useful start and stop points,
						// e.g. 1000 and 1200 give 1100.
						double centerOfSlotTime = (m_GsmBurstUsefulStartPointArray[iActiveBurst] + m_GsmBurstUsefulStopPointArray[iActiveBurst]) * 0.5;

						int iregion = 2;
						int burstMode = m_BurstModeArray[iBurst];
						RegionParameters regionParams = this.getGsmRegionParams(iregion, burstMode, (LimitMaskType)(int)this.m_LimitMaskType.Value, (GsmBurstSyncType)(int)this.m_BurstSyncType.Value);
						// Region 2 sets the window start, with its time divided by the sample
						// interval to get a sample offset from the centre, and the result is
						// clamped at 0.
						int iStartPoint = (int)Math.Max(Math.Floor(centerOfSlotTime + regionParams.StartTime / m_SampleInterval.Value), 0.0);
						// Walk forward to the first disabled region, then step back three. For
						// example, if regions 2–6 are enabled the loop stops at 7 and region 4's
						// stop time ends the window. If region 2 is disabled, region 0 is used.
						while (regionParams.IsEnable) {
							iregion++;
							regionParams = this.getGsmRegionParams(iregion, burstMode, (LimitMaskType)(int)this.m_LimitMaskType.Value, (GsmBurstSyncType)(int)this.m_BurstSyncType.Value);
						}
						iregion = Math.Max(iregion - 3, 0);
						regionParams = this.getGsmRegionParams(iregion, burstMode, (LimitMaskType)(int)this.m_LimitMaskType.Value, (GsmBurstSyncType)(int)this.m_BurstSyncType.Value);
						// The window end is clamped to the last acquisition point, so the
						// per-point loops stay in range.
						int iStopPoint = (int)Math.Min(Math.Floor(centerOfSlotTime + regionParams.StopTime / m_SampleInterval.Value), m_AcqPoints.Value - 1);

						AverageTypePvTGsm averageType = (AverageTypePvTGsm)this.m_AverageType.Value;
						switch (averageType) {
							case AverageTypePvTGsm.Rms:
							case AverageTypePvTGsm.Max:
							case AverageTypePvTGsm.Min:
							case AverageTypePvTGsm.VideoAveraging:
								// The first contribution to a point overwrites the seed, and later
								// ones are combined with the running value using that point's own
								// depth.
								for (iPoint = iStartPoint; iPoint <= iStopPoint; iPoint++) {
									m_Selective_Avg_ActiveCount[iPoint] = m_Selective_Avg_ActiveCount[iPoint] + 1.0f;
									int iavgdepth = (int)m_Selective_Avg_ActiveCount[iPoint];

									if (iavgdepth >= 2) {
										double newValue = m_MacMeas.IQ_Data_MagSqr[iPoint];
										double oldAvgValue = m_IQ_MagSqr_Selective_Avg[iPoint];
										double tempAvgValue = Averaging.DoAverage(newValue, oldAvgValue, iavgdepth, Averaging.AverageType.Scalar);
										m_IQ_MagSqr_Selective_Avg[iPoint] = (float)tempAvgValue;
									}
									else {
										m_IQ_MagSqr_Selective_Avg[iPoint] = m_MacMeas.IQ_Data_MagSqr[iPoint];
									}
								}
								break;
							// Log averaging applies the same per-point depth rule to the dBm
							// values.
							case AverageTypePvTGsm.Log:
								for (iPoint = iStartPoint; iPoint <= iStopPoint; iPoint++) {
									m_Selective_Avg_ActiveCount[iPoint] = m_Selective_Avg_ActiveCount[iPoint] + 1.0f;
									int iavgdepth = (int)m_Selective_Avg_ActiveCount[iPoint];

									if (iavgdepth >= 2) {
										double newValue = m_IQ_dBm[iPoint];
										double oldAvgValue = m_IQ_dBm_Selective_Avg[iPoint];
										double tempAvgValue = Averaging.DoAverage(newValue, oldAvgValue, iavgdepth, Averaging.AverageType.Scalar);
										m_IQ_dBm_Selective_Avg[iPoint] = (float)tempAvgValue;
									}
									else {
										m_IQ_dBm_Selective_Avg[iPoint] = m_IQ_dBm[iPoint];
									}
								}
								break;
						}
						// Inside burst windows, the first visit after a clear seeds the hold and
						// sets the point's flag. Later visits keep the larger value for max or the
						// smaller for min.
						if (doMaxHold | doMinHold) {
							for (iPoint = iStartPoint; iPoint <= iStopPoint; iPoint++) {
								if (doMaxHold == true) {
									if (m_MaxHold_ActiveFlags[iPoint] > 0) {
										if (m_MaxHold_IQ_dBm[iPoint] < m_IQ_dBm[iPoint]) {
											m_MaxHold_IQ_dBm[iPoint] = m_IQ_dBm[iPoint];
										}
									}
									else {
										m_MaxHold_IQ_dBm[iPoint] = m_IQ_dBm[iPoint];
										m_MaxHold_ActiveFlags[iPoint] = 1.0f;
									}
								}
								if (doMinHold == true) {
									if (m_MinHold_ActiveFlags[iPoint] > 0) {
										if (m_MinHold_IQ_dBm[iPoint] > m_IQ_dBm[iPoint]) {
											m_MinHold_IQ_dBm[iPoint] = m_IQ_dBm[iPoint];
										}
									}
									else {
										m_MinHold_IQ_dBm[iPoint] = m_IQ_dBm[iPoint];
										m_MinHold_ActiveFlags[iPoint] = 1.0f;
									}
								}
							}
						}
					}
				}
				// Points never covered by a window (count below 1) are averaged with the global
				// counter. The whole buffer is then converted to the other unit so both stay
				// consistent.
				AverageTypePvTGsm at = (AverageTypePvTGsm)this.m_AverageType.Value;
				switch (at) {
					case AverageTypePvTGsm.Rms:
					case AverageTypePvTGsm.Max:
					case AverageTypePvTGsm.Min:
					case AverageTypePvTGsm.VideoAveraging:
						for (iPoint = 0; iPoint < m_Selective_Avg_ActiveCount.Length; iPoint++) {
							int iavgdepth = (int)m_Selective_Avg_ActiveCount[iPoint];
							if (iavgdepth < 1) {
								double newValue = m_MacMeas.IQ_Data_MagSqr[iPoint];
								double oldAvgValue = m_IQ_MagSqr_Selective_Avg[iPoint];
								double tempAvgValue = Averaging.DoAverage(newValue, oldAvgValue, m_averageCounter.Value, Averaging.AverageType.Scalar);
								m_IQ_MagSqr_Selective_Avg[iPoint] = (float)tempAvgValue;
							}
						}
						bool doLogAverage = true;
						ConvertWattToDBm(m_IQ_MagSqr_Selective_Avg, m_IQ_dBm_Selective_Avg, doLogAverage);
						break;
					case AverageTypePvTGsm.Log:
						for (iPoint = 0; iPoint < m_Selective_Avg_ActiveCount.Length; iPoint++) {
							int iavgdepth = (int)m_Selective_Avg_ActiveCount[iPoint];
							if (iavgdepth < 1) {
								double newValue = m_IQ_dBm[iPoint];
								double oldAvgValue = m_IQ_dBm_Selective_Avg[iPoint];
								double tempAvgValue = Averaging.DoAverage(newValue, oldAvgValue, m_averageCounter.Value, Averaging.AverageType.Scalar);
								m_IQ_dBm_Selective_Avg[iPoint] = (float)tempAvgValue;
							}
						}
						ConvertDbmToWatt(m_IQ_dBm_Selective_Avg, m_IQ_MagSqr_Selective_Avg);
						break;
				}
				// Points never flagged active are still compared against their held value, which
				// was seeded when the buffer was last reset.
				if (doMaxHold | doMinHold) {
					for (iPoint = 0; iPoint < m_Selective_Avg_ActiveCount.Length; iPoint++) {
						if (doMaxHold == true) {
							if (m_MaxHold_ActiveFlags[iPoint] == 0) {
								if (m_MaxHold_IQ_dBm[iPoint] < m_IQ_dBm[iPoint]) {
									m_MaxHold_IQ_dBm[iPoint] = m_IQ_dBm[iPoint];
								}
							}
						}
						if (doMinHold == true) {
							if (m_MinHold_ActiveFlags[iPoint] == 0) {
								if (m_MinHold_IQ_dBm[iPoint] > m_IQ_dBm[iPoint]) {
									m_MinHold_IQ_dBm[iPoint] = m_IQ_dBm[iPoint];
								}
							}
						}
					}
				}
				// The results replace the shared averaged buffers that DoAverage publishes.
				m_IQ_MagSqr_Selective_Avg.CopyTo(m_IQ_MagSqr_Avg);
				m_IQ_dBm_Selective_Avg.CopyTo(m_IQ_dBm_Avg);
			}
		}

		public void DoLimitChecking(bool useNewRegionLimits) {
			// skip limit checking if no burst is found
			if (!m_LastValidBurstFound)
				return;

			switch (m_MeasMode) {
				case MeasMode.WiMAXOFDMA:
					// Calc Time Ref point when not averaging, on the first averaged acquisition,
					// or when new region limits are requested.
					if (useNewRegionLimits || !m_averageState.Value || (m_averageState.Value && m_averageCounter.Value < 2)) {
						CalcTimeRefPoint();
						CalcLimitMaskTime();
						CalcTriggerToT0();
					}
					break;
				case MeasMode.GSM:
				case MeasMode.EDGE:
					CalcGsmTimeRefPoint();
					CalcTriggerToT0();
					break;
			}

			// The index traces are sized before the per-region loops below write into them.
			m_BurstIndexTrace.Size = m_NumOfRegionsInTrace.Value;
			m_RegionIndexTrace.Size = m_NumOfRegionsInTrace.Value;
			switch (m_MeasMode) {
				case MeasMode.WiMAXOFDMA:
					m_EnableStateTrace.Size = m_NumOfRegionsInTrace.Value;
					CalcFirstBurstMetrics();
					CalcRefPower();
					CalcLimitMaskLevel();
					break;
				case MeasMode.GSM:
				case MeasMode.EDGE:
					CalcGsmFirstBurstMetrics();
					CalcGsmRefPower_UsingSlotBaseArray();
					CalcGsmLimitMaskTime();
					CalcGsmLimitMaskLevel_SlotBasis();
					break;
			}

			CalcRegionPower();
			UpdateLimitMaskTraces();

			switch (m_MeasMode) {
				case MeasMode.WiMAXOFDMA: {
						// WiMAX publishes every per-region result array as a new list value,
						// whereas GSM/EDGE publishes only the burst and region indices.
						m_AvgPwrAbsTrace.Value = new SAListValue<double>(m_AvgPwrAbsArray);
						m_AvgPwrRelTrace.Value = new SAListValue<double>(m_AvgPwrRelArray);
						m_MaxPkPwrAbsTrace.Value = new SAListValue<double>(m_MaxPkPwrAbsArray);
						m_MaxPkPwrRelTrace.Value = new SAListValue<double>(m_MaxPkPwrRelArray);
						m_MinPkPwrAbsTrace.Value = new SAListValue<double>(m_MinPkPwrAbsArray);
						m_MinPkPwrRelTrace.Value = new SAListValue<double>(m_MinPkPwrRelArray);
						m_RelToUpperLimitTrace.Value = new SAListValue<double>(m_RelToUpperLimitArray);
						m_RelToLowerLimitTrace.Value = new SAListValue<double>(m_RelToLowerLimitArray);

						for (int i = 0; i < m_NumOfRegionsInTrace.Value; i++) {
							m_BurstIndexTrace[i].Value = m_BurstIndexArray[i];
							m_RegionIndexTrace[i].Value = m_RegionIndexArray[i];
							m_EnableStateTrace[i].Value = m_EnableStateArray[i];
						}
					}
					break;

				case MeasMode.GSM:
				case MeasMode.EDGE:
					for (int i = 0; i < m_NumOfRegionsInTrace.Value; i++) {
						m_BurstIndexTrace[i].Value = m_BurstIndexArray[i];
						m_RegionIndexTrace[i].Value = m_RegionIndexArray[i];
					}
					break;
			}
		}

		/// <summary>
		/// Sets a one-shot request that the next DoAverage uses to reseed the hold traces and then
		/// clears.
		/// </summary>
		public void InitializeMaxMinHoldTrace() {
			m_NeedToInitMaxMin = true;
		}

		/// <summary>
		/// An invalid selected envelope is shown as a single NaN point.
		/// </summary>
		public void SetInvalidSelectedRfEnvelopeTrace() {
			if (m_SelectedIQ_dBm_Avg.Length != 1) {
				m_SelectedIQ_dBm_Avg.Resize(1);
			}
			m_SelectedIQ_dBm_Avg[0] = Single.NaN;
			m_SelectedRfEnvelopeTrace.Value = ListValueUtil.CopyAndGetSAListValue(m_SelectedIQ_dBm_Avg, m_SelectedIQ_dBm_Avg_Copy);
		}

		public void SetInvalidSelectedLimitMaskTrace() {
			SetInvalidSelectedUpperLimitMaskTrace();
			SetInvalidSelectedLowerLimitMaskTrace();
		}

		public void SetInvalidSelectedMinMaxHoldTrace() {
			SetInvalidSelectedMaxHoldTrace();
			SetInvalidSelectedMinHoldTrace();
		}

		/// <summary>
		/// Returns true only when the last acquisition found a valid burst and either this is the
		/// first acquisition of an average (for GSM/EDGE, only in Repeat mode) or a single,
		/// non-averaged measurement. A counter below 2 covers both 0 and 1, and other modes always
		/// return false.
		/// </summary>
		bool NeedToInitializeMaxMinHold() {
			bool currentInitMaxMinHold = false;
			if (m_LastValidBurstFound) {
				MeasMode measMode = m_MeasMode;
				switch (measMode) {
					case MeasMode.WiMAXOFDMA:
						if ((m_averageState.Value && m_averageCounter.Value < 2) ||
						    (!m_ContMode && !m_averageState.Value)) {
							currentInitMaxMinHold = true;
						}
						break;
					case MeasMode.GSM:
					case MeasMode.EDGE:
						if ((m_averageState.Value && m_averageCounter.Value < 2 && m_averageMode.Value == ExpRepeatParameter.ExpRepeat.Repeat) ||
						    (!m_ContMode && !m_averageState.Value)) {
							currentInitMaxMinHold = true;
						}
						break;
					default:
						break;
				}
			}
			return currentInitMaxMinHold;
		}
	}
}
