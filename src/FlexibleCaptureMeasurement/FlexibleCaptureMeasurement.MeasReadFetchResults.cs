/*
 * Builds the result lists returned for measurement read and fetch queries, one list per kind of
 * result, from the analysis steps of a captured sequence. Nearly every fetch method resets the
 * shared buffer m_MeasReadFetchAllResults, checks that the requested acquisition and step exist
 * with the right measurement and radio standard, and returns an empty list when they do not. It
 * then casts the step's measurement descriptor to its concrete type, copies scalars and arrays
 * into the buffer, and wraps the buffer with ListValueUtil.GetSAListValue<float>. Several layouts
 * start with a -1 placeholder that is overwritten at the end with the final element count. The
 * buffer's segment is sized in OnAllocateArraySegments, and a diagnostic acquisition event copies
 * new data-source settings before aborting and restarting.
 */
using System;
using System.Diagnostics;
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Instrument;
using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.InternalSource;
using BriroDor.Licensing;
using BriroDor.MAC.Sequencer;
using BriroDor.Measurements.ChannelPower;
using BriroDor.Physics;
using BriroDor.Types;
using BriroDor.Utils;

using Keysight.SA.Data;
using Keysight.SA.Hooks;
using Keysight.SA.InstConfInterfaces;
using Agilent.Common;

