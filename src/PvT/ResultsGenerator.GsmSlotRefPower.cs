/*
 * Computes GSM power-versus-time reference powers for each burst and each slot, then builds the
 * upper and lower limit masks for every point from them. CalcGsmRefPower_UsingSlotBaseArray works
 * in one of two modes. In TraceBase mode it averages the squared IQ magnitude trace over each
 * burst's useful part, tail bits and midamble; otherwise it reads per-slot running averagers.
 * Either way it converts to dBm with the input calibration and copies each burst's result into
 * slot-indexed arrays through the burst-to-slot map. It also publishes the active slot's values
 * and, for the standard mask type, copies standard limit masks into the region parameter lists.
 * CalcLimitMaskLevel then reads the per-burst reference arrays that call left, so it relies on
 * them being filled first for the current burst set.
 */
using System;
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using static BriroDor.MAC.PvT;
using BriroDor.Measurement;
using BriroDor.Utils;
using BriroDor.Types;
using BriroDor.Vsa.Assets;
using BriroDor.Graph.DrawEngine;
using Keysight.SA.Data;
using BriroDor.Hooks;
using BriroDor.MAC;
using BriroDor.Dsp;

namespace BriroDor.Measurements.PvT
{
	public partial class ResultsGenerator
	{
		/// <summary>
		/// Results are kept twice: arrays indexed by i, the order in which bursts were found, and
		/// "SlotBase" arrays indexed by the slot number that burstFoundIndexMap gives for i. A
		/// failed average is marked with -999.0 and, for the useful-part power, also with a false
		/// valid flag.
		/// </summary>
		private void CalcGsmRefPower_UsingSlotBaseArray()
		{
			// The live burst count, map and modes are used by default. The hold copies replace all
			// three together only when trace-based averaging is combined with the ActiveHold mask
			// mode.
			Hashtable burstFoundIndexMap = m_BurstFoundIndexMap;
			int numOfBurstsFound = m_NumOfBurstsFound;
			int[] burstModeArray = m_BurstModeArray;
			int Index;

			GsmPvtAvgRefPowerCalcMode gsmPvtAvgRefPowerCalcMode = (GsmPvtAvgRefPowerCalcMode)m_gsmAvgRefPwrCalcMode.Value;
			if ((gsmPvtAvgRefPowerCalcMode == GsmPvtAvgRefPowerCalcMode.TraceBase) &&
				(((GsmPvtLimitMaskMode)m_gsmPvtLimitMaskMode.Value) == GsmPvtLimitMaskMode.ActiveHold))
			{
				burstFoundIndexMap = m_BurstFoundHoldIndexMap;
				numOfBurstsFound = m_NumOfBurstsFoundHold;
				burstModeArray = m_BurstModeHoldArray;
			}

			{
				// Per-burst arrays take numOfBurstsFound as their length and are indexed by i.
				Utilities.AllocateArray<bool>(ref m_AbsPwrInReferenceRegionValidArray, numOfBurstsFound);
				Utilities.AllocateArray<double>(ref m_AbsPwrInReferenceRegionArray, numOfBurstsFound);
				Utilities.AllocateArray<double>(ref m_AbsMidamblePwrInReferenceRegionArray, numOfBurstsFound);
				Utilities.AllocateArray<int>(ref m_NumOfPointsInReferenceRegionArray, numOfBurstsFound);
				Utilities.AllocateArray<double>(ref m_AbsTailBitsPwrInReferenceRegionArray, numOfBurstsFound);
				Utilities.AllocateArray<double>(ref m_EstiCarrierPwrInReferenceRegionArray, numOfBurstsFound);
				Utilities.AllocateArray<int>(ref m_AbsPwrInReferenceRegionAvgCountArray, numOfBurstsFound);
				Utilities.AllocateArray<int>(ref m_AbsMidamblePwrInReferenceRegionAvgCountArray, numOfBurstsFound);
				Utilities.AllocateArray<int>(ref m_AbsTailBitsPwrInReferenceRegionAvgCountArray, numOfBurstsFound);
				Utilities.AllocateArray<int>(ref m_EstiCarrierPwrInReferenceRegionAvgCountArray, numOfBurstsFound);
			}

			// Per-slot arrays take the length of m_BurstFoundArray, so every slot number held in
			// the map must be below that length.
			int numSlots = m_BurstFoundArray.Length;
			{
				Utilities.AllocateArray<bool>(ref m_AbsPwrInReferenceRegionValidSlotBaseArray, numSlots);
				Utilities.AllocateArray<double>(ref m_AbsPwrInReferenceRegionSlotBaseArray, numSlots);
				Utilities.AllocateArray<double>(ref m_AbsMidamblePwrInReferenceRegionSlotBaseArray, numSlots);
				Utilities.AllocateArray<int>(ref m_NumOfPointsInReferenceRegionSlotBaseArray, numSlots);
				Utilities.AllocateArray<double>(ref m_AbsTailBitsPwrInReferenceRegionSlotBaseArray, numSlots);
				Utilities.AllocateArray<double>(ref m_EstiCarrierPwrInReferenceRegionSlotBaseArray, numSlots);
				Utilities.AllocateArray<double>(ref m_AbsRefPwrSlotBaseArray, numSlots);
				Utilities.AllocateArray<int>(ref m_AbsPwrInReferenceRegionAvgCountSlotBaseArray, numSlots);
				Utilities.AllocateArray<int>(ref m_AbsMidamblePwrInReferenceRegionAvgCountSlotBaseArray, numSlots);
				Utilities.AllocateArray<int>(ref m_AbsTailBitsPwrInReferenceRegionAvgCountSlotBaseArray, numSlots);
				Utilities.AllocateArray<int>(ref m_EstiCarrierPwrInReferenceRegionAvgCountSlotBaseArray, numSlots);
			}

			// Settings are read by name from the measurement data dictionary. The burst type and
			// modulation schemes feed GsmLimitMask.GetBurstMode when burst modes are not taken
			// from the auto-sync array.
			RadioDevice radioDevice = ((IParameter<RadioDevice>)DicUtil.SafeBind(m_data, "Radio Device", typeof(IEnumParameter<RadioDevice>))).Value;

			GsmRadioBand gsmRadioBand = (GsmRadioBand)((IDataObject)DicUtil.SafeBind(m_data, "RadioBand", typeof(IEnumParameter))).Value;

			GsmBurstType gsmBurstType = (GsmBurstType)((IDataObject)DicUtil.SafeBind(m_data, "BurstType", typeof(IEnumParameter))).Value;
			
			GsmModSchemeType gsmModSchemeType = (GsmModSchemeType)((IDataObject)DicUtil.SafeBind(m_data, "ModScheme", typeof(IEnumParameter))).Value;

			GsmHsrModSchemeType gsmHsrModSchemeType = (GsmHsrModSchemeType)((IDataObject)DicUtil.SafeBind(m_data, "ModSchemeHsr", typeof(IEnumParameter))).Value;

			LimitMaskType gsmLimitMaskType = (LimitMaskType)((IDataObject)DicUtil.SafeBind(m_data, "PvT_LimitMaskType", typeof(IEnumParameter))).Value;
			
			GsmHsrPulseShapeFilter gsmHsrPulseShapeFilter = (GsmHsrPulseShapeFilter)((IDataObject)DicUtil.SafeBind(m_data, "HsrPulseShapeFilter", typeof(IEnumParameter))).Value;
			GsmMaskRefPowerType gsmMaskRefPwrType = (GsmMaskRefPowerType)((IDataObject)DicUtil.SafeBind(m_data, "PvT_MaskRefPowerType", typeof(IEnumParameter))).Value;

			// Relative useful-part limits for 16QAM and 32QAM, normal and higher symbol rate,
			// passed on to the standard mask copies.
			double limitMaskForNbQam16 = ((IParameter<double>)DicUtil.SafeBind(m_data, "PvT_UsefulPartRelLimitMaskForNbQam16", typeof(IRelativeAmplitudeParameter))).Value;
			double limitMaskForNbQam32 = ((IParameter<double>)DicUtil.SafeBind(m_data, "PvT_UsefulPartRelLimitMaskForNbQam32", typeof(IRelativeAmplitudeParameter))).Value;
			double limitMaskForHbQam16 = ((IParameter<double>)DicUtil.SafeBind(m_data, "PvT_UsefulPartRelLimitMaskForHbQam16", typeof(IRelativeAmplitudeParameter))).Value;
			double limitMaskForHbQam32 = ((IParameter<double>)DicUtil.SafeBind(m_data, "PvT_UsefulPartRelLimitMaskForHbQam32", typeof(IRelativeAmplitudeParameter))).Value;

			// Passed only when the AQpskNormal/PskNormal mask list is built.
			double limitMask8pskSpecialHsr = -200.0;

			// Clears the per-burst values that the loop below adds into or may leave unset; the
			// average count arrays are not cleared here.
			for (int i = 0; i < numOfBurstsFound; i++)
			{
				m_AbsPwrInReferenceRegionValidArray[i] = false;
				m_AbsPwrInReferenceRegionArray[i] = 0;
				m_AbsMidamblePwrInReferenceRegionArray[i] = 0;
				m_NumOfPointsInReferenceRegionArray[i] = 0;
				m_EstiCarrierPwrInReferenceRegionArray[i] = 0;
				m_AbsTailBitsPwrInReferenceRegionArray[i] = 0;
			}

			// Burst 0 is active unless the sync is not SimpleAuto and one of two conditions holds.
			// Either the time-slot state is on with a selected burst index above 0, or the sync is
			// ManualPredefined with at least one of the mod scheme, HSR mod scheme or TSC
			// detection auto settings off. For example, triggered sync with time slots on and
			// selected index 2 makes burst 2 active.
			int activeBurstIndex = 0;
			int activeSlot = 0;
			if (m_MacMeas.BurstSync != BurstSyncType.SimpleAuto)		//Not Auto sync, means Triggered.
			{
				if (((IParameter<bool>)m_TimeSlotStateOn).Value && (((IParameter<int>)m_SelectedBurstIndex).Value > 0)
					|| (m_MacMeas.BurstSync == BurstSyncType.ManualPredefined
                    && (!((IParameter<bool>)m_ModSchemeAuto).Value || !((IParameter<bool>)m_ModSchemeHsrAuto).Value || !((IParameter<bool>)m_TscStateAutoDet).Value)))
				{
					activeBurstIndex = ((IParameter<int>)m_SelectedBurstIndex).Value;
				}
			}

			// activeSlot is the slot number of the active burst, used below to pick which slot's
			// values are published.
			activeSlot = (int)burstFoundIndexMap[activeBurstIndex];
			int usefulStartPoint = m_GsmBurstUsefulStartPointArray[activeBurstIndex];
			int usfulStopPoint = m_GsmBurstUsefulStopPointArray[activeBurstIndex];


			//Calc active Ref Power.
			double sumMagSqr = 0.0;
			double pwrCalibration;
			{
				int numPoints4Ref = 0;
				// The current reference power is the mean of the unaveraged IQ_Data_MagSqr over
				// the active burst's inclusive useful range, in dB plus calibration. A mean of
				// 0.01 gives 10·log10(0.01) = -20, plus pwrCalibration, which is reused for every
				// conversion in the loop below.
				for(int iPnt=usefulStartPoint; iPnt<=usfulStopPoint; iPnt++)
				{
					sumMagSqr += m_MacMeas.IQ_Data_MagSqr[iPnt];
					numPoints4Ref++;
				}
				pwrCalibration = IoUtils.GetVoltsSqToDbmForInput();
				m_CurrentRefPwr.Value = 10.0 * Math.Log10(sumMagSqr/numPoints4Ref) + pwrCalibration;
			}

			// Outside TraceBase mode this selects between two sets of averagers. The RMS
			// averagers' values go through 10·log10, while the other averagers' values only get
			// the calibration added.
			AverageTypePvTGsm averageTypePvTGsm = (AverageTypePvTGsm)m_AverageType.Value;

			for (int i = 0; i<numOfBurstsFound; i++)
			{
				// Index is this burst's slot number; burst-indexed arrays use i and slot-indexed
				// arrays use Index.
				Index = (int)burstFoundIndexMap[i];

				GsmBurstMode burstMode;

				// With auto burst sync the detected mode of the slot is used. Otherwise one mode
				// is derived from the configured burst type and modulation schemes and applies to
				// every burst.
				if ((GsmBurstSyncType)m_BurstSyncType.Value == GsmBurstSyncType.Auto && m_BurstModeArray != null)
				{
					burstMode = (GsmBurstMode)burstModeArray[Index];
				}
				else
				{
					burstMode = GsmLimitMask.GetBurstMode(gsmBurstType, gsmModSchemeType, gsmHsrModSchemeType);
				}
				// TraceBase mode averages m_IQ_MagSqr_Avg over this burst's useful range, stopping
				// at the trace end; for example, a range 100..700 on a 650-point trace uses 550
				// points.
				if (gsmPvtAvgRefPowerCalcMode == GsmPvtAvgRefPowerCalcMode.TraceBase)
				{
					usefulStartPoint = m_GsmBurstUsefulStartPointArray[i];
					usfulStopPoint = m_GsmBurstUsefulStopPointArray[i];
					int numOfPoints = 0;
					for (int point = usefulStartPoint; point <= usfulStopPoint && point < m_IQ_MagSqr_Avg.Length; point++)
					{
						m_AbsPwrInReferenceRegionArray[i] += m_IQ_MagSqr_Avg[point];
						numOfPoints++;
					}
					m_NumOfPointsInReferenceRegionArray[i] = numOfPoints;
					// If no point falls inside the trace, the burst is marked invalid with -999.0.
					// The count stored is the global average counter, not a per-slot count.
					if (m_NumOfPointsInReferenceRegionArray[i] > 0)
					{
						double powerInWatts = m_AbsPwrInReferenceRegionArray[i] / m_NumOfPointsInReferenceRegionArray[i];
						m_AbsPwrInReferenceRegionArray[i] = 10.0 * Math.Log10(powerInWatts) + pwrCalibration;
						m_AbsPwrInReferenceRegionValidArray[i] = true;
					}
					else
					{
						m_AbsPwrInReferenceRegionArray[i] = -999.0;
						m_AbsPwrInReferenceRegionValidArray[i] = false;
					}
					m_AbsPwrInReferenceRegionAvgCountArray[i] = m_averageCounter.Value;
				}
				else
				{
					// doNext ends false when the averager holds no samples, or, for RMS, when it
					// holds a non-positive value that Log10 cannot take.
					bool doNext = true;

					double tmp;
					int count;
					if (averageTypePvTGsm == AverageTypePvTGsm.Rms)
					{
						tmp = m_gsmSlotUsefulPowerRmsAvgArray[Index].Value;
						count = m_gsmSlotUsefulPowerRmsAvgArray[Index].Count;
						if (count > 0 && tmp > 0.0)
						{
							m_AbsPwrInReferenceRegionArray[i] = 10.0 * Math.Log10(tmp) + pwrCalibration;
						}
						else
						{
							doNext = false;
						}
					}
					else	//linear avg
					{
						tmp = m_gsmSlotUsefulPowerLogAvgArray[Index].Value;
						count = m_gsmSlotUsefulPowerLogAvgArray[Index].Count;
						if (count > 0)
						{
							m_AbsPwrInReferenceRegionArray[i] = tmp + pwrCalibration;
						}
						else
						{
							doNext = false;
						}
					}
					m_AbsPwrInReferenceRegionAvgCountArray[i] = count;

					if (doNext)
					{
						m_AbsPwrInReferenceRegionValidArray[i] = true;
					}
					else
					{
						m_AbsPwrInReferenceRegionArray[i] = -999.0;
						m_AbsPwrInReferenceRegionValidArray[i] = false;
					}
				}

				// Copies the useful-part result into the slot-indexed arrays.
				m_AbsPwrInReferenceRegionAvgCountSlotBaseArray[Index] = m_AbsPwrInReferenceRegionAvgCountArray[i];
				m_AbsPwrInReferenceRegionSlotBaseArray[Index] = m_AbsPwrInReferenceRegionArray[i];
				m_AbsPwrInReferenceRegionValidSlotBaseArray[Index] = m_AbsPwrInReferenceRegionValidArray[i];

				// Estimated carrier power uses the same averager pattern but sets no valid flag,
				// so a failed average leaves only -999.0. Only the active slot's value is
				// published to m_EstimatedCarrierPwr.
				if (gsmMaskRefPwrType == GsmMaskRefPowerType.EstimatedCarrier)
				{
					bool doNext = true;

					double tmp;
					int count;
					if (averageTypePvTGsm == AverageTypePvTGsm.Rms)
					{
						tmp = m_gsmSlotEstimatedPowerRmsAvgArray[Index].Value;
						count = m_gsmSlotEstimatedPowerRmsAvgArray[Index].Count;
						if (count > 0 && tmp > 0.0)
						{
							m_EstiCarrierPwrInReferenceRegionArray[i] = 10.0 * Math.Log10(tmp) + pwrCalibration;
						}
						else
						{
							doNext = false;
						}
					}
					else
					{
						tmp = m_gsmSlotEstimatedPowerLogAvgArray[Index].Value;
						count = m_gsmSlotEstimatedPowerLogAvgArray[Index].Count;
						if (count > 0)
						{
							m_EstiCarrierPwrInReferenceRegionArray[i] = tmp + pwrCalibration;
						}
						else
						{
							doNext = false;
						}
					}
					m_EstiCarrierPwrInReferenceRegionAvgCountArray[i] = count;

					if (!doNext)
					{
						m_EstiCarrierPwrInReferenceRegionArray[i] = -999.0;
					}
					m_EstiCarrierPwrInReferenceRegionAvgCountSlotBaseArray[Index] = m_EstiCarrierPwrInReferenceRegionAvgCountArray[i];
					m_EstiCarrierPwrInReferenceRegionSlotBaseArray[Index] = m_EstiCarrierPwrInReferenceRegionArray[i];

					if( Index == activeSlot )
						m_EstimatedCarrierPwr.Value = m_EstiCarrierPwrInReferenceRegionSlotBaseArray[Index];
				}

				// In TraceBase mode, tail-bit power averages the points at both ends of the useful
				// part together; otherwise the tail averagers are read as above.
				if (gsmMaskRefPwrType == GsmMaskRefPowerType.TailBits)
				{
					if (gsmPvtAvgRefPowerCalcMode == GsmPvtAvgRefPowerCalcMode.TraceBase)
					{
						double tailBitsPower = 0.0;
						double tailBitsTime = GsmDefs.GetTailbitsTimeFromBurstMode(burstMode);
						// The tail-bit duration is turned into a sample count. For example, 3.7 µs
						// at a 0.1 µs interval rounds to 37 points taken from each end of the
						// useful part. The second loop starts no later than the trace end, but
						// neither loop checks other bounds, so the useful part must hold at least
						// that many points inside the trace.
						int tailBitPointsNum = Convert.ToInt32(tailBitsTime / m_SampleInterval.Value);

						int count = 0;
						for ( int j=0, point=usefulStartPoint; j<tailBitPointsNum; j++, point++)
						{
							tailBitsPower += m_IQ_MagSqr_Avg[point];
							count++;
						}

						int count2 = 0;
						// Walks backwards from the useful stop point, clipped to the last trace
						// index.
						for ( int j=0, point=Math.Min(usfulStopPoint, m_IQ_MagSqr_Avg.Length - 1); j<tailBitPointsNum; j++, point--)
						{
							tailBitsPower += m_IQ_MagSqr_Avg[point];
							count2++;
						}
						// numTailPoints is twice tailBitPointsNum. If that is 0, the value keeps
						// the 0 set by the reset above, and this path writes no -999.0 and no
						// average count.
						int numTailPoints = count + count2;
						if (numTailPoints > 0)
						{
							double tailBitsPowerInWatts = tailBitsPower/numTailPoints;
							m_AbsTailBitsPwrInReferenceRegionArray[i] = 10.0 * Math.Log10(tailBitsPowerInWatts) + pwrCalibration;
						}
					}
					else
					{
						bool doNext = true;
						double tmp;
						int count;
						if (averageTypePvTGsm == AverageTypePvTGsm.Rms)
						{
							tmp = m_gsmSlotTailPowerRmsAvgArray[Index].Value;
							count = m_gsmSlotTailPowerRmsAvgArray[Index].Count;
							if (count > 0 && tmp > 0.0)
							{
								m_AbsTailBitsPwrInReferenceRegionArray[i] = 10.0 * Math.Log10(tmp) + pwrCalibration;
							}
							else
							{
								doNext = false;
							}
						}
						else
						{
							tmp = m_gsmSlotTailPowerLogAvgArray[Index].Value;
							count = m_gsmSlotTailPowerLogAvgArray[Index].Count;
							if (count > 0)
							{
								m_AbsTailBitsPwrInReferenceRegionArray[i] = tmp + pwrCalibration;
							}
							else
							{
								doNext = false;
							}
						}
						m_AbsTailBitsPwrInReferenceRegionAvgCountArray[i] = count;

						if (!doNext)
						{
							m_AbsTailBitsPwrInReferenceRegionArray[i] = -999.0;
						}
					}
					m_AbsTailBitsPwrInReferenceRegionAvgCountSlotBaseArray[Index] = m_AbsTailBitsPwrInReferenceRegionAvgCountArray[i];
					m_AbsTailBitsPwrInReferenceRegionSlotBaseArray[Index] = m_AbsTailBitsPwrInReferenceRegionArray[i];

					// Only the active slot's tail-bit value goes to m_MaskRefPwrTailbits.
					if( Index == activeSlot )
						m_MaskRefPwrTailbits.Value = m_AbsTailBitsPwrInReferenceRegionSlotBaseArray[Index];
				}
				// The midamble is measured only when burstMode contains all bits of at least one
				// listed mode; each test needs the whole flag pattern, not just an overlap.
				if (((int)burstMode & (int)GsmBurstMode.EdgeNormal) == (int)GsmBurstMode.EdgeNormal ||
					((int)burstMode & (int)GsmBurstMode.EdgeShort) == (int)GsmBurstMode.EdgeShort ||
					((int)burstMode & (int)GsmBurstMode.EdgeAQpskNormal) == (int)GsmBurstMode.EdgeAQpskNormal ||
					((int)burstMode & (int)GsmBurstMode.EdgeAQpskShort) == (int)GsmBurstMode.EdgeAQpskShort ||
					((int)burstMode & (int)GsmBurstMode.GmskNormal) == (int)GsmBurstMode.GmskNormal ||
					((int)burstMode & (int)GsmBurstMode.GmskShort) == (int)GsmBurstMode.GmskShort ||
					((int)burstMode & (int)GsmBurstMode.GmskHsr) == (int)GsmBurstMode.GmskHsr ||
					((int)burstMode & (int)GsmBurstMode.AQpskHs8) == (int)GsmBurstMode.AQpskHs8)
				{
					// Midamble bounds are indexed by found-burst order i. Unlike the useful-part
					// loop, the range is read inclusively with no clip to the trace length, so the
					// bounds must lie inside the trace.
					int usefulMidambleStartPoint = m_GsmBurstMidambleStartPointArray[i];				
					int usefulMidambleStopPoint = m_GsmBurstMidambleStopPointArray[i];				

					if (gsmPvtAvgRefPowerCalcMode == GsmPvtAvgRefPowerCalcMode.TraceBase)
					{
						double sumMagSqrMidamble = 0.0;
						int numPointsMidamble = 0;
						for (int point = usefulMidambleStartPoint; point<=usefulMidambleStopPoint; point++)
						{
							sumMagSqrMidamble += m_IQ_MagSqr_Avg[point];
							numPointsMidamble++;
						}
						// With an empty range the midamble value stays at the 0 set by the reset
						// above.
						if (numPointsMidamble > 0)
						{
							double powerInWatts = sumMagSqrMidamble / numPointsMidamble;
							m_AbsMidamblePwrInReferenceRegionArray[i] = 10.0 * Math.Log10(powerInWatts) + pwrCalibration;
						}
					}
					else
					{
						bool doNext = true;
						double tmp;
						int count;
						if (averageTypePvTGsm == AverageTypePvTGsm.Rms)
						{
							tmp = m_gsmSlotMidamblePowerRmsAvgArray[Index].Value;
							count = m_gsmSlotMidamblePowerRmsAvgArray[Index].Count;
							if (count > 0 && tmp > 0.0)
							{
								m_AbsMidamblePwrInReferenceRegionArray[i] = 10.0 * Math.Log10(tmp) + pwrCalibration;
							}
							else
							{
								doNext = false;
							}
						}
						else
						{
							tmp = m_gsmSlotMidamblePowerLogAvgArray[Index].Value;
							count = m_gsmSlotMidamblePowerLogAvgArray[Index].Count;
							if (count > 0)
							{
								m_AbsMidamblePwrInReferenceRegionArray[i] = tmp + pwrCalibration;
							}
							else
							{
								doNext = false;
							}
						}
						m_AbsMidamblePwrInReferenceRegionAvgCountArray[i] = count;

						if (!doNext)
						{
							m_AbsMidamblePwrInReferenceRegionArray[i] = -999.0;
						}
					}
					// Midamble times are relative to the first burst start: start point 500 with
					// m_1stBurstStartPoint 100 gives 400 sample intervals. The slot check below
					// writes the same outputs afterwards, so its values win when both conditions
					// hold in one iteration.
					if (i == activeBurstIndex)
					{
						m_MaskRefPwrMidamble.Value = m_AbsMidamblePwrInReferenceRegionArray[i];
						m_MidambleStartTime.Value = (usefulMidambleStartPoint - m_1stBurstStartPoint.Value) * m_SampleInterval.Value;
						m_MidambleStopTime.Value = (usefulMidambleStopPoint - m_1stBurstStartPoint.Value) * m_SampleInterval.Value;
					}
					m_AbsMidamblePwrInReferenceRegionAvgCountSlotBaseArray[Index] = m_AbsMidamblePwrInReferenceRegionAvgCountArray[i];
					m_AbsMidamblePwrInReferenceRegionSlotBaseArray[Index] = m_AbsMidamblePwrInReferenceRegionArray[i];


					if (Index == activeSlot)
					{
						m_MaskRefPwrMidamble.Value = m_AbsMidamblePwrInReferenceRegionSlotBaseArray[Index];
						m_MidambleStartTime.Value = (usefulMidambleStartPoint - m_1stBurstStartPoint.Value) * m_SampleInterval.Value;
						m_MidambleStopTime.Value = (usefulMidambleStopPoint - m_1stBurstStartPoint.Value) * m_SampleInterval.Value;
					}
				}
			}

			// The published averaged power is the useful-part result of the active slot, and it
			// drives the automatic power control level below.
			m_AveragedPwr.Value = m_AbsPwrInReferenceRegionSlotBaseArray[activeSlot];

			if ((LimitMaskType)m_LimitMaskType.Value == LimitMaskType.Standard)
			{
				int curPCL;

				// With the PCL state on, the level is derived from the measured power and also
				// published; otherwise the configured level is used.
				if (m_PowerCtrlLvlState.Value == true)
				{
                    curPCL = GsmCommonUtilities.GetPclFromPower(m_data, m_AveragedPwr.Value);
					m_AutoPowerCtrlLvl.Value = curPCL;
				}
				else
				{
					curPCL = m_PowerCtrlLvl.Value;
				}

                // The mode is read from m_BurstModeArray at the selected slot, not from the hold
                // array chosen at the top.
                GsmBurstMode gsmBurstMode = (GsmBurstMode)m_BurstModeArray[m_SelectedSlotIndex.Value];

                // Fills the main region list for this mode; CalcLimitMaskLevel reads each region's
                // fail conditions from it.
                GsmLimitMask.CopyStandardLimitMask(m_RegionParameterList, m_MeasMode, (GsmRadioBand)m_RadioBand.Value, gsmBurstMode,
					m_RadioDevice.Value, gsmHsrPulseShapeFilter, curPCL, m_NumOfRegionsInBurst,
					limitMaskForNbQam16, limitMaskForNbQam32, limitMaskForHbQam16, limitMaskForHbQam32);

				// Only with auto burst sync, one more region list is filled for each modulation
				// family, each from a fixed mode combination.
				if ((GsmBurstSyncType)m_BurstSyncType.Value == GsmBurstSyncType.Auto)		//only auto case
				{
					//Both MaskRefPwrType and LimitMask does not depend burst mode
					int burstModeFileter = (int)gsmBurstMode & (int)GsmBurstMode.BurstTypeFilter;
					// Keeping only the BurstTypeFilter bits and OR-ing GmskNormal gives the GMSK
					// variant of the same burst type; the EDGE list is built the same way with
					// EdgeNormal.
					int burstMode4Gmsk = burstModeFileter | (int)GsmBurstMode.GmskNormal;						//to mask out ModSchemeFilter part that in burst mode
					GsmLimitMask.CopyStandardLimitMask(m_RegionParameterListForGmsk, MeasMode.GMSK,
						(GsmRadioBand)m_RadioBand.Value, (GsmBurstMode)burstMode4Gmsk,
						m_RadioDevice.Value, gsmHsrPulseShapeFilter, curPCL, m_NumOfRegionsInBurst);
					int burstMode4Edge = burstModeFileter | (int)GsmBurstMode.EdgeNormal;						//to mask out ModSchemeFilter part that in burst mode
					GsmLimitMask.CopyStandardLimitMask(m_RegionParameterListForEdge, MeasMode.EDGE,
						(GsmRadioBand)m_RadioBand.Value, (GsmBurstMode)burstMode4Edge,
						m_RadioDevice.Value, gsmHsrPulseShapeFilter, curPCL, m_NumOfRegionsInBurst);

					// The QAM, AQPSK and PSK lists use fixed mode pairs instead of the detected
					// burst type, and the last list uses mode 0.
					GsmLimitMask.CopyStandardLimitMask(m_RegionParameterListForQam16Normal, MeasMode.EDGE,
						(GsmRadioBand)m_RadioBand.Value, GsmBurstMode.AQpskNormal | GsmBurstMode.Qam16Normal,
						m_RadioDevice.Value, gsmHsrPulseShapeFilter, curPCL, m_NumOfRegionsInBurst,
						limitMaskForNbQam16, limitMaskForNbQam32, limitMaskForHbQam16, limitMaskForHbQam32);
					GsmLimitMask.CopyStandardLimitMask(m_RegionParameterListForQam32Normal, MeasMode.EDGE,
						(GsmRadioBand)m_RadioBand.Value, GsmBurstMode.AQpskNormal | GsmBurstMode.Qam32Normal,
						m_RadioDevice.Value, gsmHsrPulseShapeFilter, curPCL, m_NumOfRegionsInBurst,
						limitMaskForNbQam16, limitMaskForNbQam32, limitMaskForHbQam16, limitMaskForHbQam32);

					GsmLimitMask.CopyStandardLimitMask(m_RegionParameterListForAQpskNormal, MeasMode.EDGE,
						(GsmRadioBand)m_RadioBand.Value, GsmBurstMode.AQpskNormal | GsmBurstMode.PskNormal,
						m_RadioDevice.Value, gsmHsrPulseShapeFilter, curPCL, m_NumOfRegionsInBurst, 
						limitMaskForNbQam16, limitMaskForNbQam32, limitMaskForHbQam16, limitMaskForHbQam32, limitMask8pskSpecialHsr);
					GsmLimitMask.CopyStandardLimitMask(m_RegionParameterListForQpsk, MeasMode.EDGE,
						(GsmRadioBand)m_RadioBand.Value, GsmBurstMode.PskHsr | GsmBurstMode.PskNormal,
						m_RadioDevice.Value, gsmHsrPulseShapeFilter, curPCL, m_NumOfRegionsInBurst);

					GsmLimitMask.CopyStandardLimitMask(m_RegionParameterListForQam16Hsr, MeasMode.EDGE,
						(GsmRadioBand)m_RadioBand.Value, GsmBurstMode.PskHsr | GsmBurstMode.Qam16Hsr,
						m_RadioDevice.Value, gsmHsrPulseShapeFilter, curPCL, m_NumOfRegionsInBurst,
						limitMaskForNbQam16, limitMaskForNbQam32, limitMaskForHbQam16, limitMaskForHbQam32);
					GsmLimitMask.CopyStandardLimitMask(m_RegionParameterListForQam32Hsr, MeasMode.EDGE,
						(GsmRadioBand)m_RadioBand.Value, GsmBurstMode.PskHsr | GsmBurstMode.Qam32Hsr,
						m_RadioDevice.Value, gsmHsrPulseShapeFilter, curPCL, m_NumOfRegionsInBurst,
						limitMaskForNbQam16, limitMaskForNbQam32, limitMaskForHbQam16, limitMaskForHbQam32);

					//Just to show up something
					GsmLimitMask.CopyStandardLimitMask(m_RegionParameterListForUnknown, MeasMode.EDGE,
						(GsmRadioBand)m_RadioBand.Value, (GsmBurstMode)0,
						m_RadioDevice.Value, gsmHsrPulseShapeFilter, curPCL, m_NumOfRegionsInBurst);
				}
			}
		}

