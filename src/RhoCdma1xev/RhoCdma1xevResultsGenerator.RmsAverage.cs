using System;
using Keysight.SA.Data;
using Agilent.TMFrameworkInternal.InstrumentIO;
using Keysight.Ccl.Api.UI.Scpi;

namespace BriroDor.Measurements.RhoCdma1xev
{
	public partial class RhoCdma1xevResultsGenerator
	{

		#region "Rms Averaging"

		/// <summary>
		/// This method performs scaler averaging for all summary packet results.
		/// </summary>
		/// <param name="avgCount"></param>
		private void ScalerResultsRmsAverage(int avgCount, bool measSlotTypeIsActive)
		{
			// pilot.
			m_sresAvgEvmRms_pilot.Value = Averaging.DoAverage(m_TmpAvgEvmRmsPilot, m_sresAvgEvmRms_pilot.Value, avgCount, Averaging.AverageType.Scalar);
			// Each pilot result follows the same pattern: this cycle's temporary value, the stored
			// result and avgCount go to Averaging.DoAverage, and the return replaces the stored
			// result.
			m_sresAvgEvmPeak_pilot.Value = Averaging.DoAverage(m_TmpAvgEvmPeakPilot, m_sresAvgEvmPeak_pilot.Value, avgCount, Averaging.AverageType.Scalar);
			m_sresAvgMagError_pilot.Value = Averaging.DoAverage(m_TmpAvgMagErrorPilot, m_sresAvgMagError_pilot.Value, avgCount, Averaging.AverageType.Scalar);
			m_sresAvgPhaseError_pilot.Value = Averaging.DoAverage(m_TmpAvgPhaseErrorPilot, m_sresAvgPhaseError_pilot.Value, avgCount, Averaging.AverageType.Scalar);
			m_sresAvgIqOffset_pilot.Value = Averaging.DoAverage(m_TmpAvgIqOffsetPilot, m_sresAvgIqOffset_pilot.Value, avgCount, Averaging.AverageType.Scalar);
			m_sresAvgFrequencyError_pilot.Value = Averaging.DoAverage(m_TmpAvgFrequencyErrorPilot, m_sresAvgFrequencyError_pilot.Value, avgCount, Averaging.AverageType.Scalar);

			// do the component average first.
			m_avgRhoNumerator_Pilot = Averaging.DoAverage(m_TmpAvgRhoNumeratorPilot, m_avgRhoNumerator_Pilot, avgCount, Averaging.AverageType.Scalar);
			// Rho is not averaged as a ratio. The numerator and denominator are each averaged in
			// their own fields, with the numerator just above, so the ratio below is built from
			// averaged components rather than being an average of per-cycle ratios.
			m_avgRhoDenominator_Pilot = Averaging.DoAverage(m_TmpAvgRhoDenominatorPilot, m_avgRhoDenominator_Pilot, avgCount, Averaging.AverageType.Scalar);
			// then calculate the averaged rho.
			if (m_avgRhoDenominator_Pilot == 0.0)
			{
				// A zero averaged denominator would divide by zero, so negative infinity is stored
				// instead; it is the invalid-result marker used throughout this method.
				m_sresAvgRho_pilot.Value = Single.NegativeInfinity;
			}
			else
			{
				// Example: an averaged numerator of 0.95 and an averaged denominator of 1.0 give a
				// pilot rho of 0.95.
				m_sresAvgRho_pilot.Value = m_avgRhoNumerator_Pilot/ m_avgRhoDenominator_Pilot;
			}

			// The averaged time offset is also kept in m_avgTimeOffset_pilot because the MAC,
			// data, preamble and overall groups copy it instead of averaging their own.
			m_avgTimeOffset_pilot = Averaging.DoAverage(m_TmpAvgTimeOffsetPilot, m_avgTimeOffset_pilot, avgCount, Averaging.AverageType.Scalar);
			m_sresAvgTimeOffset_pilot.Value = m_avgTimeOffset_pilot;
            //did we get valid timing result? if so average the result otherwise dont change.
            //the default value for the maxChanTimeOffset is NAN so this should always be filled with a value
            if (!double.IsNaN(m_TmpAvgMaxChTimingOffsetPilot))
            {
                // When this cycle's value is NaN, the stored average is left untouched, so a cycle
                // without a timing result neither resets nor disturbs the running value.
                m_sresAvgMaxChTimingOffset_pilot.Value = Averaging.DoAverage(m_TmpAvgMaxChTimingOffsetPilot, m_sresAvgMaxChTimingOffset_pilot.Value, avgCount, Averaging.AverageType.Scalar);
            }
            // Phase offset follows the same NaN rule. Unlike the MAC and data groups, the pilot
            // group sets no flag for these two results.
            if (!double.IsNaN(m_TmpAvgMaxChPhaseOffsetPilot))
            {
                m_sresAvgMaxChPhaseOffset_pilot.Value = Averaging.DoAverage(m_TmpAvgMaxChPhaseOffsetPilot, m_sresAvgMaxChPhaseOffset_pilot.Value, avgCount, Averaging.AverageType.Scalar);
            }


			// peak code power.
			double maxCdePower = 0;
			// maxCdePower and these three locals are reused via ref by every
			// GrabMaxInactivePowerFromCdpResultStats call below. Each group's results are
			// therefore copied into its m_sres fields right after its own call and before the next
			// call overwrites them.
			int maxCdePowerIndex = 0;
			int maxCdePowerLevel = 0;
			int maxCdePowerAxis = 0;
			bool useAbsoluteLevel = true;
			bool useRelativeLevel = true;
			// The measurement type picks the two flags passed to the Grab helpers. The helpers
			// take the relative flag before the absolute one, which is the reverse of the order
			// declared here.
			switch (m_MeasType.Value)
			{
				// Linear absolute: neither flag is set.
				case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLinear:
					useAbsoluteLevel = false;
					useRelativeLevel = false;
					break;
				// Log absolute: only the absolute flag is set.
				case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLog:
					useAbsoluteLevel = true;
					useRelativeLevel = false;
					break;
				// Linear relative: only the relative flag is set.
				case Enum_RhoCdma1xev_Meas_MeasType.RelativeLinear:
					useAbsoluteLevel = false;
					useRelativeLevel = true;
					break;
				case Enum_RhoCdma1xev_Meas_MeasType.RelativeLog:
				// RelativeLog and any unlisted value set both flags, which matches the initial
				// values above.
				default:
					useAbsoluteLevel = true;
					useRelativeLevel = true;
					break;
			}
			// before get peak CDE, need to process the peak CDE data to get the one with largest power.
			m_avgPeakCdePilot_I.SetNewResult( m_CdeITraceForAveragePilot, null, 1.0, m_TmpAvgPkCdeDenominatorPilot);
			m_avgPeakCdePilot_Q.SetNewResult( m_CdeQTraceForAveragePilot, null, 1.0, m_TmpAvgPkCdeDenominatorPilot);
			// The helper named for inactive power is reused here on CDE data. Its four ref outputs
			// describe the selected entry: power, code index, level and axis.
			GrabMaxInactivePowerFromCdpResultStats( m_avgPeakCdePilot_I, m_avgPeakCdePilot_Q,
				useRelativeLevel, useAbsoluteLevel,
				ref maxCdePower, ref maxCdePowerIndex, ref maxCdePowerLevel, ref maxCdePowerAxis);
			m_sresAvgPkCDE_pilot.Value = maxCdePower;
			// Level, index and axis are integers, so wherever this method invalidates them it uses
			// int.MinValue rather than negative infinity.
			m_sresAvgPkCDECodeLevel_pilot.Value = maxCdePowerLevel;
			m_sresAvgPkCDECodeIndex_pilot.Value = maxCdePowerIndex;
			m_sresAvgPkCDECodeAxis_pilot.Value = maxCdePowerAxis;

			// This flag is set on every call, regardless of the NaN checks on the max-channel
			// offsets above.
			m_PilotAveragedAtLeastOneTime = true;


			// MAC.
			m_sresAvgEvmRms_MAC.Value = Averaging.DoAverage(m_TmpAvgEvmRmsMac, m_sresAvgEvmRms_MAC.Value, avgCount, Averaging.AverageType.Scalar);
			// The MAC results repeat the pilot pattern, using the MAC temporaries and the same
			// avgCount.
			m_sresAvgEvmPeak_MAC.Value = Averaging.DoAverage(m_TmpAvgEvmPeakMac, m_sresAvgEvmPeak_MAC.Value, avgCount, Averaging.AverageType.Scalar);
			m_sresAvgMagError_MAC.Value = Averaging.DoAverage(m_TmpAvgMagErrorMac, m_sresAvgMagError_MAC.Value, avgCount, Averaging.AverageType.Scalar);
			m_sresAvgPhaseError_MAC.Value = Averaging.DoAverage(m_TmpAvgPhaseErrorMac, m_sresAvgPhaseError_MAC.Value, avgCount, Averaging.AverageType.Scalar);
			m_sresAvgIqOffset_MAC.Value = Averaging.DoAverage(m_TmpAvgIqOffsetMac, m_sresAvgIqOffset_MAC.Value, avgCount, Averaging.AverageType.Scalar);
			m_sresAvgFrequencyError_MAC.Value = Averaging.DoAverage(m_TmpAvgFrequencyErrorMac, m_sresAvgFrequencyError_MAC.Value, avgCount, Averaging.AverageType.Scalar);

			// do the component average first.
			m_avgRhoNumerator_MAC = Averaging.DoAverage(m_TmpAvgRhoNumeratorMac, m_avgRhoNumerator_MAC, avgCount, Averaging.AverageType.Scalar);
			// As for the pilot, the MAC rho numerator and denominator are averaged separately
			// before the division below.
			m_avgRhoDenominator_MAC = Averaging.DoAverage(m_TmpAvgRhoDenominatorMac, m_avgRhoDenominator_MAC, avgCount, Averaging.AverageType.Scalar);
			// then calculate the averaged rho.
			if (m_avgRhoDenominator_MAC == 0.0)
			{
				// A zero denominator yields the negative-infinity invalid marker, as for the
				// pilot.
				m_sresAvgRho_MAC.Value = Single.NegativeInfinity;
			}
			else
			{
				m_sresAvgRho_MAC.Value = m_avgRhoNumerator_MAC / m_avgRhoDenominator_MAC;
			}

			// averaged time offset and the pilot's time offset is the same (both has to be ran).
			m_sresAvgTimeOffset_MAC.Value = m_avgTimeOffset_pilot;
			//did we get valid timing result? if so average the result otherwise dont change.
			//the default value for the maxChanTimeOffset is NAN so this should always be filled with a value
			if (!double.IsNaN(m_TmpAvgMaxChTimingOffsetMac))
            {
                // The flag on the next line is set only inside this NaN check. If every cycle's
                // MAC timing value is NaN, this method never sets
                // m_TimingMacAveragedAtLeastOneTime.
                m_sresAvgMaxChTimingOffset_MAC.Value = Averaging.DoAverage(m_TmpAvgMaxChTimingOffsetMac, m_sresAvgMaxChTimingOffset_MAC.Value, avgCount, Averaging.AverageType.Scalar);
                m_TimingMacAveragedAtLeastOneTime = true; //only set this flag if a [valid] number gets put in here!
            }
			if (!double.IsNaN(m_TmpAvgMaxChPhaseOffsetMac))
			{
				// The phase flag is likewise set only when a non-NaN value was averaged,
				// independently of the timing flag.
				m_sresAvgMaxChPhaseOffset_MAC.Value = Averaging.DoAverage(m_TmpAvgMaxChPhaseOffsetMac, m_sresAvgMaxChPhaseOffset_MAC.Value, avgCount, Averaging.AverageType.Scalar);
				m_PhaseMacAveragedAtLeastOneTime = true; //only set this flag if a [valid] number gets put in here!
			}
			// peak CDE. before get the peak cde, need to process CDE data to get the one with largest power.
			m_avgPeakCdeMac_I.SetNewResult( m_CdeITraceForAverageMac, null, 1.0, m_TmpAvgPkCdeDenominatorMac);
			m_avgPeakCdeMac_Q.SetNewResult( m_CdeQTraceForAverageMac, null, 1.0, m_TmpAvgPkCdeDenominatorMac);
			// This call reuses the shared ref locals. The pilot values in them were already copied
			// out above, so no pilot result is lost.
			GrabMaxInactivePowerFromCdpResultStats( m_avgPeakCdeMac_I, m_avgPeakCdeMac_Q,
				useRelativeLevel, useAbsoluteLevel,
				ref maxCdePower, ref maxCdePowerIndex, ref maxCdePowerLevel, ref maxCdePowerAxis);
			m_sresAvgPkCDE_MAC.Value = maxCdePower;
			m_sresAvgPkCDECodeLevel_MAC.Value = maxCdePowerLevel;
			m_sresAvgPkCDECodeIndex_MAC.Value = maxCdePowerIndex;
			m_sresAvgPkCDECodeAxis_MAC.Value = maxCdePowerAxis;


			// max mac inactive power. before get the max inactive power, need to process CDP data to prepare the data first.
			m_avgPeakCdpMac_I.SetNewResult(m_CdpITraceForAverageMac, m_CdpIActiveTraceForAverageMac, 1.0, m_TmpAvgMaxMacCdPowerDenominator);
			m_avgPeakCdpMac_Q.SetNewResult(m_CdpQTraceForAverageMac, m_CdpQActiveTraceForAverageMac, 1.0, m_TmpAvgMaxMacCdPowerDenominator);

			GrabMaxInactivePowerFromCdpResultStats( m_avgPeakCdpMac_I, m_avgPeakCdpMac_Q,
				useRelativeLevel, useAbsoluteLevel,
				ref maxCdePower, ref maxCdePowerIndex, ref maxCdePowerLevel, ref maxCdePowerAxis);
			// the above values are the max inactive power, since we are calling the CDE function with the redirected result.
			m_sresAvgMaxMacInactivePower.Value = maxCdePower;
			m_sresAvgMaxMacInactiveLevel.Value = maxCdePowerLevel;
			m_sresAvgMaxMacInactiveIndex.Value = maxCdePowerIndex;
			m_sresAvgMaxMacInactiveAxis.Value = maxCdePowerAxis;

			// This flag is set on every call, so it only shows that MAC averaging has run. It does
			// not show that the timing or phase results are valid; those have their own flags set
			// above.
			m_MacAveragedAtLeastOneTime = true;



			// data part.
			// 1. active active only when the type is active.
			if (measSlotTypeIsActive)
			{
				// a co-efficient factor to mutilate the rho denominator and nominator.
				// what this is used for is the previous factor we calculated for time offset co-efficient.
				double dataSlotAveragingWeight = (double)(1600 - m_TmpLatestPreambleLen) / 1600.0;

				// Data results are averaged only for active slots. When the caller passes false,
				// the final else branch invalidates the data, preamble and overall results instead
				// and leaves their stored rho components untouched.
				m_sresAvgEvmRms_data.Value = Averaging.DoAverage(m_TmpAvgEvmRmsData, m_sresAvgEvmRms_data.Value, avgCount, Averaging.AverageType.Scalar);
				m_sresAvgEvmPeak_data.Value = Averaging.DoAverage(m_TmpAvgEvmPeakData, m_sresAvgEvmPeak_data.Value, avgCount, Averaging.AverageType.Scalar);
				m_sresAvgMagError_data.Value = Averaging.DoAverage(m_TmpAvgMagErrorData, m_sresAvgMagError_data.Value, avgCount, Averaging.AverageType.Scalar);
				m_sresAvgPhaseError_data.Value = Averaging.DoAverage(m_TmpAvgPhaseErrorData, m_sresAvgPhaseError_data.Value, avgCount, Averaging.AverageType.Scalar);
				m_sresAvgIqOffset_data.Value = Averaging.DoAverage(m_TmpAvgIqOffsetData, m_sresAvgIqOffset_data.Value, avgCount, Averaging.AverageType.Scalar);
				m_sresAvgFrequencyError_data.Value = Averaging.DoAverage(m_TmpAvgFrequencyErrorData, m_sresAvgFrequencyError_data.Value, avgCount, Averaging.AverageType.Scalar);

				// The data rho components are scaled by dataSlotAveragingWeight, which is (1600 -
				// latest preamble length) / 1600. For example, a preamble length of 64 gives 1536
				// / 1600 = 0.96, and a length of 0 gives 1.0. The numerator and denominator get
				// the same factor.
				m_avgRhoNumerator_Data = Averaging.DoAverage(m_TmpAvgRhoNumeratorData * dataSlotAveragingWeight, m_avgRhoNumerator_Data, avgCount, Averaging.AverageType.Scalar);
				m_avgRhoDenominator_Data = Averaging.DoAverage(m_TmpAvgRhoDenominatorData * dataSlotAveragingWeight, m_avgRhoDenominator_Data, avgCount, Averaging.AverageType.Scalar);
				// then calculate the averaged rho.
				if (m_avgRhoDenominator_Data == 0.0)
				{
					m_sresAvgRho_data.Value = Single.NegativeInfinity;
				}
				else
				{
					m_sresAvgRho_data.Value = m_avgRhoNumerator_Data / m_avgRhoDenominator_Data;
				}

				// Data has no time offset of its own and copies the pilot's averaged value, so the
				// pilot section above must run first.
				m_sresAvgTimeOffset_data.Value = m_avgTimeOffset_pilot;
				//did we get valid timing result? if so average the result otherwise dont change.
				//the default value for the maxChanTimeOffset is NAN so this should always be filled with a value
				if (!double.IsNaN(m_TmpAvgMaxChTimingOffsetData))
				{
					// As with MAC, the data timing flag is set only when this cycle had a non-NaN
					// value.
					m_sresAvgMaxChTimingOffset_data.Value = Averaging.DoAverage(m_TmpAvgMaxChTimingOffsetData, m_sresAvgMaxChTimingOffset_data.Value, avgCount, Averaging.AverageType.Scalar);
					m_TimingDataAveragedAtLeastOneTime = true; //only set this flag if a [valid] number gets put in here!
				}
				if (!double.IsNaN(m_TmpAvgMaxChPhaseOffsetData))
				{
					m_sresAvgMaxChPhaseOffset_data.Value = Averaging.DoAverage(m_TmpAvgMaxChPhaseOffsetData, m_sresAvgMaxChPhaseOffset_data.Value, avgCount, Averaging.AverageType.Scalar);
					m_PhaseDataAveragedAtLeastOneTime = true; //only set this flag if a [valid] number gets put in here!
				}

				// The data CDE objects take dataSlotAveragingWeight as the scale argument instead
				// of the 1.0 used for pilot and MAC.
				m_avgPeakCdeData_I.SetNewResult(m_CdeITraceForAverageData, null, dataSlotAveragingWeight, m_TmpAvgPkCdeDenominatorData);
				m_avgPeakCdeData_Q.SetNewResult(m_CdeQTraceForAverageData, null, dataSlotAveragingWeight, m_TmpAvgPkCdeDenominatorData);
				GrabMaxInactivePowerFromCdpResultStats( m_avgPeakCdeData_I, m_avgPeakCdeData_Q,
					useRelativeLevel, useAbsoluteLevel,
					ref maxCdePower, ref maxCdePowerIndex, ref maxCdePowerLevel, ref maxCdePowerAxis);
				m_sresAvgPkCDE_data.Value = maxCdePower;
				m_sresAvgPkCDECodeLevel_data.Value = maxCdePowerLevel;
				m_sresAvgPkCDECodeIndex_data.Value = maxCdePowerIndex;
				m_sresAvgPkCDECodeAxis_data.Value = maxCdePowerAxis;

				// data part active channels, max and min.
				double maxActive = 0;
				double minActive = 0;
				int maxChannelNumber = 0;
				int minChannelNumber = 0;
				int minLevel = 0, maxLevel = 0;
				int minAxis = 0, maxAxis = 0;
				// The active-channel CDP traces and the data denominator are loaded with the same
				// slot weight. GrabMaxMinActiveCdpFromCdpResultStats then returns both the highest
				// and the lowest entries through two sets of ref outputs, which are separate from
				// the shared CDE locals.
				m_avgPeakCdpData_I.SetNewResult(m_CdpITraceForAverageData, m_CdpIActiveTraceForAverageData, dataSlotAveragingWeight, m_TmpAvgMaxDataCdPowerDenominator);
				m_avgPeakCdpData_Q.SetNewResult(m_CdpQTraceForAverageData, m_CdpQActiveTraceForAverageData, dataSlotAveragingWeight, m_TmpAvgMaxDataCdPowerDenominator);
				GrabMaxMinActiveCdpFromCdpResultStats(
						m_avgPeakCdpData_I, m_avgPeakCdpData_Q,
						useRelativeLevel, useAbsoluteLevel,
						ref maxActive, ref maxChannelNumber, ref maxLevel, ref maxAxis,
						ref minActive, ref minChannelNumber, ref minLevel, ref minAxis);
				
				// Each extreme and its level, index and axis go into their own results. This
				// method overwrites them on every active call and does not pass them through
				// DoAverage.
				m_sresAvgMaxDataActivePower.Value = maxActive;
				m_sresAvgMaxDataActiveLevel.Value = maxLevel;
				m_sresAvgMaxDataActiveIndex.Value = maxChannelNumber;
				m_sresAvgMaxDataActiveAxis.Value = maxAxis;
				m_sresAvgMinDataActivePower.Value = minActive;
				m_sresAvgMinDataActiveLevel.Value = minLevel;
				m_sresAvgMinDataActiveIndex.Value = minChannelNumber;
				m_sresAvgMinDataActiveAxis.Value = minAxis;

				// These three latest values are read directly from m_MacMeas and replace the
				// previous ones; they are not averaged.
				m_sresLatestNumActiveCh_data.Value = m_MacMeas.DataNumActiveChSr;
				m_sresLatestPreambleLen.Value = m_MacMeas.PreambleLengthSr;
				m_sresLatestPreambleMacIndex.Value = m_MacMeas.PreambleIndexSr;

				// This flag is set for active slots only, so inactive-slot calls leave it as it
				// was.
				m_DataAveragedAtLeastOneTime = true;

				// preamble part.
				bool IsStillPreamble = (bool)(m_MacMeas.Variables["PreambleMeasured"].Value);
				// "PreambleMeasured", see main MacBytecode for its definition.

				if (IsStillPreamble)
				{
					// The preamble group keeps its own count, m_avgNumForPreamble, which rises
					// only on cycles whose PreambleMeasured variable is true and is capped at
					// m_averageNumber.Value. Example: with an average number of 10 and a preamble
					// seen on cycles 2 and 5, the count is 1 and then 2, so the preamble is
					// averaged over preamble cycles only, not over avgCount.
					if (m_avgNumForPreamble < m_averageNumber.Value)
					{
						m_avgNumForPreamble++;	// this number can be bigger than 0.
					}

					// On the first preamble cycle, the stored values are seeded directly from this
					// cycle's temporaries instead of being averaged with whatever the results held
					// before.
					if (m_avgNumForPreamble == 1)	// if it is the FIRST TIME (we have a valid preamble I can grab).
					{
						// resync the latest value.
						double preamblesize = m_TmpLatestPreambleLen / 1024.0;
						// preamblesize divides the latest preamble length by 1024, so a length of
						// 256 gives 0.25. It becomes the scale argument of the preamble CDE
						// SetNewResult calls.
						m_sresAvgEvmRms_preamble.Value = m_TmpAvgEvmRmsPreamble;
						m_sresAvgEvmPeak_preamble.Value = m_TmpAvgEvmPeakPreamble;
						m_sresAvgMagError_preamble.Value = m_TmpAvgMagErrorPreamble;
						m_sresAvgPhaseError_preamble.Value = m_TmpAvgPhaseErrorPreamble;
						m_sresAvgIqOffset_preamble.Value = m_TmpAvgIqOffsetPreamble;
						m_sresAvgFrequencyError_preamble.Value = m_TmpAvgFrequencyErrorPreamble;


						// The rho components are seeded rather than averaged, so the first
						// preamble rho is just this cycle's ratio.
						m_avgRhoNumerator_Preamble = (m_TmpAvgRhoNumeratorPreamble);
						m_avgRhoDenominator_Preamble = (m_TmpAvgRhoDenominatorPreamble);

						if (m_avgRhoDenominator_Preamble == 0.0)
						{
							m_sresAvgRho_preamble.Value = Single.NegativeInfinity;
						}
						else
						{
							m_sresAvgRho_preamble.Value = m_avgRhoNumerator_Preamble / m_avgRhoDenominator_Preamble;
						}
						m_sresAvgTimeOffset_preamble.Value = m_avgTimeOffset_pilot;
						// On the seed pass, a NaN max-channel value leaves the previously stored
						// result in place instead of seeding it.
						if (!double.IsNaN(m_TmpAvgMaxChTimingOffsetPreamble))
						{
							m_sresAvgMaxChTimingOffset_preamble.Value = m_TmpAvgMaxChTimingOffsetPreamble;
						}
						if (!double.IsNaN(m_TmpAvgMaxChPhaseOffsetPreamble))
						{
							m_sresAvgMaxChPhaseOffset_preamble.Value = m_TmpAvgMaxChPhaseOffsetPreamble;
						}

						// This follows the same CDE flow as the other groups, using the preamble
						// denominator and the preamblesize scale.
						m_avgPeakCdePreamble_I.SetNewResult(m_CdeITraceForAveragePreamble, null, preamblesize, m_tmpAvgPkCDEDenominator_preamble); 
						m_avgPeakCdePreamble_Q.SetNewResult(m_CdeQTraceForAveragePreamble, null, preamblesize, m_tmpAvgPkCDEDenominator_preamble);
						GrabMaxInactivePowerFromCdpResultStats(m_avgPeakCdePreamble_I, m_avgPeakCdePreamble_Q,
							useRelativeLevel, useAbsoluteLevel,
							ref maxCdePower, ref maxCdePowerIndex, ref maxCdePowerLevel, ref maxCdePowerAxis);
						m_sresAvgPkCDE_preamble.Value = maxCdePower;
						m_sresAvgPkCDECodeLevel_preamble.Value = maxCdePowerLevel;
						m_sresAvgPkCDECodeIndex_preamble.Value = maxCdePowerIndex;
						m_sresAvgPkCDECodeAxis_preamble.Value = maxCdePowerAxis;
					}
					else	// if it is NOT the first time, then
					{
						// Later preamble cycles are averaged with m_avgNumForPreamble as the
						// count. Once that count reaches m_averageNumber.Value it stops growing.
						m_sresAvgEvmRms_preamble.Value = Averaging.DoAverage(m_TmpAvgEvmRmsPreamble, m_sresAvgEvmRms_preamble.Value, m_avgNumForPreamble, Averaging.AverageType.Scalar);
						m_sresAvgEvmPeak_preamble.Value = Averaging.DoAverage(m_TmpAvgEvmPeakPreamble, m_sresAvgEvmPeak_preamble.Value, m_avgNumForPreamble, Averaging.AverageType.Scalar);
						m_sresAvgMagError_preamble.Value = Averaging.DoAverage(m_TmpAvgMagErrorPreamble, m_sresAvgMagError_preamble.Value, m_avgNumForPreamble, Averaging.AverageType.Scalar);
						m_sresAvgPhaseError_preamble.Value = Averaging.DoAverage(m_TmpAvgPhaseErrorPreamble, m_sresAvgPhaseError_preamble.Value, m_avgNumForPreamble, Averaging.AverageType.Scalar);
						m_sresAvgIqOffset_preamble.Value = Averaging.DoAverage(m_TmpAvgIqOffsetPreamble, m_sresAvgIqOffset_preamble.Value, m_avgNumForPreamble, Averaging.AverageType.Scalar);
						m_sresAvgFrequencyError_preamble.Value = Averaging.DoAverage(m_TmpAvgFrequencyErrorPreamble, m_sresAvgFrequencyError_preamble.Value, m_avgNumForPreamble, Averaging.AverageType.Scalar);

							m_avgRhoNumerator_Preamble = Averaging.DoAverage(m_TmpAvgRhoNumeratorPreamble, m_avgRhoNumerator_Preamble, m_avgNumForPreamble, Averaging.AverageType.Scalar);
			// The preamble rho numerator and denominator are averaged separately, like the other
			// groups, before the division below.
			m_avgRhoDenominator_Preamble = Averaging.DoAverage(m_TmpAvgRhoDenominatorPreamble, m_avgRhoDenominator_Preamble, m_avgNumForPreamble, Averaging.AverageType.Scalar);
						// then calculate the averaged rho.
						if (m_avgRhoDenominator_Preamble == 0.0)
						{
							m_sresAvgRho_preamble.Value = Single.NegativeInfinity;
						}
						else
						{
							m_sresAvgRho_preamble.Value = m_avgRhoNumerator_Preamble / m_avgRhoDenominator_Preamble;
						}

						// The preamble copies the pilot's averaged time offset, as the data and
						// overall groups do.
						m_sresAvgTimeOffset_preamble.Value = m_avgTimeOffset_pilot;

						if (!double.IsNaN(m_TmpAvgMaxChTimingOffsetPreamble))
						{
							m_sresAvgMaxChTimingOffset_preamble.Value = Averaging.DoAverage(m_TmpAvgMaxChTimingOffsetPreamble, m_sresAvgMaxChTimingOffset_preamble.Value, m_avgNumForPreamble, Averaging.AverageType.Scalar);
						}
						if (!double.IsNaN(m_TmpAvgMaxChPhaseOffsetPreamble))
						{
							m_sresAvgMaxChPhaseOffset_preamble.Value = Averaging.DoAverage(m_TmpAvgMaxChPhaseOffsetPreamble, m_sresAvgMaxChPhaseOffset_preamble.Value, m_avgNumForPreamble, Averaging.AverageType.Scalar);
						}

						// The scale is recomputed from this cycle's preamble length, so it can
						// differ from the value used on the seed pass.
						double preamblesize = m_TmpLatestPreambleLen / 1024.0;
						m_avgPeakCdePreamble_I.SetNewResult(m_CdeITraceForAveragePreamble, null, preamblesize, m_tmpAvgPkCDEDenominator_preamble);
						m_avgPeakCdePreamble_Q.SetNewResult(m_CdeQTraceForAveragePreamble, null, preamblesize, m_tmpAvgPkCDEDenominator_preamble);
						GrabMaxInactivePowerFromCdpResultStats(m_avgPeakCdePreamble_I, m_avgPeakCdePreamble_Q,
							useRelativeLevel, useAbsoluteLevel,
							ref maxCdePower, ref maxCdePowerIndex, ref maxCdePowerLevel, ref maxCdePowerAxis);
						m_sresAvgPkCDE_preamble.Value = maxCdePower;
						m_sresAvgPkCDECodeLevel_preamble.Value = maxCdePowerLevel;
						m_sresAvgPkCDECodeIndex_preamble.Value = maxCdePowerIndex;
						m_sresAvgPkCDECodeAxis_preamble.Value = maxCdePowerAxis;
					}

					// This flag is set whenever a preamble was measured in an active cycle, on
					// both the seed and the averaging paths.
					m_PreambleAveragedAtLeastOneTime = true;
				}
				else if (m_avgNumForPreamble == 0) // we did not get a preamble on this loop, but no preamble was present when we have
												   // at least one average before. a restart will produce the m_avgNumForPreamble == 0
												   // then it will simply not get into any "preamble average" calculations.
				{
					// take care of sres, mark them invalid.
					m_sresAvgEvmRms_preamble.Value = Single.NegativeInfinity;
					// This branch is reached only while the preamble count is zero. If the count
					// is above zero and this cycle has no preamble, neither branch runs and the
					// previous preamble results are kept unchanged.
					m_sresAvgEvmPeak_preamble.Value = Single.NegativeInfinity;
					m_sresAvgMagError_preamble.Value = Single.NegativeInfinity;
					m_sresAvgPhaseError_preamble.Value = Single.NegativeInfinity;
					m_sresAvgIqOffset_preamble.Value = Single.NegativeInfinity;
					m_sresAvgFrequencyError_preamble.Value = Single.NegativeInfinity;
					m_sresAvgRho_preamble.Value = Single.NegativeInfinity;
					m_sresAvgTimeOffset_preamble.Value = Single.NegativeInfinity;
					m_sresAvgMaxChTimingOffset_preamble.Value = Single.NegativeInfinity;
					m_sresAvgMaxChPhaseOffset_preamble.Value = Single.NegativeInfinity;
					m_sresAvgPkCDE_preamble.Value = Single.NegativeInfinity;
					// Integer code results use int.MinValue as their invalid marker, matching
					// negative infinity for the double results.
					m_sresAvgPkCDECodeIndex_preamble.Value = int.MinValue;
					m_sresAvgPkCDECodeLevel_preamble.Value = int.MinValue;
					m_sresAvgPkCDECodeAxis_preamble.Value = int.MinValue;
				}

				// overall part.
				if (m_RhoOverallState.Value == OnOffValue.On)
				{
					// The two overall groups are averaged only when the rho overall state is On
					// and the slot is active. They use avgCount like pilot, MAC and data, and no
					// slot weight is applied to their rho components.
					m_sresAvgEvmRms_all1.Value = Averaging.DoAverage(m_TmpAvgEvmRmsAll1, m_sresAvgEvmRms_all1.Value, avgCount, Averaging.AverageType.Scalar);
					m_sresAvgEvmPeak_all1.Value = Averaging.DoAverage(m_TmpAvgEvmPeakAll1, m_sresAvgEvmPeak_all1.Value, avgCount, Averaging.AverageType.Scalar);
					m_sresAvgMagError_all1.Value = Averaging.DoAverage(m_TmpAvgMagErrorAll1, m_sresAvgMagError_all1.Value, avgCount, Averaging.AverageType.Scalar);
					m_sresAvgPhaseError_all1.Value = Averaging.DoAverage(m_TmpAvgPhaseErrorAll1, m_sresAvgPhaseError_all1.Value, avgCount, Averaging.AverageType.Scalar);
					m_sresAvgIqOffset_all1.Value = Averaging.DoAverage(m_TmpAvgIqOffsetAll1, m_sresAvgIqOffset_all1.Value, avgCount, Averaging.AverageType.Scalar);
					m_sresAvgFrequencyError_all1.Value = Averaging.DoAverage(m_TmpAvgFrequencyErrorAll1, m_sresAvgFrequencyError_all1.Value, avgCount, Averaging.AverageType.Scalar);

					m_avgRhoNumerator_Overall1 = Averaging.DoAverage(m_TmpAvgRhoNumeratorAll1, m_avgRhoNumerator_Overall1, avgCount, Averaging.AverageType.Scalar);
					// Overall rho is again formed from a separately averaged numerator and
					// denominator.
					m_avgRhoDenominator_Overall1 = Averaging.DoAverage(m_TmpAvgRhoDenominatorAll1, m_avgRhoDenominator_Overall1, avgCount, Averaging.AverageType.Scalar);
					// then calculate the averaged rho.
					if (m_avgRhoDenominator_Overall1 == 0.0)
					{
						m_sresAvgRho_all1.Value = Single.NegativeInfinity;
					}
					else
					{
						m_sresAvgRho_all1.Value = (m_avgRhoNumerator_Overall1 / m_avgRhoDenominator_Overall1);
					}

					// The overall groups copy the pilot's averaged time offset. This method gives
					// them no max-channel offset or peak CDE results.
					m_sresAvgTimeOffset_all1.Value = m_avgTimeOffset_pilot;

					m_sresAvgEvmRms_all2.Value = Averaging.DoAverage(m_TmpAvgEvmRmsAll2, m_sresAvgEvmRms_all2.Value, avgCount, Averaging.AverageType.Scalar);
					m_sresAvgEvmPeak_all2.Value = Averaging.DoAverage(m_TmpAvgEvmPeakAll2, m_sresAvgEvmPeak_all2.Value, avgCount, Averaging.AverageType.Scalar);
					m_sresAvgMagError_all2.Value = Averaging.DoAverage(m_TmpAvgMagErrorAll2, m_sresAvgMagError_all2.Value, avgCount, Averaging.AverageType.Scalar);
					m_sresAvgPhaseError_all2.Value = Averaging.DoAverage(m_TmpAvgPhaseErrorAll2, m_sresAvgPhaseError_all2.Value, avgCount, Averaging.AverageType.Scalar);
					m_sresAvgIqOffset_all2.Value = Averaging.DoAverage(m_TmpAvgIqOffsetAll2, m_sresAvgIqOffset_all2.Value, avgCount, Averaging.AverageType.Scalar);
					m_sresAvgFrequencyError_all2.Value = Averaging.DoAverage(m_TmpAvgFrequencyErrorAll2, m_sresAvgFrequencyError_all2.Value, avgCount, Averaging.AverageType.Scalar);

					m_avgRhoNumerator_Overall2 = Averaging.DoAverage(m_TmpAvgRhoNumeratorAll2, m_avgRhoNumerator_Overall2, avgCount, Averaging.AverageType.Scalar);
					m_avgRhoDenominator_Overall2 = Averaging.DoAverage(m_TmpAvgRhoDenominatorAll2, m_avgRhoDenominator_Overall2, avgCount, Averaging.AverageType.Scalar);
					// then calculate the averaged rho.
					if (m_avgRhoDenominator_Overall2 == 0.0)
					{
						m_sresAvgRho_all2.Value = Single.NegativeInfinity;
					}
					else
					{
						m_sresAvgRho_all2.Value = (m_avgRhoNumerator_Overall2 / m_avgRhoDenominator_Overall2);
					}

					m_sresAvgTimeOffset_all2.Value = m_avgTimeOffset_pilot;

					// This flag is set only when overall averaging ran; the Off branch leaves it
					// as it was.
					m_OverallAveragedAtLeastOneTime = true;
				}
				else
				{
					// With overall off, the all1 and all2 results are marked invalid, but the
					// stored overall rho components are left as they are.
					m_sresAvgEvmRms_all1.Value = Single.NegativeInfinity;
					m_sresAvgEvmPeak_all1.Value = Single.NegativeInfinity;
					m_sresAvgMagError_all1.Value = Single.NegativeInfinity;
					m_sresAvgPhaseError_all1.Value = Single.NegativeInfinity;
					m_sresAvgIqOffset_all1.Value = Single.NegativeInfinity;
					m_sresAvgFrequencyError_all1.Value = Single.NegativeInfinity;
					m_sresAvgRho_all1.Value = Single.NegativeInfinity;
					m_sresAvgTimeOffset_all1.Value = Single.NegativeInfinity;

					m_sresAvgEvmRms_all2.Value = Single.NegativeInfinity;
					m_sresAvgEvmPeak_all2.Value = Single.NegativeInfinity;
					m_sresAvgMagError_all2.Value = Single.NegativeInfinity;
					m_sresAvgPhaseError_all2.Value = Single.NegativeInfinity;
					m_sresAvgIqOffset_all2.Value = Single.NegativeInfinity;
					m_sresAvgFrequencyError_all2.Value = Single.NegativeInfinity;
					m_sresAvgRho_all2.Value = Single.NegativeInfinity;
					m_sresAvgTimeOffset_all2.Value = Single.NegativeInfinity;
				}

			}
			else
			{
				// For inactive slots, every data, preamble and overall result is set to an invalid
				// marker. The stored rho components, the preamble count and the
				// AveragedAtLeastOneTime flags for these groups are not changed here.
				m_sresAvgEvmRms_data.Value = Single.NegativeInfinity;
				m_sresAvgEvmPeak_data.Value = Single.NegativeInfinity;
				m_sresAvgMagError_data.Value = Single.NegativeInfinity;
				m_sresAvgPhaseError_data.Value = Single.NegativeInfinity;
				m_sresAvgIqOffset_data.Value = Single.NegativeInfinity;
				m_sresAvgFrequencyError_data.Value = Single.NegativeInfinity;
				m_sresAvgRho_data.Value = Single.NegativeInfinity;
				m_sresAvgTimeOffset_data.Value = Single.NegativeInfinity;
				m_sresAvgMaxChTimingOffset_data.Value = Single.NegativeInfinity;
				m_sresAvgMaxChPhaseOffset_data.Value = Single.NegativeInfinity;
				m_sresAvgPkCDE_data.Value = Single.NegativeInfinity;
				m_sresAvgPkCDECodeIndex_data.Value = int.MinValue;
				m_sresAvgPkCDECodeLevel_data.Value = int.MinValue;
				m_sresAvgPkCDECodeAxis_data.Value = int.MinValue;
				// Max and min active data power use the same markers as the CDE results: negative
				// infinity for power and int.MinValue for level, index and axis.
				m_sresAvgMaxDataActivePower.Value = Single.NegativeInfinity;
				m_sresAvgMaxDataActiveLevel.Value = int.MinValue;
				m_sresAvgMaxDataActiveIndex.Value = int.MinValue;
				m_sresAvgMaxDataActiveAxis.Value = int.MinValue;
				m_sresAvgMinDataActivePower.Value = Single.NegativeInfinity;
				m_sresAvgMinDataActiveLevel.Value = int.MinValue;
				m_sresAvgMinDataActiveIndex.Value = int.MinValue;
				m_sresAvgMinDataActiveAxis.Value = int.MinValue;
				// max min active set to negative infinity.
				m_sresAvgMaxDataActivePower.Value = Single.NegativeInfinity;
				m_sresAvgMinDataActivePower.Value = Single.NegativeInfinity;

				// Preamble results are invalidated here even when m_avgNumForPreamble is above
				// zero, and the count itself is not reset.
				m_sresAvgEvmRms_preamble.Value = Single.NegativeInfinity;
				m_sresAvgEvmPeak_preamble.Value = Single.NegativeInfinity;
				m_sresAvgMagError_preamble.Value = Single.NegativeInfinity;
				m_sresAvgPhaseError_preamble.Value = Single.NegativeInfinity;
				m_sresAvgIqOffset_preamble.Value = Single.NegativeInfinity;
				m_sresAvgFrequencyError_preamble.Value = Single.NegativeInfinity;
				m_sresAvgRho_preamble.Value = Single.NegativeInfinity;
				m_sresAvgTimeOffset_preamble.Value = Single.NegativeInfinity;
				m_sresAvgMaxChTimingOffset_preamble.Value = Single.NegativeInfinity;
				m_sresAvgMaxChPhaseOffset_preamble.Value = Single.NegativeInfinity;
				m_sresAvgPkCDE_preamble.Value = Single.NegativeInfinity;
				m_sresAvgPkCDECodeIndex_preamble.Value = int.MinValue;
				m_sresAvgPkCDECodeLevel_preamble.Value = int.MinValue;
				m_sresAvgPkCDECodeAxis_preamble.Value = int.MinValue;

				// Overall results are invalidated for inactive slots regardless of the rho overall
				// state.
				m_sresAvgEvmRms_all1.Value = Single.NegativeInfinity;
				m_sresAvgEvmPeak_all1.Value = Single.NegativeInfinity;
				m_sresAvgMagError_all1.Value = Single.NegativeInfinity;
				m_sresAvgPhaseError_all1.Value = Single.NegativeInfinity;
				m_sresAvgIqOffset_all1.Value = Single.NegativeInfinity;
				m_sresAvgFrequencyError_all1.Value = Single.NegativeInfinity;
				m_sresAvgRho_all1.Value = Single.NegativeInfinity;
				m_sresAvgTimeOffset_all1.Value = Single.NegativeInfinity;

				m_sresAvgEvmRms_all2.Value = Single.NegativeInfinity;
				m_sresAvgEvmPeak_all2.Value = Single.NegativeInfinity;
				m_sresAvgMagError_all2.Value = Single.NegativeInfinity;
				m_sresAvgPhaseError_all2.Value = Single.NegativeInfinity;
				m_sresAvgIqOffset_all2.Value = Single.NegativeInfinity;
				m_sresAvgFrequencyError_all2.Value = Single.NegativeInfinity;
				m_sresAvgRho_all2.Value = Single.NegativeInfinity;
				m_sresAvgTimeOffset_all2.Value = Single.NegativeInfinity;
			}

		}
				
		#endregion
	}
}