using Keysight.Ccl.Api;
using BriroDor.MAC;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    public partial class FlexibleCaptureMeasurement : MeasurementBase, ISAMMeasurement, IFlexCaptureMeasurement, IDataContainer
    {
        // ## For EVM trace results
        private SAListValue MeasReadFetchLteInbandEmissionMargin(int acqNumber, int stepNumber)
        {
            // The buffer is shared by every fetch method in this class, so it is reset first and
            // no values from an earlier query remain in this result.
            m_MeasReadFetchAllResults.ResetArray();

            // The existence check is given the EVM summary bit and both LTE duplex standards, so
            // the cast to LteEvmMeasDescriptorBase below is reached only when that measurement was
            // configured for this acquisition and step.
            if (FlexCapCommonFunctions.CheckMeasurementExist(acqNumber, stepNumber, ListSequencerMeasBitMap.Evmsummary,
                ListSequencerRadioStandard.FddLte, ListSequencerRadioStandard.TddLte) == false)
            {
                // A missing measurement produces an empty list rather than an error, so the caller
                // sees zero values.
                return ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);
            }
            LteEvmMeasDescriptorBase acqStepMeas =
                (LteEvmMeasDescriptorBase)this.m_Sequence.GetMeasurement(acqNumber, stepNumber, ListSequencerMeasBitMap.Evmsummary);

            // The per-resource-block margin array; its entries are indexed by resource block
            // number in the selection below.
            float[] unmappedArray =
                acqStepMeas.GetMeasurementResultArray((int)LteEvmMeasurementResult.InbandEmissionMarginArray);

            // Both counts come back as doubles and are used as an index bound and as output values
            // further down.
            double numberofRBs =
                acqStepMeas.GetMeasurementResult((int)LteEvmMeasurementResult.InbandEmissionNumberOfRb, null);

            double maxNumofRBs =
                acqStepMeas.GetMeasurementResult((int)LteEvmMeasurementResult.InbandEmissionMaxNumberOfRb, null);

            float rippleval = float.NaN;
            // The ripple value is taken from the margin array only when the block count is a valid
            // index: for example, 6 blocks with a maximum of 100 selects element 6, while a
            // negative count or a count of 100 or more leaves NaN.
            if ((numberofRBs >= 0) && (numberofRBs < maxNumofRBs))
            {
                // The cast to int truncates, so a count such as 6.0 indexes element 6.
                rippleval = unmappedArray[(int)numberofRBs];
            }
            // Placeholder in element 0, replaced with the list length once all values are in
            // place.
            m_MeasReadFetchAllResults.Add(-1); // subch
            m_MeasReadFetchAllResults.Add(rippleval);
            // Layout so far is count, ripple value, number of blocks, maximum number of blocks, so
            // the array copy starts at offset 4.
            m_MeasReadFetchAllResults.Add((float)numberofRBs);
            m_MeasReadFetchAllResults.Add((float)maxNumofRBs);
            // The destination offset passed is the current Length, which puts the margin array
            // directly after the four header values, and the copy length is the descriptor's
            // maximum supported block count rather than the measured count.
            m_MeasReadFetchAllResults.CopyFrom(
                unmappedArray, 0, m_MeasReadFetchAllResults.Length, acqStepMeas.MaxSupportedNumberofRB, true);
            
            // Element 0 now holds the total number of values including itself; if the copy
            // appended 100 values after the four header values, it would read 104.
            m_MeasReadFetchAllResults[0] = m_MeasReadFetchAllResults.Length;
            return ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);
        }
        /// <summary>
        /// Returns the LTE spectrum flatness ripples and positions for four frequency ranges, the
        /// in-band portion, and then the flatness trace, after the same count placeholder used for
        /// in-band emission.
        /// </summary>
        private SAListValue MeasReadFetchLteSpectrumFlatnessTrace(int acqNumber, int stepNumber)
        {
            m_MeasReadFetchAllResults.ResetArray();

            if (FlexCapCommonFunctions.CheckMeasurementExist(acqNumber, stepNumber, ListSequencerMeasBitMap.Evmsummary,
                ListSequencerRadioStandard.FddLte, ListSequencerRadioStandard.TddLte) == false)
            {
                return ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);
            }

            LteEvmMeasDescriptorBase acqStepMeas =
                (LteEvmMeasDescriptorBase)this.m_Sequence.GetMeasurement(acqNumber, stepNumber, ListSequencerMeasBitMap.Evmsummary);

            // Every scalar is read as a double and narrowed to float when added, because the
            // shared buffer holds floats.
            double inbandPortion =
                acqStepMeas.GetMeasurementResult((int)LteEvmMeasurementResult.SpectrumFlatnessInbandPortion, null);

            double range1Position =
                acqStepMeas.GetMeasurementResult((int)LteEvmMeasurementResult.SpectrumFlatnessRange1Position, null);

            double range2Position = acqStepMeas.GetMeasurementResult((int)LteEvmMeasurementResult.SpectrumFlatnessRange2Position, null);

            double range12Position = acqStepMeas.GetMeasurementResult((int)LteEvmMeasurementResult.SpectrumFlatnessRange12Position, null);

            double range21Position = acqStepMeas.GetMeasurementResult((int)LteEvmMeasurementResult.SpectrumFlatnessRange21Position, null);

            double range1Ripple = acqStepMeas.GetMeasurementResult((int)LteEvmMeasurementResult.SpectrumFlatnessRange1Ripple, null);

            double range2Ripple = acqStepMeas.GetMeasurementResult((int)LteEvmMeasurementResult.SpectrumFlatnessRange2Ripple, null);

            double range12Ripple = acqStepMeas.GetMeasurementResult((int)LteEvmMeasurementResult.SpectrumFlatnessRange12Ripple, null);

            double range21Ripple = acqStepMeas.GetMeasurementResult((int)LteEvmMeasurementResult.SpectrumFlatnessRange21Ripple, null);

            float[] flatnessTrace = acqStepMeas.GetMeasurementResultArray((int)LteEvmMeasurementResult.SpectrumFlatnessTrace);//trace

            // Resulting header: count, then position and ripple pairs for range 1, range 2, range
            // 12 and range 21, then the in-band portion, which is ten values, so the trace begins
            // at index 10.
            m_MeasReadFetchAllResults.Add(-1); // subch
            m_MeasReadFetchAllResults.Add((float)range1Position);
            m_MeasReadFetchAllResults.Add((float)range1Ripple);
            m_MeasReadFetchAllResults.Add((float)range2Position);
            m_MeasReadFetchAllResults.Add((float)range2Ripple);
            m_MeasReadFetchAllResults.Add((float)range12Position);
            m_MeasReadFetchAllResults.Add((float)range12Ripple);
            m_MeasReadFetchAllResults.Add((float)range21Position);
            m_MeasReadFetchAllResults.Add((float)range21Ripple);
            m_MeasReadFetchAllResults.Add((float)inbandPortion);//inband
            // The trace is copied at offset Length (10), using the descriptor's maximum supported
            // subcarrier count as the length.
            m_MeasReadFetchAllResults.CopyFrom(
                flatnessTrace, 0, m_MeasReadFetchAllResults.Length, acqStepMeas.MaxSupportedNumberofSubCarriers, true);
            // Count written last, after the header and the trace are both in place.
            m_MeasReadFetchAllResults[0] = m_MeasReadFetchAllResults.Length;
            return ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);
        }
        /// <summary>
        /// Returns only scalars: the four range ripples followed by their four limits, in the same
        /// range order, after the count placeholder.
        /// </summary>
        private SAListValue MeasReadFetchLteSpectrumFlatnessRipple(int acqNumber, int stepNumber)
        {
            m_MeasReadFetchAllResults.ResetArray();
            if (FlexCapCommonFunctions.CheckMeasurementExist(acqNumber, stepNumber, ListSequencerMeasBitMap.Evmsummary,
                ListSequencerRadioStandard.FddLte, ListSequencerRadioStandard.TddLte) == false)
            {
                return ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);
            }

            LteEvmMeasDescriptorBase acqStepMeas =
                (LteEvmMeasDescriptorBase)this.m_Sequence.GetMeasurement(acqNumber, stepNumber, ListSequencerMeasBitMap.Evmsummary);

            double range1Ripple =
                acqStepMeas.GetMeasurementResult((int)LteEvmMeasurementResult.SpectrumFlatnessRange1Ripple, null);
            double range2Ripple =
                acqStepMeas.GetMeasurementResult((int)LteEvmMeasurementResult.SpectrumFlatnessRange2Ripple, null);

            double range12Ripple =
                acqStepMeas.GetMeasurementResult((int)LteEvmMeasurementResult.SpectrumFlatnessRange12Ripple, null);
            double range21Ripple =
                acqStepMeas.GetMeasurementResult((int)LteEvmMeasurementResult.SpectrumFlatnessRange21Ripple, null);

            double range1RippleLimit =
                acqStepMeas.GetMeasurementResult((int)LteEvmMeasurementResult.SpectrumFlatnessRange1RippleLimit, null);
            double range2RippleLimit =
                acqStepMeas.GetMeasurementResult((int)LteEvmMeasurementResult.SpectrumFlatnessRange2RippleLimit, null);

            double range12RippleLimit =
                acqStepMeas.GetMeasurementResult((int)LteEvmMeasurementResult.SpectrumFlatnessRange12RippleLimit, null);
            double range21RippleLimit =
                acqStepMeas.GetMeasurementResult((int)LteEvmMeasurementResult.SpectrumFlatnessRange21RippleLimit, null);

            // Ripples come first and limits second, so a ripple and its limit are always four
            // positions apart (range 1 ripple at index 1, range 1 limit at index 5).
            m_MeasReadFetchAllResults.Add(-1); // subch
            m_MeasReadFetchAllResults.Add((float)range1Ripple);
            m_MeasReadFetchAllResults.Add((float)range2Ripple);
            m_MeasReadFetchAllResults.Add((float)range12Ripple);
            m_MeasReadFetchAllResults.Add((float)range21Ripple);
            m_MeasReadFetchAllResults.Add((float)range1RippleLimit);
            m_MeasReadFetchAllResults.Add((float)range2RippleLimit);
            m_MeasReadFetchAllResults.Add((float)range12RippleLimit);
            m_MeasReadFetchAllResults.Add((float)range21RippleLimit);
            // After nine Adds the count written here is 9.
            m_MeasReadFetchAllResults[0] = m_MeasReadFetchAllResults.Length;
            return ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);
        }
        /// <summary>
        /// Unlike the other LTE layouts, this result has no count placeholder; the list holds only
        /// the timing offset values.
        /// </summary>
        private SAListValue MeasReadFetchLteTimingOffsetPerAntennaTrace(int acqNumber, int stepNumber)
        {
            m_MeasReadFetchAllResults.ResetArray();
            if (FlexCapCommonFunctions.CheckMeasurementExist(acqNumber, stepNumber, ListSequencerMeasBitMap.Evmsummary,
                ListSequencerRadioStandard.FddLte, ListSequencerRadioStandard.TddLte) == false)
            {
                return ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);
            }

            LteEvmMeasDescriptorBase acqStepMeas =
                (LteEvmMeasDescriptorBase)this.m_Sequence.GetMeasurement(acqNumber, stepNumber, ListSequencerMeasBitMap.Evmsummary);

            float[] timingOffsetPerAntenna =
                acqStepMeas.GetMeasurementResultArray((int)LteEvmMeasurementResult.LteTimingOffsetPerAntennaV);

            // Copy length comes from the descriptor's SizeOflteTimingOffsetPerAntennaV, and the
            // offset is the current Length, which is the start of the freshly reset buffer.
            m_MeasReadFetchAllResults.CopyFrom(
               timingOffsetPerAntenna, 0, m_MeasReadFetchAllResults.Length, acqStepMeas.SizeOflteTimingOffsetPerAntennaV, true);

            return ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);
        }
        /// <summary>
        /// The eight GSM/EGPRS power-versus-time methods below share one shape: check for a PVT
        /// measurement, read a single double result, narrow it to float, and return a one-element
        /// list, or an empty list when the check fails.
        /// </summary>
        private SAListValue MeasReadFetchEPvtUpperMargin(int acqNumber, int stepNumber)
        {
            m_MeasReadFetchAllResults.ResetArray();
            // The check accepts either GSM or EGPRS, so the cast to PVTMeasurementDescriptor only
            // runs for a PVT measurement under one of those two standards.
            if (FlexCapCommonFunctions.CheckMeasurementExist(acqNumber, stepNumber, ListSequencerMeasBitMap.Pvt,
                ListSequencerRadioStandard.Gsm, ListSequencerRadioStandard.Egprs) == false)
            {
                return ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);
            }
            PVTMeasurementDescriptor acqStepMeas =
                (PVTMeasurementDescriptor)this.m_Sequence.GetMeasurement(acqNumber, stepNumber, ListSequencerMeasBitMap.Pvt);
            // The result is narrowed from double to float to fit the float buffer.
            float Upper_Margin =
                       (float)acqStepMeas.GetMeasurementResult((int)PvtMeasurementResult.UpperMargin, null);
            // A single value with no header or count.
            m_MeasReadFetchAllResults.Add(Upper_Margin);
            return ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);
        }
        /// <summary>
        /// Same shape as the upper margin fetch, reading the UpperMarginTime result instead.
        /// </summary>
        private SAListValue MeasReadFetchEPvtUpperMarginTime(int acqNumber, int stepNumber)
        {
            m_MeasReadFetchAllResults.ResetArray();
            if (FlexCapCommonFunctions.CheckMeasurementExist(acqNumber, stepNumber, ListSequencerMeasBitMap.Pvt,
                ListSequencerRadioStandard.Gsm, ListSequencerRadioStandard.Egprs) == false)
            {
                return ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);
            }
            PVTMeasurementDescriptor acqStepMeas =
                (PVTMeasurementDescriptor)this.m_Sequence.GetMeasurement(acqNumber, stepNumber, ListSequencerMeasBitMap.Pvt);
            float Upper_MarginTime =
                       (float)acqStepMeas.GetMeasurementResult((int)PvtMeasurementResult.UpperMarginTime, null);
            m_MeasReadFetchAllResults.Add(Upper_MarginTime);
            return ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);
        }
        /// <summary>
        /// Same shape, reading the LowerMargin result.
        /// </summary>
        private SAListValue MeasReadFetchEPvtLowerMargin(int acqNumber, int stepNumber)
        {
            m_MeasReadFetchAllResults.ResetArray();
            if (FlexCapCommonFunctions.CheckMeasurementExist(acqNumber, stepNumber, ListSequencerMeasBitMap.Pvt,
                ListSequencerRadioStandard.Gsm, ListSequencerRadioStandard.Egprs) == false)
            {
                return ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);
            }
            PVTMeasurementDescriptor acqStepMeas =
                (PVTMeasurementDescriptor)this.m_Sequence.GetMeasurement(acqNumber, stepNumber, ListSequencerMeasBitMap.Pvt);
            float Lower_Margin =
                       (float)acqStepMeas.GetMeasurementResult((int)PvtMeasurementResult.LowerMargin, null);
            m_MeasReadFetchAllResults.Add(Lower_Margin);
            return ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);
        }
        /// <summary>
        /// Same shape, reading the LowerMarginTime result.
        /// </summary>
        private SAListValue MeasReadFetchEPvtLowerMarginTime(int acqNumber, int stepNumber)
        {
            m_MeasReadFetchAllResults.ResetArray();
            if (FlexCapCommonFunctions.CheckMeasurementExist(acqNumber, stepNumber, ListSequencerMeasBitMap.Pvt,
                ListSequencerRadioStandard.Gsm, ListSequencerRadioStandard.Egprs) == false)
            {
                return ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);
            }
            PVTMeasurementDescriptor acqStepMeas =
                (PVTMeasurementDescriptor)this.m_Sequence.GetMeasurement(acqNumber, stepNumber, ListSequencerMeasBitMap.Pvt);
            float Lower_MarginTime =
                       (float)acqStepMeas.GetMeasurementResult((int)PvtMeasurementResult.LowerMarginTime, null);
            m_MeasReadFetchAllResults.Add(Lower_MarginTime);
            return ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);
        }
        /// <summary>
        /// Same shape, reading the UsefulUpperMargin result.
        /// </summary>
        private SAListValue MeasReadFetchEPvtUsefulUpperMargin(int acqNumber, int stepNumber)
        {
            m_MeasReadFetchAllResults.ResetArray();
            if (FlexCapCommonFunctions.CheckMeasurementExist(acqNumber, stepNumber, ListSequencerMeasBitMap.Pvt,
                ListSequencerRadioStandard.Gsm, ListSequencerRadioStandard.Egprs) == false)
            {
                return ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);
            }
            PVTMeasurementDescriptor acqStepMeas =
                (PVTMeasurementDescriptor)this.m_Sequence.GetMeasurement(acqNumber, stepNumber, ListSequencerMeasBitMap.Pvt);
            float useful_Upper_Margin =
                       (float)acqStepMeas.GetMeasurementResult((int)PvtMeasurementResult.UsefulUpperMargin, null);
            m_MeasReadFetchAllResults.Add(useful_Upper_Margin);
            return ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);
        }
        /// <summary>
        /// Same shape, reading the UsefulUpperMarginTime result.
        /// </summary>
        private SAListValue MeasReadFetchEPvtUsefulUpperMarginTime(int acqNumber, int stepNumber)
        {
            m_MeasReadFetchAllResults.ResetArray();
            if (FlexCapCommonFunctions.CheckMeasurementExist(acqNumber, stepNumber, ListSequencerMeasBitMap.Pvt,
                ListSequencerRadioStandard.Gsm, ListSequencerRadioStandard.Egprs) == false)
            {
                return ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);
            }
            PVTMeasurementDescriptor acqStepMeas =
                (PVTMeasurementDescriptor)this.m_Sequence.GetMeasurement(acqNumber, stepNumber, ListSequencerMeasBitMap.Pvt);
            float useful_Upper_MarginTime =
                       (float)acqStepMeas.GetMeasurementResult((int)PvtMeasurementResult.UsefulUpperMarginTime, null);
            m_MeasReadFetchAllResults.Add(useful_Upper_MarginTime);
            return ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);

        }
        /// <summary>
        /// Same shape, reading the UsefulLowerMargin result.
        /// </summary>
        private SAListValue MeasReadFetchEPvtUsefulLowerMargin(int acqNumber, int stepNumber)
        {
            m_MeasReadFetchAllResults.ResetArray();
            if (FlexCapCommonFunctions.CheckMeasurementExist(acqNumber, stepNumber, ListSequencerMeasBitMap.Pvt,
                ListSequencerRadioStandard.Gsm, ListSequencerRadioStandard.Egprs) == false)
            {
                return ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);
            }
            PVTMeasurementDescriptor acqStepMeas =
                (PVTMeasurementDescriptor)this.m_Sequence.GetMeasurement(acqNumber, stepNumber, ListSequencerMeasBitMap.Pvt);
            float useful_Lower_Margin =
                       (float)acqStepMeas.GetMeasurementResult((int)PvtMeasurementResult.UsefulLowerMargin, null);
            m_MeasReadFetchAllResults.Add(useful_Lower_Margin);
            return ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);
        }
        /// <summary>
        /// Same shape, reading the UsefulLowerMarginTime result.
        /// </summary>
        private SAListValue MeasReadFetchEPvtUsefulLowerMarginTime(int acqNumber, int stepNumber)
        {
            m_MeasReadFetchAllResults.ResetArray();
            if (FlexCapCommonFunctions.CheckMeasurementExist(acqNumber, stepNumber, ListSequencerMeasBitMap.Pvt,
                ListSequencerRadioStandard.Gsm, ListSequencerRadioStandard.Egprs) == false)
            {
                return ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);
            }
            PVTMeasurementDescriptor acqStepMeas =
                (PVTMeasurementDescriptor)this.m_Sequence.GetMeasurement(acqNumber, stepNumber, ListSequencerMeasBitMap.Pvt);
            float useful_Lower_MarginTime =
                       (float)acqStepMeas.GetMeasurementResult((int)PvtMeasurementResult.UsefulLowerMarginTime, null);
            m_MeasReadFetchAllResults.Add(useful_Lower_MarginTime);
            return ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);
        }
        /// <summary>
        /// Returns the TD-SCDMA power-versus-time burst trace as a bare array, with no count or
        /// placeholder in front.
        /// </summary>
        private SAListValue MeasReadFetchTDPvtTrace(int acqNumber, int stepNumber)
        {
            m_MeasReadFetchAllResults.ResetArray();
            // Only TdScdma is accepted here, so the TdscdmaPvtMeasurementDescriptor cast is
            // guarded by the check.
            if (FlexCapCommonFunctions.CheckMeasurementExist(acqNumber, stepNumber, ListSequencerMeasBitMap.Pvt,
                ListSequencerRadioStandard.TdScdma) == false)
            {
                return ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);
            }
            TdscdmaPvtMeasurementDescriptor acqStepMeas =
                (TdscdmaPvtMeasurementDescriptor)this.m_Sequence.GetMeasurement(acqNumber, stepNumber, ListSequencerMeasBitMap.Pvt);
            float[] pvttrace =
                acqStepMeas.GetMeasurementResultArray((int)PvtMeasurementResult.BurstSignalArray);
             // The whole array is added in one call, so the list length equals the trace length.
             m_MeasReadFetchAllResults.Add(pvttrace);
            return ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);
        }
        /// <summary>
        /// Returns the TD-SCDMA upper limit array in the same bare layout as the trace, so the
        /// trace and the limit can be paired point by point.
        /// </summary>
        private SAListValue MeasReadFetchTDPvtUpperLimit(int acqNumber, int stepNumber)
        {
            m_MeasReadFetchAllResults.ResetArray();
            if (FlexCapCommonFunctions.CheckMeasurementExist(acqNumber, stepNumber, ListSequencerMeasBitMap.Pvt,
                ListSequencerRadioStandard.TdScdma) == false)
            {
                return ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);
            }
            TdscdmaPvtMeasurementDescriptor acqStepMeas =
                (TdscdmaPvtMeasurementDescriptor)this.m_Sequence.GetMeasurement(acqNumber, stepNumber, ListSequencerMeasBitMap.Pvt);
            float[] pvtlimit =
                acqStepMeas.GetMeasurementResultArray((int)PvtMeasurementResult.UpperLimitArray);
            m_MeasReadFetchAllResults.Add(pvtlimit);
            return ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);     
        }
        /// <summary>
        /// Returns the LTE-TDD power-versus-time trace, but only for an acquisition whose
        /// cooperation type is CooperationDone.
        /// </summary>
        private SAListValue MeasReadFetchLteTddPvtTrace(int acqNumber, int stepNumber)
        {
            m_MeasReadFetchAllResults.ResetArray();
            //if analysis step does not exist
            if (FlexCapCommonFunctions.CheckMeasurementExist(acqNumber, stepNumber, ListSequencerMeasBitMap.Pvt,
                ListSequencerRadioStandard.TddLte) == false)
            {
                return ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);
            }

            // Acquisition numbers are 1-based, hence the -1 when indexing m_AcqCooperationType.
            if ((ListSequencerCooperationType)m_AcqCooperationType[acqNumber - 1].Value !=
                ListSequencerCooperationType.CooperationDone)
            {
                //we don't have results from this measurement
                _messageServiceRef.PostErrorMsg(ScpiStatusNumber.SettingsConflict,
                    "LTE-TDD PVT trace is not available on the non-primary acquisition " + acqNumber);
                // An acquisition that has not reached CooperationDone posts a SettingsConflict
                // error naming the acquisition number and returns an empty list.
                return ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);
            }

            LteTddPvtMeasDescriptor acqStepMeas =
                (LteTddPvtMeasDescriptor)this.m_Sequence.GetMeasurement(acqNumber, stepNumber, ListSequencerMeasBitMap.Pvt);

            float[] lteTddPvtTrace =
                acqStepMeas.GetMeasurementResultArray((int)LteTddPvtMeasurementResult.SignalArray);

            // A null trace is reported through the debug assertion utility, and execution then
            // continues to the Add below.
            if (lteTddPvtTrace == null)
            {
                AssertUtil.DebugAssert("LTE-TDD Trace float[] is Null");
            }

            // The trace is added as a whole array with no header.
            m_MeasReadFetchAllResults.Add(lteTddPvtTrace);

            return ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);
        }
        // For flatness trace
        private SAListValue MeasReadFetchWlanFlatnessTrace(int acqNumber, int stepNumber)
        {
            // Returns the WLAN PSD flatness array from the modulation accuracy result of the EVM
            // summary measurement, as a bare array.
            m_MeasReadFetchAllResults.ResetArray();

            // Only the Wlan standard is accepted, so the cast to
            // WlanModAccuracyMeasurementDescriptor is guarded.
            if (FlexCapCommonFunctions.CheckMeasurementExist(acqNumber, stepNumber, ListSequencerMeasBitMap.Evmsummary,
                ListSequencerRadioStandard.Wlan) == false)
            {
                return ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);
            }

            WlanModAccuracyMeasurementDescriptor acqStepMeas =
                (WlanModAccuracyMeasurementDescriptor)this.m_Sequence.GetMeasurement(acqNumber, stepNumber, ListSequencerMeasBitMap.Evmsummary);

            float[] flatnessTrace =
                acqStepMeas.GetMeasurementResultArray((int)WlanModAccuracyMeasurementResult.PsdFlatness);

            m_MeasReadFetchAllResults.Add(flatnessTrace);

            return ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);
        }

        // For SpecEmission Array Trace
        private SAListValue MeasReadFetchWlanSemTrace(int acqNumber, int stepNumber)
        {
            // Returns the WLAN spectrum emission mask array as a bare array.
            m_MeasReadFetchAllResults.ResetArray();

            if (FlexCapCommonFunctions.CheckMeasurementExist(acqNumber, stepNumber, ListSequencerMeasBitMap.SpectrumEmissionMask,
                ListSequencerRadioStandard.Wlan) == false)
            {
                return ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);
            }

            SEMMeasurementDescriptor acqStepMeas =
             (SEMMeasurementDescriptor)this.m_Sequence.GetMeasurement(acqNumber, stepNumber, ListSequencerMeasBitMap.SpectrumEmissionMask);

            // The index comes from the WLAN SEM result enumeration, while the descriptor is the
            // general SEMMeasurementDescriptor type.
            float[] semTrace =
                acqStepMeas.GetMeasurementResultArray((int)WlanSpectrumEmissionMaskMeasurementResult.MaskArray);

            m_MeasReadFetchAllResults.Add(semTrace);

            return ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);
        }

        // ## For multiple acqs and analysis steps
        private SAListValue MeasReadFetchAcqAndStepAverageNum(int acqNumber, int stepNumber)
        {
            // Starts as an empty array so a missing step produces an empty list instead of a
            // placeholder value.
            double[] avgNum = new double[0];
            // This check is for the analysis step alone and not for a measurement type or radio
            // standard, so any existing step reports its average count.
            if (FlexCapCommonFunctions.CheckAnalysisStepExist(acqNumber, stepNumber))
            {
                avgNum = new double[1];
                // Both numbers are 1-based and converted to 0-based indexes for Acquisition and
                // LogicalAnalysisStep.
                avgNum[0] = m_Sequence.Acquisition(acqNumber - 1).LogicalAnalysisStep(stepNumber - 1).ActualAverageCount;
            }
            // Builds a double list from a local array instead of using the shared float buffer, so
            // the result keeps double precision and leaves that buffer untouched.
            return new SAListValue<double>(avgNum);
        }
        /// <summary>
        /// Fetches the one named result of the given measurement type for an acquisition and step,
        /// written by the remote result manager straight into the shared buffer with no header.
        /// </summary>
        private SAListValue MeasReadFetchAcqAndStepSpecifiedResults(int acqNumber, int stepNumber, ListSequencerMeasBitMap measBitMap, string resultName)
        {
            m_MeasReadFetchAllResults.ResetArray();
            if (FlexCapCommonFunctions.CheckAnalysisStepExist(acqNumber, stepNumber))
            {
                try
                {
                    // The manager appends into the shared buffer, so the buffer's allocated
                    // segment size limits how many values fit.
                    m_RemoteResultManager.GetSpecifiedRemoteResults(acqNumber, stepNumber, m_MeasReadFetchAllResults, measBitMap, resultName);
                }
                catch (ArgumentOutOfRangeException)
                {
                    // Running past the buffer shows up as ArgumentOutOfRangeException; it is
                    // posted as an OutOfMemory "Results truncated" error, and whatever values were
                    // written before the overflow are still returned.
                    _messageServiceRef.PostErrorMsg(ScpiStatusNumber.OutOfMemory, "Results truncated");
                }
            }
            return ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);
        }
        /// <summary>
        /// Fetches all remote results of one acquisition and step, after a -1 placeholder and a
        /// valid flag of 1; a missing step yields an empty list without these two values.
        /// </summary>
        private SAListValue MeasReadFetchAcqAndStepResults(int acqNumber, int stepNumber)
        {
            m_MeasReadFetchAllResults.ResetArray();
            if (FlexCapCommonFunctions.CheckAnalysisStepExist(acqNumber, stepNumber))
            {
                try
                {
                    // The placeholder at index 0 becomes the count in the finally block, and the
                    // valid flag at index 1 is always 1 here.
                    m_MeasReadFetchAllResults.Add(-1); // dummy subchannel value
                    m_MeasReadFetchAllResults.Add(1); // dummy valid flag
                    // Step results are appended after the two header values, starting at index 2.
                    m_RemoteResultManager.GetAnalysisStepRemoteResults(acqNumber, stepNumber, m_MeasReadFetchAllResults);
                }
                catch (ArgumentOutOfRangeException)
                {
                    // Truncation is reported as an error, not thrown, so a partial list still
                    // reaches the caller.
                    _messageServiceRef.PostErrorMsg(ScpiStatusNumber.OutOfMemory, "Results truncated");
                }
                finally
                {
                    // In finally, so the count in element 0 matches the values actually written,
                    // including after a truncation; for example, two header values and 50 results
                    // give 52.
                    m_MeasReadFetchAllResults[0] = m_MeasReadFetchAllResults.Length;
                }
            }

            return ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);
        }

        // ## Measurement Results - ask all of the results from NFC part,
        // ##                       This function is used in MAC send all mac measurements results
        // ##                       ONLY when all results  are requested
        private SAListValue MeasReadFetchAllResults()
        {
            // Fetches the results of the whole sequence with the same two-value header as the
            // per-step fetch, and with no existence check, because no acquisition or step is
            // selected.
            m_MeasReadFetchAllResults.ResetArray();
            try
            {
                m_MeasReadFetchAllResults.Add(-1); //  dummy subchannel value
                m_MeasReadFetchAllResults.Add(1); //  dummy valid flag
                // Results for the whole sequence are appended from index 2 onward.
                m_RemoteResultManager.GetSequenceRemoteResults(m_MeasReadFetchAllResults);
            }
            catch (ArgumentOutOfRangeException)
            {
                // Overflow is handled the same way as in the per-step fetch: post "Results
                // truncated" and keep the partial data.
                _messageServiceRef.PostErrorMsg(ScpiStatusNumber.OutOfMemory, "Results truncated");
            }
            finally
            {
                // The count is written in finally, so it is set even when the append was cut
                // short.
                m_MeasReadFetchAllResults[0] = m_MeasReadFetchAllResults.Length;
            }

            return ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);
        }
        /// <summary>
        /// Handler for a diagnostic acquisition update; it copies the new data source settings into
        /// m_macMeas and then aborts and restarts.
        /// </summary>
        private void OnUpdateDiagAcqData(object sender, EventArgs e)
        {
            // The cast assumes the event always carries DiagAcqEventArgs; any other EventArgs type
            // would throw InvalidCastException here.
            DiagAcqEventArgs diagAcqArgs = (DiagAcqEventArgs)e;
            // 2013/5/23 - SW-MUX physics source handling
            m_macMeas.DataSourceLocationType = diagAcqArgs.PhysicsSourceLocationType;
            // All three source settings are assigned before AbortAndRestart, so the restart runs
            // with the new location, location type and simulation type.
            m_macMeas.DataSourceLocation = diagAcqArgs.PhysicsSourceLocation;
            m_macMeas.DataSourceSimulationType = diagAcqArgs.SimulationType;
            // 2013/5/23 - SW-MUX physics source handling for RestartPhysics after aborting sma
            AbortAndRestart();
        }
        /// <summary>
        /// This method allocates array segments for use with any measurement that needs to return an array larger
        /// than the SCPI result returning limit.
        /// </summary>
        protected override void OnAllocateArraySegments(object sender, System.EventArgs args)
        {
            // The base allocation runs first, and then this class adds its own segments.
            base.OnAllocateArraySegments(sender, args);

            // allocate 100K values, or 100 per acquisition if that needs a larger buffer.
            int MemorySegmentSize = Math.Max(102400, FlexCapConstants.MAX_NUM_OF_ACQUISITIONS * 100);

            // Segment size is the larger of 102400 values and 100 values per acquisition; for
            // example, 2000 acquisitions would need 200000 and override the 102400 floor. Every
            // fetch method that fills the shared buffer is limited to this size, and running past
            // it leads to the "Results truncated" errors above.
            AllocSegment(m_MeasReadFetchAllResults, MemorySegmentSize);
            // The RF envelope trace and its max-hold and min-hold traces each get a fixed
            // 20000-value segment.
            AllocSegment(m_RFEnvelopeTrace, 20000);
            AllocSegment(m_RFEnvelopeMaxHoldTrace, 20000);
            AllocSegment(m_RFEnvelopeMinHoldTrace, 20000);
            // The slow IQ sample-rate and acquisition-point buffers hold one value per
            // acquisition, so they are sized by the acquisition maximum.
            AllocSegment(m_SlowIQActualSampleRate, FlexCapConstants.MAX_NUM_OF_ACQUISITIONS);
            AllocSegment(m_SlowIQAcqPoints, FlexCapConstants.MAX_NUM_OF_ACQUISITIONS);
        }
    }
}