		/// <summary>
		/// Builds upper and lower limits for each acquired point from the absolute (dBm) and
		/// relative (dB) mask arrays and the per-burst reference powers.
		/// </summary>
		private void CalcLimitMaskLevel()
		{
			// Points outside any region (region below 0) keep these ±200 defaults.
			m_UpperLimitMaskArray.Resize(m_AcqPoints.Value);
			m_LowerLimitMaskArray.Resize(m_AcqPoints.Value);

			for (int i=0; i<m_AcqPoints.Value; i++)
			{
				m_UpperLimitMaskArray[i] = 200f;
				m_LowerLimitMaskArray[i] = -200f;
			}

			float upperLimit;
			float lowerLimit;

			upperLimit = 0;
			lowerLimit = 0;

			for (int ip=0; ip<m_AcqPoints.Value; ip++)
			{
				// burstIndex indexes the per-burst arrays, so it must be a found-burst order
				// number below the length set in CalcGsmRefPower_UsingSlotBaseArray.
				int burstIndex = m_BurstIndexOfEachPointArray[ip];
				int region = m_RegionOfEachPointArray[ip];
				if (region >= 0)
				{
					float upperAbsLimit = m_UpperAbsLimitMaskArrayInDbm[ip];
					float lowerAbsLimit = m_LowerAbsLimitMaskArrayInDbm[ip];

					// A relative limit is the reference power plus the dB offset; a 30 dBm
					// reference with -35 dB gives -5 dBm. An invalid reference leaves ±200.
					float upperRelLimit = 200f;
					float lowerRelLimit = -200f;

					if (m_AbsPwrInReferenceRegionValidArray[burstIndex])
					{
						float absPwr = (float)(m_AbsPwrInReferenceRegionArray[burstIndex]);
						upperRelLimit = absPwr + m_UpperRelLimitMaskArrayInDb[ip];
						lowerRelLimit = absPwr + m_LowerRelLimitMaskArrayInDb[ip];
					}

					RegionParameters regionParam = (RegionParameters)m_RegionParameterList[region];
					// Abs or Rel picks one limit; Or takes the larger and And the smaller. With an
					// upper absolute limit of -10 and a relative limit of -5, Or gives -5 and And
					// gives -10. A condition matching none of the cases keeps the value from the
					// previous point, starting from 0.
					switch (regionParam.UpperLimitFailCondition)
					{
						case AbsRelAndOrType.Abs:
							upperLimit = upperAbsLimit;
							break;
						case AbsRelAndOrType.Rel:
							upperLimit = upperRelLimit;
							break;
						case AbsRelAndOrType.Or:
							upperLimit = Math.Max(upperAbsLimit, upperRelLimit);
							break;
						case AbsRelAndOrType.And:
							upperLimit = Math.Min(upperAbsLimit, upperRelLimit);
							break;
					}

					// The lower limit is combined by the same rules, with the same carry-over from
					// the previous point.
					switch (regionParam.LowerLimitFailCondition)
					{
						case AbsRelAndOrType.Abs:
							lowerLimit = lowerAbsLimit;
							break;
						case AbsRelAndOrType.Rel:
							lowerLimit = lowerRelLimit;
							break;
						case AbsRelAndOrType.Or:
							lowerLimit = Math.Max(lowerAbsLimit, lowerRelLimit);
							break;
						case AbsRelAndOrType.And:
							lowerLimit = Math.Min(lowerAbsLimit, lowerRelLimit);
							break;
					}

					m_UpperLimitMaskArray[ip] = upperLimit; 
					m_LowerLimitMaskArray[ip] = lowerLimit; 
				}
			}
		}
	}
}
