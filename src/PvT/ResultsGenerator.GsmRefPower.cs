/*
 * Computes per-burst reference powers in dBm for a GSM power-versus-time result and, when the
 * limit mask type is auto-detect, fills the limit mask region parameter lists. CalcGsmRefPower
 * first sizes and clears the per-burst arrays and picks the selected burst index. It then takes
 * the current reference power from raw squared IQ magnitudes over that burst's useful part. Next
 * it loops over the found bursts, filling useful-part, estimated-carrier, tail-bit and midamble
 * powers from either the averaged trace or the running averagers, and publishes the selected
 * burst's values to output parameters. Burst boundaries, index maps and averagers must already be
 * filled before it runs.
 */
using BriroDor.MAC;
using BriroDor.Utils;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.PvT
{
	public partial class ResultsGenerator
	{
		private void CalcGsmRefPower()
		{
			// Each per-burst result array is passed by ref with the burst count, because the loop
			// below indexes all of them by segment counter from 0 to m_NumOfBurstsFound - 1.
			MAC.Utilities.AllocateArray(ref m_AbsPwrInReferenceRegionValidArray, m_NumOfBurstsFound);
			MAC.Utilities.AllocateArray(ref m_AbsPwrInReferenceRegionArray, m_NumOfBurstsFound);
			MAC.Utilities.AllocateArray(ref m_AbsMidamblePwrInReferenceRegionArray, m_NumOfBurstsFound);
			MAC.Utilities.AllocateArray(ref m_NumOfPointsInReferenceRegionArray, m_NumOfBurstsFound);
			MAC.Utilities.AllocateArray(ref m_AbsTailBitsPwrInReferenceRegionArray, m_NumOfBurstsFound);
			MAC.Utilities.AllocateArray(ref m_EstiCarrierPwrInReferenceRegionArray, m_NumOfBurstsFound);
			MAC.Utilities.AllocateArray(ref m_AbsPwrInReferenceRegionAvgCountArray, m_NumOfBurstsFound);
			MAC.Utilities.AllocateArray(ref m_AbsMidamblePwrInReferenceRegionAvgCountArray, m_NumOfBurstsFound);
			MAC.Utilities.AllocateArray(ref m_AbsTailBitsPwrInReferenceRegionAvgCountArray, m_NumOfBurstsFound);
			MAC.Utilities.AllocateArray(ref m_EstiCarrierPwrInReferenceRegionAvgCountArray, m_NumOfBurstsFound);

			// Settings are looked up by name in m_data and cast to their parameter interface
			// before reading Value.
			RadioDevice device = ((IEnumParameter<RadioDevice>)(DicUtil.SafeBind(m_data, "Radio Device", typeof(IEnumParameter<RadioDevice>)) as IEnumParameter<RadioDevice>)).Value;
			GsmRadioBand radioBand = (GsmRadioBand)(DicUtil.SafeBind(m_data, "RadioBand", typeof(IEnumParameter)) as IEnumParameter).Value;
			GsmBurstType burstType = (GsmBurstType)(DicUtil.SafeBind(m_data, "BurstType", typeof(IEnumParameter)) as IEnumParameter).Value;
			GsmModSchemeType modScheme = (GsmModSchemeType)(DicUtil.SafeBind(m_data, "ModScheme", typeof(IEnumParameter)) as IEnumParameter).Value;
			GsmHsrModSchemeType modSchemeHsr = (GsmHsrModSchemeType)(DicUtil.SafeBind(m_data, "ModSchemeHsr", typeof(IEnumParameter)) as IEnumParameter).Value;
			LimitMaskType limitMaskType = (LimitMaskType)(DicUtil.SafeBind(m_data, "PvT_LimitMaskType", typeof(IEnumParameter)) as IEnumParameter).Value;
			GsmHsrPulseShapeFilter pulseShapeFilter = (GsmHsrPulseShapeFilter)(DicUtil.SafeBind(m_data, "HsrPulseShapeFilter", typeof(IEnumParameter)) as IEnumParameter).Value;
			GsmMaskRefPowerType maskRefPowerType = (GsmMaskRefPowerType)(DicUtil.SafeBind(m_data, "PvT_MaskRefPowerType", typeof(IEnumParameter)) as IEnumParameter).Value;
			double UPLimitMaskQam16Nb = ((IRelativeAmplitudeParameter)(DicUtil.SafeBind(m_data, "PvT_UsefulPartRelLimitMaskForNbQam16", typeof(IRelativeAmplitudeParameter)) as IRelativeAmplitudeParameter)).Value;
			double UPLimitMaskQam32Nb = ((IRelativeAmplitudeParameter)(DicUtil.SafeBind(m_data, "PvT_UsefulPartRelLimitMaskForNbQam32", typeof(IRelativeAmplitudeParameter)) as IRelativeAmplitudeParameter)).Value;
			double UPLimitMaskQam16Hb = ((IRelativeAmplitudeParameter)(DicUtil.SafeBind(m_data, "PvT_UsefulPartRelLimitMaskForHbQam16", typeof(IRelativeAmplitudeParameter)) as IRelativeAmplitudeParameter)).Value;
			double UPLimitMaskQam32Hb = ((IRelativeAmplitudeParameter)(DicUtil.SafeBind(m_data, "PvT_UsefulPartRelLimitMaskForHbQam32", typeof(IRelativeAmplitudeParameter)) as IRelativeAmplitudeParameter)).Value;

			// Passed only to the AQpsk normal mask list call near the end.
			const double invalidMaskValue = -200;
			double temp = 0.0;
			// temp sums squared magnitudes and burstCounter counts them for the current reference
			// power; temp is reused later as the midamble accumulator.
			int burstCounter = 0;
			int segmentCounter = 0;

			// Initialize flag
			for (int i = 0; i < m_NumOfBurstsFound; i++)
			{
				// The average count arrays are not cleared here; the loop writes them only on the
				// paths that compute a count.
				m_AbsPwrInReferenceRegionValidArray[i] = false;
				m_AbsPwrInReferenceRegionArray[i] = 0;
				m_AbsMidamblePwrInReferenceRegionArray[i] = 0;
				m_NumOfPointsInReferenceRegionArray[i] = 0;
				m_EstiCarrierPwrInReferenceRegionArray[i] = 0;
				m_AbsTailBitsPwrInReferenceRegionArray[i] = 0;
			}

			// predictFoundCounter stays 0, the first found burst, unless the condition below
			// selects the user's burst index.
			int i1, predictFoundCounter = 0, actualFound = 0;
			if (m_MacMeas.BurstSync != MAC.PvT.BurstSyncType.None)
			{
				// The selected index is used when the time slot state is on with a positive index,
				// or under predicted sync with mod scheme, HSR mod scheme or TSC auto-detection
				// switched off; with BurstSync None the first burst is always used.
				if ((((IBooleanParameter)m_TimeSlotStateOn).Value && ((IIntParameter)m_SelectedBurstIndex).Value > 0)
					|| ((m_MacMeas.BurstSync == MAC.PvT.BurstSyncType.PredictedBurstSync)
							&& ((!((IBooleanParameter)m_ModSchemeAuto).Value)
							|| (!((IBooleanParameter)m_ModSchemeHsrAuto).Value)
							|| (!((IBooleanParameter)m_TscStateAutoDet).Value))))
				{
					predictFoundCounter = ((IIntParameter)m_SelectedBurstIndex).Value;
					// The mapped index is overwritten at the top of each loop pass.
					actualFound = (int)m_BurstFoundIndexMap[predictFoundCounter];
				}
			}
			// Both bounds are inclusive sample indexes into the magnitude arrays.
			int usefulPartStart = m_GsmBurstUsefulStartPointArray[predictFoundCounter];
			int usefulPartStop = m_GsmBurstUsefulStopPointArray[predictFoundCounter];

			// Use raw samples of the reference region for the current reference power
			for (i1 = usefulPartStart; i1 <= usefulPartStop; i1++)
			{
				// This sums the raw single-acquisition data, not the averaged trace; for start 10
				// and stop 19 it adds 10 samples, so burstCounter is 10.
				temp = temp + m_MacMeas.IQ_Data_MagSqr[i1];
				burstCounter++;
			}
			// Added to 10*log10 of a mean squared magnitude to give dBm; a mean of 0.01 gives -20
			// dB plus this offset.
			double voltsSqToDbm = IoUtils.GetVoltsSqToDbmForInput();
			((IParameter<double>)m_CurrentRefPwr).Value = 10d * System.Math.Log10(temp / burstCounter) + voltsSqToDbm;

			AverageTypePvTGsm averageType;
			int averageCount;
			double dTemp;
			GsmBurstMode burstMode;
			GsmPvtAvgRefPowerCalcMode gsmAvgRefPwrCalcMode;
			// segmentCounter indexes the result and boundary arrays, while actualFound indexes the
			// averagers and the burst mode array.
			for (;
				 segmentCounter < m_NumOfBurstsFound;
				segmentCounter++)
			{
				actualFound = (int)m_BurstFoundIndexMap[segmentCounter];
				// Under ModScheme sync each burst takes its own detected mode; otherwise every
				// burst gets the same mode derived from the configured burst type and modulation
				// schemes.
				if ((GsmBurstSyncType)((IDataObject)m_BurstSyncType).Value == GsmBurstSyncType.ModSchemeSync && m_BurstModeArray != null)
				{
					burstMode = (GsmBurstMode)m_BurstModeArray[actualFound];
				}
				else {
					burstMode = GsmLimitMask.GetBurstMode(burstType, modScheme, modSchemeHsr);
				}

				// The calculation mode decides, for every power kind below, between averaged-trace
				// sums and running averagers.
				gsmAvgRefPwrCalcMode = (GsmPvtAvgRefPowerCalcMode)((IDataObject)m_gsmAvgRefPwrCalcMode).Value;
				if (gsmAvgRefPwrCalcMode == GsmPvtAvgRefPowerCalcMode.TraceBase)
				{
					// These reassignments also set the bounds that the trace-based tail-bit sums
					// read further down in the same pass.
					usefulPartStart = m_GsmBurstUsefulStartPointArray[segmentCounter];
					usefulPartStop = m_GsmBurstUsefulStopPointArray[segmentCounter];
					int num = 0;
					// The length check clips the sum to the averaged trace, so a burst starting
					// past its end gives num 0.
					for (int i = usefulPartStart; i <= usefulPartStop && i < m_IQ_MagSqr_Avg.Length; i++)
					{
						m_AbsPwrInReferenceRegionArray[segmentCounter] += m_IQ_MagSqr_Avg[i];
						num++;
					}
					m_NumOfPointsInReferenceRegionArray[segmentCounter] = num;
					// A count of 0 (clipped or start > stop) marks the burst invalid with the -999
					// sentinel instead of taking log10 of a division by zero.
					if (m_NumOfPointsInReferenceRegionArray[segmentCounter] > 0)
					{
						double dBb = m_AbsPwrInReferenceRegionArray[segmentCounter] / m_NumOfPointsInReferenceRegionArray[segmentCounter];
						m_AbsPwrInReferenceRegionArray[segmentCounter] = 10 * System.Math.Log10(dBb) + voltsSqToDbm;
						m_AbsPwrInReferenceRegionValidArray[segmentCounter] = true;
					}
					else
					{
						m_AbsPwrInReferenceRegionArray[segmentCounter] = -999;
						m_AbsPwrInReferenceRegionValidArray[segmentCounter] = false;
					}

					// In trace mode the recorded count is the global average counter, the same for
					// every burst.
					m_AbsPwrInReferenceRegionAvgCountArray[segmentCounter] = ((IIntParameter)m_averageCounter).Value;
				}
				else
				{
					// Otherwise the value comes from the per-burst averager, and valid is cleared
					// when it has no usable data.
					bool valid = true;
					averageType = (AverageTypePvTGsm)((IDataObject)m_AverageType).Value;
					if (averageType == AverageTypePvTGsm.Rms)
					{
						// The RMS averager holds linear mean power, so both a positive count and a
						// positive value are needed before log10.
						dTemp = m_gsmSlotUsefulPowerRmsAvgArray[actualFound].Value;
						averageCount = m_gsmSlotUsefulPowerRmsAvgArray[actualFound].Count;
						if (averageCount > 0 && dTemp > 0)
						{
							m_AbsPwrInReferenceRegionArray[segmentCounter] = 10 * System.Math.Log10(dTemp) + voltsSqToDbm;
						}
						else
						{
							valid = false;
						}
					}
					else
					{
						// The log averager already holds dB, so only the dBm offset is added and
						// any value with a positive count is accepted.
						dTemp = m_gsmSlotUsefulPowerLogAvgArray[actualFound].Value;
						averageCount = m_gsmSlotUsefulPowerLogAvgArray[actualFound].Count;
						if (averageCount > 0)
						{
							m_AbsPwrInReferenceRegionArray[segmentCounter] = dTemp + voltsSqToDbm;
						}
						else
						{
							valid = false;
						}
					}
					// The count is stored even when the result is invalid, so a 0 here explains a
					// -999 power.
					m_AbsPwrInReferenceRegionAvgCountArray[segmentCounter] = averageCount;
					if (valid)
					{
						m_AbsPwrInReferenceRegionValidArray[segmentCounter] = true;
					}
					else
					{
						// -999 is the invalid marker that downstream code sees together with a
						// false valid flag.
						m_AbsPwrInReferenceRegionArray[segmentCounter] = -999;
						m_AbsPwrInReferenceRegionValidArray[segmentCounter] = false;
					}
				}

				// Estimated carrier power for all bursts
				if (maskRefPowerType == GsmMaskRefPowerType.FromEstimatedCarrier)
				{
					// Estimated carrier power has only the averager path; an invalid result gets
					// -999 but no valid flag is kept for it.
					bool valid = true;
					averageType = (AverageTypePvTGsm)((IDataObject)m_AverageType).Value;
					if (averageType == AverageTypePvTGsm.Rms)
					{
						dTemp = m_gsmSlotEstimatedPowerRmsAvgArray[actualFound].Value;
						averageCount = m_gsmSlotEstimatedPowerRmsAvgArray[actualFound].Count;
						if (averageCount > 0 && dTemp > 0)
						{
							m_EstiCarrierPwrInReferenceRegionArray[segmentCounter] = 10 * System.Math.Log10(dTemp) + voltsSqToDbm;
						}
						else
						{
							valid = false;
						}
					}
					else
					{
						dTemp = m_gsmSlotEstimatedPowerLogAvgArray[actualFound].Value;
						averageCount = m_gsmSlotEstimatedPowerLogAvgArray[actualFound].Count;
						if (averageCount > 0)
						{
							m_EstiCarrierPwrInReferenceRegionArray[segmentCounter] = dTemp + voltsSqToDbm;
						}
						else
						{
							valid = false;
						}
					}
					m_EstiCarrierPwrInReferenceRegionAvgCountArray[segmentCounter] = averageCount;
					if (!valid)
					{
						m_EstiCarrierPwrInReferenceRegionArray[segmentCounter] = -999;
					}

					// Only the selected burst's value is published to the estimated carrier output
					// parameter.
					if (segmentCounter == predictFoundCounter)
					{
						((IParameter<double>)m_EstimatedCarrierPwr).Value = m_EstiCarrierPwrInReferenceRegionArray[segmentCounter];
					}
				}

				// Tail bits mask ref level is calculated only when TailBits is being selected
				if (maskRefPowerType == GsmMaskRefPowerType.TailBits)
				{
					// Trace mode averages the first and last NumberOfPointForTailbits samples of
					// the burst's useful part.
					if (gsmAvgRefPwrCalcMode == GsmPvtAvgRefPowerCalcMode.TraceBase)
					{
						dTemp = 0;

						double TailbitsDuration = GsmDefs.GetTailbitsTimeFromBurstMode(burstMode);
						// Convert.ToInt32 rounds to nearest, ties to even; a duration of 11.1e-6 s
						// at a 1e-6 s interval gives 11 points at each end, 22 in total.
						int NumberOfPointForTailbits = System.Convert.ToInt32(TailbitsDuration / ((IParameter<double>)m_SampleInterval).Value);

						// Get power at the beginning of burst
						int i = 0;
						// Walks forward from the useful start while the second loop walks backward
						// from the useful stop, so the two windows overlap if the useful part is
						// shorter than twice the point count.
						int start = usefulPartStart;
						while (i < NumberOfPointForTailbits)
						{
							dTemp += m_IQ_MagSqr_Avg[start];
							i++;
							start++;
						}

						// Get power at the end of burst
						int j = 0;
						int end = usefulPartStop;
						while (j < NumberOfPointForTailbits)
						{
							dTemp += m_IQ_MagSqr_Avg[end];
							j++;
							end--;
						}

						int totalCount = i + j;
						// With zero points the tail power keeps the 0 set at initialization rather
						// than -999, and no average count is stored on this path.
						if (totalCount > 0)
						{
							double Est_P_Avg = dTemp / totalCount;

							// Convert to dBm
							m_AbsTailBitsPwrInReferenceRegionArray[segmentCounter]
								= 10 * System.Math.Log10(Est_P_Avg) + voltsSqToDbm;
						}
					}
					else
					{
						// Same averager scheme as the useful-part power, using the tail-bit RMS or
						// log averagers.
						bool valid = true;
						averageType = (AverageTypePvTGsm)((IDataObject)m_AverageType).Value;
						if (averageType == AverageTypePvTGsm.Rms)
						{
							dTemp = m_gsmSlotTailPowerRmsAvgArray[actualFound].Value;
							averageCount = m_gsmSlotTailPowerRmsAvgArray[actualFound].Count;
							if (averageCount > 0 && dTemp > 0)
							{
								m_AbsTailBitsPwrInReferenceRegionArray[segmentCounter] = 10 * System.Math.Log10(dTemp) + voltsSqToDbm;
							}
							else
							{
								valid = false;
							}
						}
						else
						{
							dTemp = m_gsmSlotTailPowerLogAvgArray[actualFound].Value;
							averageCount = m_gsmSlotTailPowerLogAvgArray[actualFound].Count;
							if (averageCount > 0)
							{
								m_AbsTailBitsPwrInReferenceRegionArray[segmentCounter] = dTemp + voltsSqToDbm;
							}
							else
							{
								valid = false;
							}
						}
						m_AbsTailBitsPwrInReferenceRegionAvgCountArray[segmentCounter] = averageCount;
						if (!valid)
						{
							m_AbsTailBitsPwrInReferenceRegionArray[segmentCounter] = -999;
						}
					}
					// The selected burst's tail-bit power becomes the tail-bit mask reference
					// output.
					if (segmentCounter == predictFoundCounter)
					{
						((IParameter<double>)m_MaskRefPwrTailbits).Value = m_AbsTailBitsPwrInReferenceRegionArray[segmentCounter];
					}
				}

				// Midamble mask ref level depends on the flags of the burst mode
				bool maxFlagDependOnBurstMode = (((int)burstMode & 0x0020) == 0x0020)
								|| (((int)burstMode & 0x0200) == 0x0200)
								|| (((int)burstMode & 0x0040) == 0x0040)
								|| (((int)burstMode & 0x0080) == 0x0080)
								|| (((int)burstMode & 0x0010) == 0x0010)
								|| (((int)burstMode & 0x0400) == 0x0400)
								|| (((int)burstMode & 0x0004) == 0x0004)
								|| (((int)burstMode & 0x0002) == 0x0002);
				// Midamble power is computed only when burstMode has at least one of the eight
				// flag bits tested above.
				if (maxFlagDependOnBurstMode)
				{
					// Midamble bounds are inclusive and come from the per-burst boundary arrays,
					// not from the useful part.
					int startPoint = m_GsmBurstMidambleStartPointArray[segmentCounter];
					int stopPoint = m_GsmBurstMidambleStopPointArray[segmentCounter];
					if (gsmAvgRefPwrCalcMode == GsmPvtAvgRefPowerCalcMode.TraceBase)
					{
						temp = 0;
						int count = 0;
						for (int i = startPoint; i <= stopPoint; i++)
						{
							temp = temp + m_IQ_MagSqr_Avg[i];
							count++;
						}

						// With no samples the midamble power keeps its initial 0, not -999.
						if (count > 0)
						{
							double Est_P_Avg = temp / count;

							// Convert to dBm
							m_AbsMidamblePwrInReferenceRegionArray[segmentCounter]
								= 10 * System.Math.Log10(Est_P_Avg) + voltsSqToDbm;
						}
					}
					else
					{
						// Averager path mirrors the useful-part and tail-bit cases, using the
						// midamble RMS or log averagers.
						bool valid = true;
						averageType = (AverageTypePvTGsm)((IDataObject)m_AverageType).Value;
						if (averageType == AverageTypePvTGsm.Rms)
						{
							dTemp = m_gsmSlotMidamblePowerRmsAvgArray[actualFound].Value;
							averageCount = m_gsmSlotMidamblePowerRmsAvgArray[actualFound].Count;
							if (averageCount > 0 && dTemp > 0)
							{
								m_AbsMidamblePwrInReferenceRegionArray[segmentCounter] = 10 * System.Math.Log10(dTemp) + voltsSqToDbm;
							}
							else
							{
								valid = false;
							}
						}
						else
						{
							dTemp = m_gsmSlotMidamblePowerLogAvgArray[actualFound].Value;
							averageCount = m_gsmSlotMidamblePowerLogAvgArray[actualFound].Count;
							if (averageCount > 0)
							{
								m_AbsMidamblePwrInReferenceRegionArray[segmentCounter] = dTemp + voltsSqToDbm;
							}
							else
							{
								valid = false;
							}
						}
						m_AbsMidamblePwrInReferenceRegionAvgCountArray[segmentCounter] = averageCount;
						if (!valid)
						{
							m_AbsMidamblePwrInReferenceRegionArray[segmentCounter] = -999;
						}
					}
					// Times are sample offsets from the first burst start times the sample
					// interval; start 500, first start 100, interval 1e-6 s gives 400e-6 s.
					if (segmentCounter == predictFoundCounter)
					{
						((IParameter<double>)m_MaskRefPwrMidamble).Value = m_AbsMidamblePwrInReferenceRegionArray[segmentCounter];
						((IParameter<double>)m_MidambleStartTime).Value = (startPoint - ((IParameter<int>)m_1stBurstStartPoint).Value) * ((IParameter<double>)m_SampleInterval).Value;
						((IParameter<double>)m_MidambleStopTime).Value = (stopPoint - ((IParameter<int>)m_1stBurstStartPoint).Value) * ((IParameter<double>)m_SampleInterval).Value;
					}
				}
			}

			// Selected slot's reference power
			((IParameter<double>)m_AveragedPwr).Value = m_AbsPwrInReferenceRegionArray[predictFoundCounter];

			// Build power parameter lists
			bool inWrelMode = (LimitMaskType.AutoDetect == (LimitMaskType)((IDataObject)m_LimitMaskType).Value);
			// The parameter lists are rebuilt only when the limit mask type is AutoDetect;
			// otherwise the method ends after publishing the averaged power.
			if (inWrelMode)
			{
				int predPowerCtrlLvl;
				// With the power control level state on, the level is derived from the averaged
				// power just stored and written back to the auto level parameter; otherwise the
				// manual level is used.
				if (((IParameter<bool>)m_PowerCtrlLvlState).Value)
				{
					predPowerCtrlLvl = GsmCommonUtilities.GetPclFromPower(m_data, ((IParameter<double>)m_AveragedPwr).Value);
					((IParameter<int>)m_AutoPowerCtrlLvl).Value = predPowerCtrlLvl;
				}
				else
				{
					predPowerCtrlLvl = ((IParameter<int>)m_PowerCtrlLvl).Value;
				}
				// The mask burst mode comes from the selected slot index here, which can differ
				// from predictFoundCounter used above.
				burstMode = (GsmBurstMode)m_BurstModeArray[((IParameter<int>)m_SelectedSlotIndex).Value];

				// The main list uses the measurement mode, the selected burst mode and the four
				// useful-part relative limits read at the top.
				GsmLimitMask.CopyStandardLimitMask(m_RegionParameterList,
					m_MeasMode,
					(GsmRadioBand)((IDataObject)m_RadioBand).Value,
					burstMode,
					((IParameter<RadioDevice>)m_RadioDevice).Value,
					pulseShapeFilter,
					predPowerCtrlLvl,
					m_NumOfRegionsInBurst,
					UPLimitMaskQam16Nb,
					UPLimitMaskQam32Nb,
					UPLimitMaskQam16Hb,
					UPLimitMaskQam32Hb);

				// Under ModScheme sync, further lists are filled that share the band, device,
				// filter and power control level but use fixed burst mode codes.
				if ((GsmBurstSyncType)((IDataObject)m_BurstSyncType).Value == GsmBurstSyncType.ModSchemeSync)
				{
					// Keeps the low three bits of the selected mode; for a mode of 0x0041,
					// maskType is 1, giving 0x0011 for the GMSK list and 0x0021 for the EDGE list.
					int maskType = (int)burstMode & 0x0007;

					int burstModeGmskNormal = maskType | 0x0010;
					GsmLimitMask.CopyStandardLimitMask(m_RegionParameterListForGmsk,
						MeasMode.GMSK,
						(GsmRadioBand)((IDataObject)m_RadioBand).Value,
						(GsmBurstMode)burstModeGmskNormal,
						((IParameter<RadioDevice>)m_RadioDevice).Value,
						pulseShapeFilter,
						predPowerCtrlLvl,
						m_NumOfRegionsInBurst);

					int burstModeEdgeNormal = maskType | 0x0020;
					GsmLimitMask.CopyStandardLimitMask(m_RegionParameterListForEdge,
						MeasMode.EDGE,
						(GsmRadioBand)((IDataObject)m_RadioBand).Value,
						(GsmBurstMode)burstModeEdgeNormal,
						((IParameter<RadioDevice>)m_RadioDevice).Value,
						pulseShapeFilter,
						predPowerCtrlLvl,
						m_NumOfRegionsInBurst);

					// From here the burst mode codes are fixed and do not depend on the selected
					// burst's mode.
					GsmLimitMask.CopyStandardLimitMask(m_RegionParameterListForQam16Normal,
						MeasMode.EDGE,
						(GsmRadioBand)((IDataObject)m_RadioBand).Value,
						(GsmBurstMode)0x0041,
						((IParameter<RadioDevice>)m_RadioDevice).Value,
						pulseShapeFilter,
						predPowerCtrlLvl,
						m_NumOfRegionsInBurst,
						UPLimitMaskQam16Nb,
						UPLimitMaskQam32Nb,
						UPLimitMaskQam16Hb,
						UPLimitMaskQam32Hb);

					GsmLimitMask.CopyStandardLimitMask(m_RegionParameterListForQam32Normal,
						MeasMode.EDGE,
						(GsmRadioBand)((IDataObject)m_RadioBand).Value,
						(GsmBurstMode)0x0081,
						((IParameter<RadioDevice>)m_RadioDevice).Value,
						pulseShapeFilter,
						predPowerCtrlLvl,
						m_NumOfRegionsInBurst,
						UPLimitMaskQam16Nb,
						UPLimitMaskQam32Nb,
						UPLimitMaskQam16Hb,
						UPLimitMaskQam32Hb);

					// Only this call also receives invalidMaskValue.
					GsmLimitMask.CopyStandardLimitMask(m_RegionParameterListForAQpskNormal,
						MeasMode.EDGE,
						(GsmRadioBand)((IDataObject)m_RadioBand).Value,
						(GsmBurstMode)0x0401,
						((IParameter<RadioDevice>)m_RadioDevice).Value,
						pulseShapeFilter,
						predPowerCtrlLvl,
						m_NumOfRegionsInBurst,
						UPLimitMaskQam16Nb,
						UPLimitMaskQam32Nb,
						UPLimitMaskQam16Hb,
						UPLimitMaskQam32Hb,
						invalidMaskValue);

					// Like the GMSK, EDGE and unknown lists, this call passes no useful-part
					// relative limits.
					GsmLimitMask.CopyStandardLimitMask(m_RegionParameterListForQpsk,
						MeasMode.EDGE,
						(GsmRadioBand)((IDataObject)m_RadioBand).Value,
						(GsmBurstMode)0x0300,
						((IParameter<RadioDevice>)m_RadioDevice).Value,
						pulseShapeFilter,
						predPowerCtrlLvl,
						m_NumOfRegionsInBurst);

					GsmLimitMask.CopyStandardLimitMask(m_RegionParameterListForQam16Hsr,
						MeasMode.EDGE,
						(GsmRadioBand)((IDataObject)m_RadioBand).Value,
						(GsmBurstMode)0x0140,
						((IParameter<RadioDevice>)m_RadioDevice).Value,
						pulseShapeFilter,
						predPowerCtrlLvl,
						m_NumOfRegionsInBurst,
						UPLimitMaskQam16Nb,
						UPLimitMaskQam32Nb,
						UPLimitMaskQam16Hb,
						UPLimitMaskQam32Hb);

					GsmLimitMask.CopyStandardLimitMask(m_RegionParameterListForQam32Hsr,
						MeasMode.EDGE,
						(GsmRadioBand)((IDataObject)m_RadioBand).Value,
						(GsmBurstMode)0x0180,
						((IParameter<RadioDevice>)m_RadioDevice).Value,
						pulseShapeFilter,
						predPowerCtrlLvl,
						m_NumOfRegionsInBurst,
						UPLimitMaskQam16Nb,
						UPLimitMaskQam32Nb,
						UPLimitMaskQam16Hb,
						UPLimitMaskQam32Hb);

					// The unknown list is built with a burst mode code of 0.
					GsmLimitMask.CopyStandardLimitMask(m_RegionParameterListForUnknown,
						MeasMode.EDGE,
						(GsmRadioBand)((IDataObject)m_RadioBand).Value,
						(GsmBurstMode)0x0000,
						((IParameter<RadioDevice>)m_RadioDevice).Value,
						pulseShapeFilter,
						predPowerCtrlLvl,
						m_NumOfRegionsInBurst);
				}
			}
		}
	}
}
