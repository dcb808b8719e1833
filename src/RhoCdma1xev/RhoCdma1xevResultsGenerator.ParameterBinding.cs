/*
 * Binds the named settings, limit thresholds and measurement results that this results generator
 * works with to typed fields. It does this by looking each one up by its string key in m_data
 * through SafeGet<T>. Initialize, the only method shown, is a flat run of lookups, and no lookup
 * reads a field set by another. The fields it fills are shared with the rest of the partial class,
 * which sees them only after this method has run. The run follows a fixed order: averaging and
 * measurement settings, then limits, then list results, then scalar results grouped by kind (Avg,
 * PkHold, Slot, Latest) and by channel suffix, and last the display settings.
 */
using System;

using Keysight.SA.Data;

namespace BriroDor.Measurements.RhoCdma1xev
{
    public partial class RhoCdma1xevResultsGenerator 
    {
        #region Private Methods
        /// <summary>
        /// Produces no return value and reads none of the fields it writes, so its whole effect is
        /// the set of assignments. Every line dereferences m_data, so m_data has to refer to the
        /// parameter store before this runs. Code elsewhere in the class that reads these fields
        /// gets the objects stored here only after the call. Calling it again repeats every lookup
        /// and overwrites each field with whatever SafeGet returns that time.
        /// </summary>
        private void Initialize()
        {
            // Averaging settings come first, keyed by plain names with no measurement prefix. The
            // type argument decides which interface SafeGet hands back, and it must stay
            // assignable to the field's declared type or the line will not compile. Counter and
            // number are integers, the state is a boolean, and the mode is bound as an
            // IExpRepeatParameter rather than an enum.
            m_averageState = m_data.SafeGet<IBooleanParameter>("Average State");
            m_averageCounter = m_data.SafeGet<IIntParameter>("Average Counter");
            m_averageNumber = m_data.SafeGet<IIntParameter>("Average Number");
            m_averageMode = m_data.SafeGet<IExpRepeatParameter>("Average Mode");

            // Measurement configuration keys carry a prefix of the measurement name, or the mode
            // name for the sub-type. Unlike the result keys further down, they have no leading or
            // trailing space, so each key has to keep its exact text, spacing included, when
            // edited. Enum settings use IEnumParameter, on/off switches IOnOffParameter and the
            // offset an IIntParameter.
            m_MeasType = m_data.SafeGet<IEnumParameter>("RhoCdma1xev_Meas_Meas Type");
            m_multiChannelEstimator = m_data.SafeGet<IOnOffParameter>("RhoCdma1xev_Meas_Multi Channel Estimator");
            m_SubType = m_data.SafeGet<IEnumParameter>("CDMA1XEVDO_Mode_Physical Layer SubType");
            m_MeasOffset = m_data.SafeGet<IIntParameter>("RhoCdma1xev_Meas_Meas Offset");
            m_MeasSlotType = m_data.SafeGet<IEnumParameter>("RhoCdma1xev_Meas_Meas Slot Type");
            // Display settings use the RhoCdma1xev_Disp_ prefix, which separates them from the
            // RhoCdma1xev_Meas_ keys above. Enums and on/off switches are mixed in this block,
            // each bound with its own interface, so moving a key between blocks does not change
            // how it is read.
            m_DisplayChType = m_data.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_Diaplay Channel Type");
            m_IQCombinedBar = m_data.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_I/Q Combined Power Bar");
            m_CodeOrder = m_data.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_Code Order");

            // Limits open with an on/off switch for the overall rho state, followed by numeric
            // thresholds. Most thresholds are bound as IDoubleParameter. The pilot offset limit is
            // an ITimeParameter, so code comparing against it works with a time-typed parameter
            // rather than a plain double.
            m_RhoOverallState = m_data.SafeGet<IOnOffParameter>("RhoCdma1xev_Meas_Rho Overall State");
            m_rhoPilotLimit = m_data.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Rho Pilot");
            m_rhoMACLimit = m_data.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Rho MAC");
            m_rhoDataLimit = m_data.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Rho Data");
            m_freqErrorLimit = m_data.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Freq Error");
            m_pilotOffsetLimit = m_data.SafeGet<ITimeParameter>("RhoCdma1xev_Meas_Pilot Offset");
            // The three power thresholds sit together and are all IDoubleParameter. They
            // correspond by name to the MAC-inactive and data-active power scalars bound in the
            // Avg, PkHold and Slot blocks further down.
            m_maxMACInactivePwrLimit = m_data.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Max MAC Inactive Pwr");
            m_maxDataActivePwrLimit = m_data.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Max Data Inactive Pwr");
            m_minDataActivePwrLimit = m_data.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Min Data  Active Pwr");

            // A second set of thresholds covers overall and preamble rho, RMS and peak EVM, timing
            // and phase. As with the pilot offset, the timing limit is bound as an ITimeParameter
            // and the others as IDoubleParameter.
            m_rhoOverallLimit = m_data.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Rho Overall");
            m_rhoPreambleLimit = m_data.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Rho Preamble");
            m_rmsEVMLimit = m_data.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_RMS EVM");
            m_peakEVMLimit = m_data.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Peak EVM");
            m_timingLimit = m_data.SafeGet<ITimeParameter>("RhoCdma1xev_Meas_Timing");
            m_phaseLimit = m_data.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Phase");

            // Two values outside the limit and result groups follow: a boolean flag and the
            // trigger source enum. Both keys are written without padding spaces.
            m_calcClimitsFailResult = m_data.SafeGet<IBooleanParameter>("Calculate Climits Fail");
            m_TriggerSource = m_data.SafeGet<IEnumParameter>("TriggerSource");

            // List results start here. Each is an SAListParameter<double>. Every key in this run
            // has one space before and one after the name, and those spaces are part of the string
            // passed to SafeGet, so trimming them changes the key being looked up.
            m_vresScalarResults = m_data.SafeGet<SAListParameter<double>>(" ScalarResults ");
            m_vresEvmTraceBurst = m_data.SafeGet<SAListParameter<double>>(" EvmTraceBurst ");
            m_vresMagErrTraceBurst = m_data.SafeGet<SAListParameter<double>>(" MagErrTraceBurst ");
            m_vresPhaseErrTraceBurst = m_data.SafeGet<SAListParameter<double>>(" PhaseErrTraceBurst ");
            m_vresDecPntsTraceBurst = m_data.SafeGet<SAListParameter<double>>(" DecPntsTraceBurst ");
            // The all1 and all2 sets each bind the same four lists (Evm, MagErr, PhaseErr, MeasIQ)
            // with matching names and differ only in the numeric suffix. Neither set has the
            // SlotCDP or ActCh lists that the channel sets below include.
            m_vresEvm_all1 = m_data.SafeGet<SAListParameter<double>>(" Evm_all1 ");
            m_vresMagErr_all1 = m_data.SafeGet<SAListParameter<double>>(" MagErr_all1 ");
            m_vresPhaseErr_all1 = m_data.SafeGet<SAListParameter<double>>(" PhaseErr_all1 ");
            m_vresMeasIQ_all1 = m_data.SafeGet<SAListParameter<double>>(" MeasIQ_all1 ");
            m_vresEvm_all2 = m_data.SafeGet<SAListParameter<double>>(" Evm_all2 ");
            m_vresMagErr_all2 = m_data.SafeGet<SAListParameter<double>>(" MagErr_all2 ");
            m_vresPhaseErr_all2 = m_data.SafeGet<SAListParameter<double>>(" PhaseErr_all2 ");
            m_vresMeasIQ_all2 = m_data.SafeGet<SAListParameter<double>>(" MeasIQ_all2 ");
            // The descrambled IQ trace and the pass/fail trace carry no channel suffix, so they
            // are single lists rather than one per channel group.
            m_vresDescrambledIqTrace = m_data.SafeGet<SAListParameter<double>>(" DescrambledIqTrace ");
            m_vresPassFailTrace = m_data.SafeGet<SAListParameter<double>>(" PassFailTrace ");
            // The pilot, MAC, data and preamble list sets share one layout of six lists in the
            // same order: Evm, MagErr, PhaseErr, MeasIQ, SlotCDP and ActCh. The suffix after the
            // underscore in both the key and the field name is the only thing that tells the sets
            // apart.
            m_vresEvm_pilot = m_data.SafeGet<SAListParameter<double>>(" Evm_pilot ");
            m_vresMagErr_pilot = m_data.SafeGet<SAListParameter<double>>(" MagErr_pilot ");
            m_vresPhaseErr_pilot = m_data.SafeGet<SAListParameter<double>>(" PhaseErr_pilot ");
            m_vresMeasIQ_pilot = m_data.SafeGet<SAListParameter<double>>(" MeasIQ_pilot ");
            m_vresSlotCDP_pilot = m_data.SafeGet<SAListParameter<double>>(" SlotCDP_pilot ");
            m_vresActCh_pilot = m_data.SafeGet<SAListParameter<double>>(" ActCh_pilot ");

            // The MAC list set uses the same six-list layout as pilot, with the _MAC suffix on
            // both the key and the field.
            m_vresEvm_MAC = m_data.SafeGet<SAListParameter<double>>(" Evm_MAC ");
            m_vresMagErr_MAC = m_data.SafeGet<SAListParameter<double>>(" MagErr_MAC ");
            m_vresPhaseErr_MAC = m_data.SafeGet<SAListParameter<double>>(" PhaseErr_MAC ");
            m_vresMeasIQ_MAC = m_data.SafeGet<SAListParameter<double>>(" MeasIQ_MAC ");
            m_vresSlotCDP_MAC = m_data.SafeGet<SAListParameter<double>>(" SlotCDP_MAC ");
            m_vresActCh_MAC = m_data.SafeGet<SAListParameter<double>>(" ActCh_MAC ");

            // The data list set repeats the six-list layout with the _data suffix.
            m_vresEvm_data = m_data.SafeGet<SAListParameter<double>>(" Evm_data ");
            m_vresMagErr_data = m_data.SafeGet<SAListParameter<double>>(" MagErr_data ");
            m_vresPhaseErr_data = m_data.SafeGet<SAListParameter<double>>(" PhaseErr_data ");
            m_vresMeasIQ_data = m_data.SafeGet<SAListParameter<double>>(" MeasIQ_data ");
            m_vresSlotCDP_data = m_data.SafeGet<SAListParameter<double>>(" SlotCDP_data ");
            m_vresActCh_data = m_data.SafeGet<SAListParameter<double>>(" ActCh_data ");

            // The preamble list set repeats the six-list layout with the _preamble suffix. It is
            // the last of the four channel sets.
            m_vresEvm_preamble = m_data.SafeGet<SAListParameter<double>>(" Evm_preamble ");
            m_vresMagErr_preamble = m_data.SafeGet<SAListParameter<double>>(" MagErr_preamble ");
            m_vresPhaseErr_preamble = m_data.SafeGet<SAListParameter<double>>(" PhaseErr_preamble ");
            m_vresMeasIQ_preamble = m_data.SafeGet<SAListParameter<double>>(" MeasIQ_preamble ");
            m_vresSlotCDP_preamble = m_data.SafeGet<SAListParameter<double>>(" SlotCDP_preamble ");
            m_vresActCh_preamble = m_data.SafeGet<SAListParameter<double>>(" ActCh_preamble ");

            // Summary lists for the Avg and Pk kinds have no channel suffix. They sit apart from
            // the per-group lists that follow.
            m_vresAvgScalarSummary = m_data.SafeGet<SAListParameter<double>>(" AvgScalarSummary ");
            m_vresPkScalarSummary = m_data.SafeGet<SAListParameter<double>>(" PkScalarSummary ");

            // Avg scalar lists come one per suffix, six in all: pilot, MAC, data, preamble, all1,
            // all2. The Pk and Slot list blocks below repeat the same six suffixes in the same
            // order.
            m_vresAvgScalar_pilot = m_data.SafeGet<SAListParameter<double>>(" AvgScalar_pilot ");
            m_vresAvgScalar_MAC = m_data.SafeGet<SAListParameter<double>>(" AvgScalar_MAC ");
            m_vresAvgScalar_data = m_data.SafeGet<SAListParameter<double>>(" AvgScalar_data ");
            m_vresAvgScalar_preamble = m_data.SafeGet<SAListParameter<double>>(" AvgScalar_preamble ");
            m_vresAvgScalar_all1 = m_data.SafeGet<SAListParameter<double>>(" AvgScalar_all1 ");
            m_vresAvgScalar_all2 = m_data.SafeGet<SAListParameter<double>>(" AvgScalar_all2 ");

            // Pk scalar lists use the same six suffixes and order as the Avg block above.
            m_vresPkScalar_pilot = m_data.SafeGet<SAListParameter<double>>(" PkScalar_pilot ");
            m_vresPkScalar_MAC = m_data.SafeGet<SAListParameter<double>>(" PkScalar_MAC ");
            m_vresPkScalar_data = m_data.SafeGet<SAListParameter<double>>(" PkScalar_data ");
            m_vresPkScalar_preamble = m_data.SafeGet<SAListParameter<double>>(" PkScalar_preamble ");
            m_vresPkScalar_all1 = m_data.SafeGet<SAListParameter<double>>(" PkScalar_all1 ");
            m_vresPkScalar_all2 = m_data.SafeGet<SAListParameter<double>>(" PkScalar_all2 ");

            // Slot scalar lists use the same six suffixes and order, which completes the three
            // parallel scalar-list blocks.
            m_vresSlotScalar_pilot = m_data.SafeGet<SAListParameter<double>>(" SlotScalar_pilot ");
            m_vresSlotScalar_MAC = m_data.SafeGet<SAListParameter<double>>(" SlotScalar_MAC ");
            m_vresSlotScalar_data = m_data.SafeGet<SAListParameter<double>>(" SlotScalar_data ");
            m_vresSlotScalar_preamble = m_data.SafeGet<SAListParameter<double>>(" SlotScalar_preamble ");
            m_vresSlotScalar_all1 = m_data.SafeGet<SAListParameter<double>>(" SlotScalar_all1 ");
            m_vresSlotScalar_all2 = m_data.SafeGet<SAListParameter<double>>(" SlotScalar_all2 ");

            // Display lists are a single set marked by the _disp suffix or a display name. Nothing
            // in this method chooses which channel group they reflect; it only binds them.
            m_vresEvm_disp = m_data.SafeGet<SAListParameter<double>>(" Evm_disp ");
            m_vresMagErr_disp = m_data.SafeGet<SAListParameter<double>>(" MagErr_disp ");
            m_vresPhaseErr_disp = m_data.SafeGet<SAListParameter<double>>(" PhaseErr_disp ");
            m_vresIqDispTrace = m_data.SafeGet<SAListParameter<double>>(" IqDispTrace ");
            // The key text here differs noticeably from the field name. When tracing where this
            // data comes from, search by the key string rather than by the field name.
            m_vresIqCompensatedVector = m_data.SafeGet<SAListParameter<double>>(" QPSK EVM IQ Compensated Vector "); 
            // These four polar vector fields lack the m_vres prefix used by the surrounding list
            // fields. They are still SAListParameter<double> and are keyed with padded names like
            // the rest of the block.
            m_IPolarVector = m_data.SafeGet<SAListParameter<double>>(" IPolarVector ");
            m_QPolarVector = m_data.SafeGet<SAListParameter<double>>(" QPolarVector ");
            m_IFullPolarVector = m_data.SafeGet<SAListParameter<double>>(" I Full Polar Vector ");
            m_QFullPolarVector = m_data.SafeGet<SAListParameter<double>>(" Q Polar Vector ");
            // The waveform, chip power and display pass/fail traces are bound here. The pass/fail
            // key spells out "ForDisplay" while the field name uses the _disp suffix.
            m_vresIqWaveformTrace = m_data.SafeGet<SAListParameter<double>>(" IqWaveformTrace ");
            m_vresChipPowerTrace = m_data.SafeGet<SAListParameter<double>>(" ChipPowerTrace ");
            m_vresPassFailTrace_disp = m_data.SafeGet<SAListParameter<double>>(" PassFailTraceForDisplay ");

            // Four slot code-domain lists for display are bound separately: the CDP values, plus
            // active state, bar width and code rate. This method does not relate them to one
            // another or check their lengths.
            m_vresSlotCDP_disp = m_data.SafeGet<SAListParameter<double>>(" SlotCDP_disp ");
            m_vresSlotCdpActive_disp = m_data.SafeGet<SAListParameter<double>>(" SlotCdpActive_disp ");
            m_vresSlotCdpBarWidth_disp = m_data.SafeGet<SAListParameter<double>>(" SlotCdpBarWidth_disp ");
            m_vresSlotCdpCodeRate_disp = m_data.SafeGet<SAListParameter<double>>(" SlotCdpCodeRate_disp ");
            // This key is passed without the padding spaces the other list keys in this block
            // carry, so its exact text is ActCh_disp.
            m_vresActCh_disp = m_data.SafeGet<SAListParameter<double>>("ActCh_disp");

            // Descrambled measured IQ lists come for all six suffixes, in the pilot, MAC, data,
            // preamble, all1, all2 order used by the scalar-list blocks above.
            m_vresMeasDscrmblIQ_pilot = m_data.SafeGet<SAListParameter<double>>(" MeasDscrmblIQ_pilot ");
            m_vresMeasDscrmblIQ_MAC = m_data.SafeGet<SAListParameter<double>>(" MeasDscrmblIQ_MAC ");
            m_vresMeasDscrmblIQ_data = m_data.SafeGet<SAListParameter<double>>(" MeasDscrmblIQ_data ");
            m_vresMeasDscrmblIQ_preamble = m_data.SafeGet<SAListParameter<double>>(" MeasDscrmblIQ_preamble ");
            m_vresMeasDscrmblIQ_all1 = m_data.SafeGet<SAListParameter<double>>(" MeasDscrmblIQ_all1 ");
            m_vresMeasDscrmblIQ_all2 = m_data.SafeGet<SAListParameter<double>>(" MeasDscrmblIQ_all2 ");

            // Active-state lists exist only for the four channel suffixes. No all1 or all2
            // versions are bound.
            m_vresSlotCdpActive_pilot = m_data.SafeGet<SAListParameter<double>>(" SlotCdpActive_pilot ");
            m_vresSlotCdpActive_MAC = m_data.SafeGet<SAListParameter<double>>(" SlotCdpActive_MAC ");
            m_vresSlotCdpActive_data = m_data.SafeGet<SAListParameter<double>>(" SlotCdpActive_data ");
            m_vresSlotCdpActive_preamble = m_data.SafeGet<SAListParameter<double>>(" SlotCdpActive_preamble ");

            // Scalar results begin with a group that has no suffix. The type depends on the
            // quantity: IQ offset is an IRelativeAmplitudeParameter, frequency error an
            // IFrequencyParameter, active channel count an IIntParameter, and the rest
            // IDoubleParameter. Every later scalar group that holds these quantities uses the same
            // types.
            m_sresEvmRms = m_data.SafeGet<IDoubleParameter>(" EvmRms ");
            m_sresEvmPeak = m_data.SafeGet<IDoubleParameter>(" EvmPeak ");
            m_sresMagError = m_data.SafeGet<IDoubleParameter>(" MagError ");
            m_sresPhaseError = m_data.SafeGet<IDoubleParameter>(" PhaseError ");
            m_sresIqOffset = m_data.SafeGet<IRelativeAmplitudeParameter>(" IqOffset ");
            m_sresFrequencyError = m_data.SafeGet<IFrequencyParameter>(" FrequencyError ");
            m_sresRho = m_data.SafeGet<IDoubleParameter>(" Rho ");
            m_sresActiveChannels = m_data.SafeGet<IIntParameter>(" ActiveChannels ");
            m_sresTimeOffset = m_data.SafeGet<IDoubleParameter>(" TimeOffset ");

            // The all1 unsuffixed scalars hold seven quantities. They are the first group minus
            // ActiveChannels and TimeOffset, ending at Rho.
            m_sresEvmRmsAll1 = m_data.SafeGet<IDoubleParameter>(" EvmRmsAll1 ");
            m_sresEvmPeakAll1 = m_data.SafeGet<IDoubleParameter>(" EvmPeakAll1 ");
            m_sresMagErrorAll1 = m_data.SafeGet<IDoubleParameter>(" MagErrorAll1 ");
            m_sresPhaseErrorAll1 = m_data.SafeGet<IDoubleParameter>(" PhaseErrorAll1 ");
            m_sresIqOffsetAll1 = m_data.SafeGet<IRelativeAmplitudeParameter>(" IqOffsetAll1 ");
            m_sresFrequencyErrorAll1 = m_data.SafeGet<IFrequencyParameter>(" FrequencyErrorAll1 ");
            m_sresRhoAll1 = m_data.SafeGet<IDoubleParameter>(" RhoAll1 ");

            // The all2 group mirrors all1 exactly, with the same seven quantities in the same
            // order and the same types.
            m_sresEvmRmsAll2 = m_data.SafeGet<IDoubleParameter>(" EvmRmsAll2 ");
            m_sresEvmPeakAll2 = m_data.SafeGet<IDoubleParameter>(" EvmPeakAll2 ");
            m_sresMagErrorAll2 = m_data.SafeGet<IDoubleParameter>(" MagErrorAll2 ");
            m_sresPhaseErrorAll2 = m_data.SafeGet<IDoubleParameter>(" PhaseErrorAll2 ");
            m_sresIqOffsetAll2 = m_data.SafeGet<IRelativeAmplitudeParameter>(" IqOffsetAll2 ");
            m_sresFrequencyErrorAll2 = m_data.SafeGet<IFrequencyParameter>(" FrequencyErrorAll2 ");
            m_sresRhoAll2 = m_data.SafeGet<IDoubleParameter>(" RhoAll2 ");

            // Per-group active channel counts are integers and cover pilot, MAC and data but not
            // preamble. The first slot number (integer) and mean power (double) follow them.
            m_sresActiveChannelsPilot = m_data.SafeGet<IIntParameter>(" ActiveChannelsPilot ");
            m_sresActiveChannelsMac = m_data.SafeGet<IIntParameter>(" ActiveChannelsMac ");
            m_sresActiveChannelsData = m_data.SafeGet<IIntParameter>(" ActiveChannelsData ");
            m_sresFirstSlotNum = m_data.SafeGet<IIntParameter>(" FirstSlotNum ");
            m_sresMeanPower = m_data.SafeGet<IDoubleParameter>(" MeanPower ");

            // The Avg group for pilot holds fourteen scalars. They are the seven shared
            // quantities, then time offset, peak CDE with its code index, level and axis, and the
            // maximum channel timing and phase offsets. The MAC, data, preamble and disp Avg
            // groups list the same fourteen in the same order.
            m_sresAvgEvmRms_pilot = m_data.SafeGet<IDoubleParameter>(" AvgEvmRms_pilot ");
            m_sresAvgEvmPeak_pilot = m_data.SafeGet<IDoubleParameter>(" AvgEvmPeak_pilot ");
            m_sresAvgMagError_pilot = m_data.SafeGet<IDoubleParameter>(" AvgMagError_pilot ");
            m_sresAvgPhaseError_pilot = m_data.SafeGet<IDoubleParameter>(" AvgPhaseError_pilot ");
            m_sresAvgIqOffset_pilot = m_data.SafeGet<IRelativeAmplitudeParameter>(" AvgIqOffset_pilot ");
            m_sresAvgFrequencyError_pilot = m_data.SafeGet<IFrequencyParameter>(" AvgFrequencyError_pilot ");
            m_sresAvgRho_pilot = m_data.SafeGet<IDoubleParameter>(" AvgRho_pilot ");
            m_sresAvgTimeOffset_pilot = m_data.SafeGet<IDoubleParameter>(" AvgTimeOffset_pilot ");
            m_sresAvgPkCDE_pilot = m_data.SafeGet<IDoubleParameter>(" AvgPkCDE_pilot ");
            // The location of the peak CDE is stored as three integers (index, level, axis) beside
            // the double PkCDE value. All four carry the same suffix so they can be matched up.
            m_sresAvgPkCDECodeIndex_pilot = m_data.SafeGet<IIntParameter>(" AvgPkCDECodeIndex_pilot ");
            m_sresAvgPkCDECodeLevel_pilot = m_data.SafeGet<IIntParameter>(" AvgPkCDECodeLevel_pilot ");
            m_sresAvgPkCDECodeAxis_pilot = m_data.SafeGet<IIntParameter>(" AvgPkCDECodeAxis_pilot ");
            m_sresAvgMaxChTimingOffset_pilot = m_data.SafeGet<IDoubleParameter>(" AvgMaxChTimingOffset_pilot ");
            m_sresAvgMaxChPhaseOffset_pilot = m_data.SafeGet<IDoubleParameter>(" AvgMaxChPhaseOffset_pilot ");

            // The MAC Avg group has the same fourteen-field layout and types as pilot, with the
            // _MAC suffix.
            m_sresAvgEvmRms_MAC = m_data.SafeGet<IDoubleParameter>(" AvgEvmRms_MAC ");
            m_sresAvgEvmPeak_MAC = m_data.SafeGet<IDoubleParameter>(" AvgEvmPeak_MAC ");
            m_sresAvgMagError_MAC = m_data.SafeGet<IDoubleParameter>(" AvgMagError_MAC ");
            m_sresAvgPhaseError_MAC = m_data.SafeGet<IDoubleParameter>(" AvgPhaseError_MAC ");
            m_sresAvgIqOffset_MAC = m_data.SafeGet<IRelativeAmplitudeParameter>(" AvgIqOffset_MAC ");
            m_sresAvgFrequencyError_MAC = m_data.SafeGet<IFrequencyParameter>(" AvgFrequencyError_MAC ");
            m_sresAvgRho_MAC = m_data.SafeGet<IDoubleParameter>(" AvgRho_MAC ");
            m_sresAvgTimeOffset_MAC = m_data.SafeGet<IDoubleParameter>(" AvgTimeOffset_MAC ");
            m_sresAvgPkCDE_MAC = m_data.SafeGet<IDoubleParameter>(" AvgPkCDE_MAC ");
            m_sresAvgPkCDECodeIndex_MAC = m_data.SafeGet<IIntParameter>(" AvgPkCDECodeIndex_MAC ");
            m_sresAvgPkCDECodeLevel_MAC = m_data.SafeGet<IIntParameter>(" AvgPkCDECodeLevel_MAC ");
            m_sresAvgPkCDECodeAxis_MAC = m_data.SafeGet<IIntParameter>(" AvgPkCDECodeAxis_MAC ");
            m_sresAvgMaxChTimingOffset_MAC = m_data.SafeGet<IDoubleParameter>(" AvgMaxChTimingOffset_MAC ");
            m_sresAvgMaxChPhaseOffset_MAC = m_data.SafeGet<IDoubleParameter>(" AvgMaxChPhaseOffset_MAC ");

            // The data Avg group has the same fourteen-field layout, with the _data suffix.
            m_sresAvgEvmRms_data = m_data.SafeGet<IDoubleParameter>(" AvgEvmRms_data ");
            m_sresAvgEvmPeak_data = m_data.SafeGet<IDoubleParameter>(" AvgEvmPeak_data ");
            m_sresAvgMagError_data = m_data.SafeGet<IDoubleParameter>(" AvgMagError_data ");
            m_sresAvgPhaseError_data = m_data.SafeGet<IDoubleParameter>(" AvgPhaseError_data ");
            m_sresAvgIqOffset_data = m_data.SafeGet<IRelativeAmplitudeParameter>(" AvgIqOffset_data ");
            m_sresAvgFrequencyError_data = m_data.SafeGet<IFrequencyParameter>(" AvgFrequencyError_data ");
            m_sresAvgRho_data = m_data.SafeGet<IDoubleParameter>(" AvgRho_data ");
            m_sresAvgTimeOffset_data = m_data.SafeGet<IDoubleParameter>(" AvgTimeOffset_data ");
            m_sresAvgPkCDE_data = m_data.SafeGet<IDoubleParameter>(" AvgPkCDE_data ");
            m_sresAvgPkCDECodeIndex_data = m_data.SafeGet<IIntParameter>(" AvgPkCDECodeIndex_data ");
            m_sresAvgPkCDECodeLevel_data = m_data.SafeGet<IIntParameter>(" AvgPkCDECodeLevel_data ");
            m_sresAvgPkCDECodeAxis_data = m_data.SafeGet<IIntParameter>(" AvgPkCDECodeAxis_data ");
            m_sresAvgMaxChTimingOffset_data = m_data.SafeGet<IDoubleParameter>(" AvgMaxChTimingOffset_data ");
            m_sresAvgMaxChPhaseOffset_data = m_data.SafeGet<IDoubleParameter>(" AvgMaxChPhaseOffset_data ");

            // The preamble Avg group has the same fourteen-field layout, with the _preamble
            // suffix.
            m_sresAvgEvmRms_preamble = m_data.SafeGet<IDoubleParameter>(" AvgEvmRms_preamble ");
            m_sresAvgEvmPeak_preamble = m_data.SafeGet<IDoubleParameter>(" AvgEvmPeak_preamble ");
            m_sresAvgMagError_preamble = m_data.SafeGet<IDoubleParameter>(" AvgMagError_preamble ");
            m_sresAvgPhaseError_preamble = m_data.SafeGet<IDoubleParameter>(" AvgPhaseError_preamble ");
            m_sresAvgIqOffset_preamble = m_data.SafeGet<IRelativeAmplitudeParameter>(" AvgIqOffset_preamble ");
            m_sresAvgFrequencyError_preamble = m_data.SafeGet<IFrequencyParameter>(" AvgFrequencyError_preamble ");
            m_sresAvgRho_preamble = m_data.SafeGet<IDoubleParameter>(" AvgRho_preamble ");
            m_sresAvgTimeOffset_preamble = m_data.SafeGet<IDoubleParameter>(" AvgTimeOffset_preamble ");
            m_sresAvgPkCDE_preamble = m_data.SafeGet<IDoubleParameter>(" AvgPkCDE_preamble ");
            m_sresAvgPkCDECodeIndex_preamble = m_data.SafeGet<IIntParameter>(" AvgPkCDECodeIndex_preamble ");
            m_sresAvgPkCDECodeLevel_preamble = m_data.SafeGet<IIntParameter>(" AvgPkCDECodeLevel_preamble ");
            m_sresAvgPkCDECodeAxis_preamble = m_data.SafeGet<IIntParameter>(" AvgPkCDECodeAxis_preamble ");
            m_sresAvgMaxChTimingOffset_preamble = m_data.SafeGet<IDoubleParameter>(" AvgMaxChTimingOffset_preamble ");
            m_sresAvgMaxChPhaseOffset_preamble = m_data.SafeGet<IDoubleParameter>(" AvgMaxChPhaseOffset_preamble ");

            // The all1 and all2 Avg groups hold only the first eight of those quantities, ending
            // at time offset. They have no peak CDE fields and no max channel offsets.
            m_sresAvgEvmRms_all1 = m_data.SafeGet<IDoubleParameter>(" AvgEvmRms_all1 ");
            m_sresAvgEvmPeak_all1 = m_data.SafeGet<IDoubleParameter>(" AvgEvmPeak_all1 ");
            m_sresAvgMagError_all1 = m_data.SafeGet<IDoubleParameter>(" AvgMagError_all1 ");
            m_sresAvgPhaseError_all1 = m_data.SafeGet<IDoubleParameter>(" AvgPhaseError_all1 ");
            m_sresAvgIqOffset_all1 = m_data.SafeGet<IRelativeAmplitudeParameter>(" AvgIqOffset_all1 ");
            m_sresAvgFrequencyError_all1 = m_data.SafeGet<IFrequencyParameter>(" AvgFrequencyError_all1 ");
            m_sresAvgRho_all1 = m_data.SafeGet<IDoubleParameter>(" AvgRho_all1 ");
            m_sresAvgTimeOffset_all1 = m_data.SafeGet<IDoubleParameter>(" AvgTimeOffset_all1 ");

            m_sresAvgEvmRms_all2 = m_data.SafeGet<IDoubleParameter>(" AvgEvmRms_all2 ");
            m_sresAvgEvmPeak_all2 = m_data.SafeGet<IDoubleParameter>(" AvgEvmPeak_all2 ");
            m_sresAvgMagError_all2 = m_data.SafeGet<IDoubleParameter>(" AvgMagError_all2 ");
            m_sresAvgPhaseError_all2 = m_data.SafeGet<IDoubleParameter>(" AvgPhaseError_all2 ");
            m_sresAvgIqOffset_all2 = m_data.SafeGet<IRelativeAmplitudeParameter>(" AvgIqOffset_all2 ");
            m_sresAvgFrequencyError_all2 = m_data.SafeGet<IFrequencyParameter>(" AvgFrequencyError_all2 ");
            m_sresAvgRho_all2 = m_data.SafeGet<IDoubleParameter>(" AvgRho_all2 ");
            m_sresAvgTimeOffset_all2 = m_data.SafeGet<IDoubleParameter>(" AvgTimeOffset_all2 ");

            // Power extremes for the Avg kind come in three sets: max MAC inactive, max data
            // active and min data active. Each set is a double power followed by integer level,
            // index and axis. The PkHold and Slot blocks repeat this twelve-field layout.
            m_sresAvgMaxMacInactivePower = m_data.SafeGet<IDoubleParameter>(" AvgMaxMacInactivePower ");
            m_sresAvgMaxMacInactiveLevel = m_data.SafeGet<IIntParameter>(" AvgMaxMacInactiveLevel ");
            m_sresAvgMaxMacInactiveIndex = m_data.SafeGet<IIntParameter>(" AvgMaxMacInactiveIndex ");
            m_sresAvgMaxMacInactiveAxis = m_data.SafeGet<IIntParameter>(" AvgMaxMacInactiveAxis ");
            m_sresAvgMaxDataActivePower = m_data.SafeGet<IDoubleParameter>(" AvgMaxDataActivePower ");
            m_sresAvgMaxDataActiveLevel = m_data.SafeGet<IIntParameter>(" AvgMaxDataActiveLevel ");
            m_sresAvgMaxDataActiveIndex = m_data.SafeGet<IIntParameter>(" AvgMaxDataActiveIndex ");
            m_sresAvgMaxDataActiveAxis = m_data.SafeGet<IIntParameter>(" AvgMaxDataActiveAxis ");
            m_sresAvgMinDataActivePower = m_data.SafeGet<IDoubleParameter>(" AvgMinDataActivePower ");
            m_sresAvgMinDataActiveLevel = m_data.SafeGet<IIntParameter>(" AvgMinDataActiveLevel ");
            m_sresAvgMinDataActiveIndex = m_data.SafeGet<IIntParameter>(" AvgMinDataActiveIndex ");
            m_sresAvgMinDataActiveAxis = m_data.SafeGet<IIntParameter>(" AvgMinDataActiveAxis ");

            // PkHold groups mirror the Avg groups field for field. Pilot, MAC, data and preamble
            // have fourteen each, all1 and all2 have eight each, and the disp group further down
            // has fourteen.
            m_sresPkHoldEvmRms_pilot = m_data.SafeGet<IDoubleParameter>(" PkHoldEvmRms_pilot ");
            m_sresPkHoldEvmPeak_pilot = m_data.SafeGet<IDoubleParameter>(" PkHoldEvmPeak_pilot ");
            m_sresPkHoldMagError_pilot = m_data.SafeGet<IDoubleParameter>(" PkHoldMagError_pilot ");
            m_sresPkHoldPhaseError_pilot = m_data.SafeGet<IDoubleParameter>(" PkHoldPhaseError_pilot ");
            m_sresPkHoldIqOffset_pilot = m_data.SafeGet<IRelativeAmplitudeParameter>(" PkHoldIqOffset_pilot ");
            m_sresPkHoldFrequencyError_pilot = m_data.SafeGet<IFrequencyParameter>(" PkHoldFrequencyError_pilot ");
            m_sresPkHoldRho_pilot = m_data.SafeGet<IDoubleParameter>(" PkHoldRho_pilot ");
            m_sresPkHoldTimeOffset_pilot = m_data.SafeGet<IDoubleParameter>(" PkHoldTimeOffset_pilot ");
            m_sresPkHoldPkCDE_pilot = m_data.SafeGet<IDoubleParameter>(" PkHoldPkCDE_pilot ");
            m_sresPkHoldPkCDECodeIndex_pilot = m_data.SafeGet<IIntParameter>(" PkHoldPkCDECodeIndex_pilot ");
            m_sresPkHoldPkCDECodeLevel_pilot = m_data.SafeGet<IIntParameter>(" PkHoldPkCDECodeLevel_pilot ");
            m_sresPkHoldPkCDECodeAxis_pilot = m_data.SafeGet<IIntParameter>(" PkHoldPkCDECodeAxis_pilot ");
            m_sresPkHoldMaxChTimingOffset_pilot = m_data.SafeGet<IDoubleParameter>(" PkHoldMaxChTimingOffset_pilot ");
            m_sresPkHoldMaxChPhaseOffset_pilot = m_data.SafeGet<IDoubleParameter>(" PkHoldMaxChPhaseOffset_pilot ");

            // The MAC PkHold group has the fourteen-field layout, matching its Avg counterpart.
            m_sresPkHoldEvmRms_MAC = m_data.SafeGet<IDoubleParameter>(" PkHoldEvmRms_MAC ");
            m_sresPkHoldEvmPeak_MAC = m_data.SafeGet<IDoubleParameter>(" PkHoldEvmPeak_MAC ");
            m_sresPkHoldMagError_MAC = m_data.SafeGet<IDoubleParameter>(" PkHoldMagError_MAC ");
            m_sresPkHoldPhaseError_MAC = m_data.SafeGet<IDoubleParameter>(" PkHoldPhaseError_MAC ");
            m_sresPkHoldIqOffset_MAC = m_data.SafeGet<IRelativeAmplitudeParameter>(" PkHoldIqOffset_MAC ");
            m_sresPkHoldFrequencyError_MAC = m_data.SafeGet<IFrequencyParameter>(" PkHoldFrequencyError_MAC ");
            m_sresPkHoldRho_MAC = m_data.SafeGet<IDoubleParameter>(" PkHoldRho_MAC ");
            m_sresPkHoldTimeOffset_MAC = m_data.SafeGet<IDoubleParameter>(" PkHoldTimeOffset_MAC ");
            m_sresPkHoldPkCDE_MAC = m_data.SafeGet<IDoubleParameter>(" PkHoldPkCDE_MAC ");
            m_sresPkHoldPkCDECodeIndex_MAC = m_data.SafeGet<IIntParameter>(" PkHoldPkCDECodeIndex_MAC ");
            m_sresPkHoldPkCDECodeLevel_MAC = m_data.SafeGet<IIntParameter>(" PkHoldPkCDECodeLevel_MAC ");
            m_sresPkHoldPkCDECodeAxis_MAC = m_data.SafeGet<IIntParameter>(" PkHoldPkCDECodeAxis_MAC ");
            m_sresPkHoldMaxChTimingOffset_MAC = m_data.SafeGet<IDoubleParameter>(" PkHoldMaxChTimingOffset_MAC ");
            m_sresPkHoldMaxChPhaseOffset_MAC = m_data.SafeGet<IDoubleParameter>(" PkHoldMaxChPhaseOffset_MAC ");

            // The data PkHold group has the fourteen-field layout.
            m_sresPkHoldEvmRms_data = m_data.SafeGet<IDoubleParameter>(" PkHoldEvmRms_data ");
            m_sresPkHoldEvmPeak_data = m_data.SafeGet<IDoubleParameter>(" PkHoldEvmPeak_data ");
            m_sresPkHoldMagError_data = m_data.SafeGet<IDoubleParameter>(" PkHoldMagError_data ");
            m_sresPkHoldPhaseError_data = m_data.SafeGet<IDoubleParameter>(" PkHoldPhaseError_data ");
            m_sresPkHoldIqOffset_data = m_data.SafeGet<IRelativeAmplitudeParameter>(" PkHoldIqOffset_data ");
            m_sresPkHoldFrequencyError_data = m_data.SafeGet<IFrequencyParameter>(" PkHoldFrequencyError_data ");
            m_sresPkHoldRho_data = m_data.SafeGet<IDoubleParameter>(" PkHoldRho_data ");
            m_sresPkHoldTimeOffset_data = m_data.SafeGet<IDoubleParameter>(" PkHoldTimeOffset_data ");
            m_sresPkHoldPkCDE_data = m_data.SafeGet<IDoubleParameter>(" PkHoldPkCDE_data ");
            m_sresPkHoldPkCDECodeIndex_data = m_data.SafeGet<IIntParameter>(" PkHoldPkCDECodeIndex_data ");
            m_sresPkHoldPkCDECodeLevel_data = m_data.SafeGet<IIntParameter>(" PkHoldPkCDECodeLevel_data ");
            m_sresPkHoldPkCDECodeAxis_data = m_data.SafeGet<IIntParameter>(" PkHoldPkCDECodeAxis_data ");
            m_sresPkHoldMaxChTimingOffset_data = m_data.SafeGet<IDoubleParameter>(" PkHoldMaxChTimingOffset_data ");
            m_sresPkHoldMaxChPhaseOffset_data = m_data.SafeGet<IDoubleParameter>(" PkHoldMaxChPhaseOffset_data ");

            // The preamble PkHold group has the fourteen-field layout.
            m_sresPkHoldEvmRms_preamble = m_data.SafeGet<IDoubleParameter>(" PkHoldEvmRms_preamble ");
            m_sresPkHoldEvmPeak_preamble = m_data.SafeGet<IDoubleParameter>(" PkHoldEvmPeak_preamble ");
            m_sresPkHoldMagError_preamble = m_data.SafeGet<IDoubleParameter>(" PkHoldMagError_preamble ");
            m_sresPkHoldPhaseError_preamble = m_data.SafeGet<IDoubleParameter>(" PkHoldPhaseError_preamble ");
            m_sresPkHoldIqOffset_preamble = m_data.SafeGet<IRelativeAmplitudeParameter>(" PkHoldIqOffset_preamble ");
            m_sresPkHoldFrequencyError_preamble = m_data.SafeGet<IFrequencyParameter>(" PkHoldFrequencyError_preamble ");
            m_sresPkHoldRho_preamble = m_data.SafeGet<IDoubleParameter>(" PkHoldRho_preamble ");
            m_sresPkHoldTimeOffset_preamble = m_data.SafeGet<IDoubleParameter>(" PkHoldTimeOffset_preamble ");
            m_sresPkHoldPkCDE_preamble = m_data.SafeGet<IDoubleParameter>(" PkHoldPkCDE_preamble ");
            m_sresPkHoldPkCDECodeIndex_preamble = m_data.SafeGet<IIntParameter>(" PkHoldPkCDECodeIndex_preamble ");
            m_sresPkHoldPkCDECodeLevel_preamble = m_data.SafeGet<IIntParameter>(" PkHoldPkCDECodeLevel_preamble ");
            m_sresPkHoldPkCDECodeAxis_preamble = m_data.SafeGet<IIntParameter>(" PkHoldPkCDECodeAxis_preamble ");
            m_sresPkHoldMaxChTimingOffset_preamble = m_data.SafeGet<IDoubleParameter>(" PkHoldMaxChTimingOffset_preamble ");
            m_sresPkHoldMaxChPhaseOffset_preamble = m_data.SafeGet<IDoubleParameter>(" PkHoldMaxChPhaseOffset_preamble ");

            // The PkHold all1 and all2 groups use the eight-field layout ending at time offset.
            m_sresPkHoldEvmRms_all1 = m_data.SafeGet<IDoubleParameter>(" PkHoldEvmRms_all1 ");
            m_sresPkHoldEvmPeak_all1 = m_data.SafeGet<IDoubleParameter>(" PkHoldEvmPeak_all1 ");
            m_sresPkHoldMagError_all1 = m_data.SafeGet<IDoubleParameter>(" PkHoldMagError_all1 ");
            m_sresPkHoldPhaseError_all1 = m_data.SafeGet<IDoubleParameter>(" PkHoldPhaseError_all1 ");
            m_sresPkHoldIqOffset_all1 = m_data.SafeGet<IRelativeAmplitudeParameter>(" PkHoldIqOffset_all1 ");
            m_sresPkHoldFrequencyError_all1 = m_data.SafeGet<IFrequencyParameter>(" PkHoldFrequencyError_all1 ");
            m_sresPkHoldRho_all1 = m_data.SafeGet<IDoubleParameter>(" PkHoldRho_all1 ");
            m_sresPkHoldTimeOffset_all1 = m_data.SafeGet<IDoubleParameter>(" PkHoldTimeOffset_all1 ");

            m_sresPkHoldEvmRms_all2 = m_data.SafeGet<IDoubleParameter>(" PkHoldEvmRms_all2 ");
            m_sresPkHoldEvmPeak_all2 = m_data.SafeGet<IDoubleParameter>(" PkHoldEvmPeak_all2 ");
            m_sresPkHoldMagError_all2 = m_data.SafeGet<IDoubleParameter>(" PkHoldMagError_all2 ");
            m_sresPkHoldPhaseError_all2 = m_data.SafeGet<IDoubleParameter>(" PkHoldPhaseError_all2 ");
            m_sresPkHoldIqOffset_all2 = m_data.SafeGet<IRelativeAmplitudeParameter>(" PkHoldIqOffset_all2 ");
            m_sresPkHoldFrequencyError_all2 = m_data.SafeGet<IFrequencyParameter>(" PkHoldFrequencyError_all2 ");
            m_sresPkHoldRho_all2 = m_data.SafeGet<IDoubleParameter>(" PkHoldRho_all2 ");
            m_sresPkHoldTimeOffset_all2 = m_data.SafeGet<IDoubleParameter>(" PkHoldTimeOffset_all2 ");

            // PkHold power extremes use the same twelve fields as the Avg block: a power double,
            // then level, index and axis integers for each of the three sets.
            m_sresPkHoldMaxMacInactivePower = m_data.SafeGet<IDoubleParameter>(" PkHoldMaxMacInactivePower ");
            m_sresPkHoldMaxMacInactiveLevel = m_data.SafeGet<IIntParameter>(" PkHoldMaxMacInactiveLevel ");
            m_sresPkHoldMaxMacInactiveIndex = m_data.SafeGet<IIntParameter>(" PkHoldMaxMacInactiveIndex ");
            m_sresPkHoldMaxMacInactiveAxis = m_data.SafeGet<IIntParameter>(" PkHoldMaxMacInactiveAxis ");
            m_sresPkHoldMaxDataActivePower = m_data.SafeGet<IDoubleParameter>(" PkHoldMaxDataActivePower ");
            m_sresPkHoldMaxDataActiveLevel = m_data.SafeGet<IIntParameter>(" PkHoldMaxDataActiveLevel ");
            m_sresPkHoldMaxDataActiveIndex = m_data.SafeGet<IIntParameter>(" PkHoldMaxDataActiveIndex ");
            m_sresPkHoldMaxDataActiveAxis = m_data.SafeGet<IIntParameter>(" PkHoldMaxDataActiveAxis ");
            m_sresPkHoldMinDataActivePower = m_data.SafeGet<IDoubleParameter>(" PkHoldMinDataActivePower ");
            m_sresPkHoldMinDataActiveLevel = m_data.SafeGet<IIntParameter>(" PkHoldMinDataActiveLevel ");
            m_sresPkHoldMinDataActiveIndex = m_data.SafeGet<IIntParameter>(" PkHoldMinDataActiveIndex ");
            m_sresPkHoldMinDataActiveAxis = m_data.SafeGet<IIntParameter>(" PkHoldMinDataActiveAxis ");

            // Slot groups do not share one layout. Pilot has thirteen fields: it adds an integer
            // active channel count before time offset and has no max channel timing or phase
            // offset.
            m_sresSlotEvmRms_pilot = m_data.SafeGet<IDoubleParameter>(" SlotEvmRms_pilot ");
            m_sresSlotEvmPeak_pilot = m_data.SafeGet<IDoubleParameter>(" SlotEvmPeak_pilot ");
            m_sresSlotMagError_pilot = m_data.SafeGet<IDoubleParameter>(" SlotMagError_pilot ");
            m_sresSlotPhaseError_pilot = m_data.SafeGet<IDoubleParameter>(" SlotPhaseError_pilot ");
            m_sresSlotIqOffset_pilot = m_data.SafeGet<IRelativeAmplitudeParameter>(" SlotIqOffset_pilot ");
            m_sresSlotFrequencyError_pilot = m_data.SafeGet<IFrequencyParameter>(" SlotFrequencyError_pilot ");
            m_sresSlotRho_pilot = m_data.SafeGet<IDoubleParameter>(" SlotRho_pilot ");
            m_sresSlotNumActiveCh_pilot = m_data.SafeGet<IIntParameter>(" SlotNumActiveCh_pilot ");
            m_sresSlotTimeOffset_pilot = m_data.SafeGet<IDoubleParameter>(" SlotTimeOffset_pilot ");
            m_sresSlotPkCDE_pilot = m_data.SafeGet<IDoubleParameter>(" SlotPkCDE_pilot ");
            m_sresSlotPkCDECodeIndex_pilot = m_data.SafeGet<IIntParameter>(" SlotPkCDECodeIndex_pilot ");
            m_sresSlotPkCDECodeLevel_pilot = m_data.SafeGet<IIntParameter>(" SlotPkCDECodeLevel_pilot ");
            m_sresSlotPkCDECodeAxis_pilot = m_data.SafeGet<IIntParameter>(" SlotPkCDECodeAxis_pilot ");

            // The MAC Slot group has fifteen fields: the pilot Slot layout plus the max channel
            // timing and phase offsets at the end.
            m_sresSlotEvmRms_MAC = m_data.SafeGet<IDoubleParameter>(" SlotEvmRms_MAC ");
            m_sresSlotEvmPeak_MAC = m_data.SafeGet<IDoubleParameter>(" SlotEvmPeak_MAC ");
            m_sresSlotMagError_MAC = m_data.SafeGet<IDoubleParameter>(" SlotMagError_MAC ");
            m_sresSlotPhaseError_MAC = m_data.SafeGet<IDoubleParameter>(" SlotPhaseError_MAC ");
            m_sresSlotIqOffset_MAC = m_data.SafeGet<IRelativeAmplitudeParameter>(" SlotIqOffset_MAC ");
            m_sresSlotFrequencyError_MAC = m_data.SafeGet<IFrequencyParameter>(" SlotFrequencyError_MAC ");
            m_sresSlotRho_MAC = m_data.SafeGet<IDoubleParameter>(" SlotRho_MAC ");
            m_sresSlotNumActiveCh_MAC = m_data.SafeGet<IIntParameter>(" SlotNumActiveCh_MAC ");
            m_sresSlotTimeOffset_MAC = m_data.SafeGet<IDoubleParameter>(" SlotTimeOffset_MAC ");
            m_sresSlotPkCDE_MAC = m_data.SafeGet<IDoubleParameter>(" SlotPkCDE_MAC ");
            m_sresSlotPkCDECodeIndex_MAC = m_data.SafeGet<IIntParameter>(" SlotPkCDECodeIndex_MAC ");
            m_sresSlotPkCDECodeLevel_MAC = m_data.SafeGet<IIntParameter>(" SlotPkCDECodeLevel_MAC ");
            m_sresSlotPkCDECodeAxis_MAC = m_data.SafeGet<IIntParameter>(" SlotPkCDECodeAxis_MAC ");
            m_sresSlotMaxChTimingOffset_MAC = m_data.SafeGet<IDoubleParameter>(" SlotMaxChTimingOffset_MAC ");
            m_sresSlotMaxChPhaseOffset_MAC = m_data.SafeGet<IDoubleParameter>(" SlotMaxChPhaseOffset_MAC ");

            // The data Slot group follows the MAC Slot layout and adds a sixteenth field after the
            // offsets.
            m_sresSlotEvmRms_data = m_data.SafeGet<IDoubleParameter>(" SlotEvmRms_data ");
            m_sresSlotEvmPeak_data = m_data.SafeGet<IDoubleParameter>(" SlotEvmPeak_data ");
            m_sresSlotMagError_data = m_data.SafeGet<IDoubleParameter>(" SlotMagError_data ");
            m_sresSlotPhaseError_data = m_data.SafeGet<IDoubleParameter>(" SlotPhaseError_data ");
            m_sresSlotIqOffset_data = m_data.SafeGet<IRelativeAmplitudeParameter>(" SlotIqOffset_data ");
            m_sresSlotFrequencyError_data = m_data.SafeGet<IFrequencyParameter>(" SlotFrequencyError_data ");
            m_sresSlotRho_data = m_data.SafeGet<IDoubleParameter>(" SlotRho_data ");
            m_sresSlotNumActiveCh_data = m_data.SafeGet<IIntParameter>(" SlotNumActiveCh_data ");
            m_sresSlotTimeOffset_data = m_data.SafeGet<IDoubleParameter>(" SlotTimeOffset_data ");
            m_sresSlotPkCDE_data = m_data.SafeGet<IDoubleParameter>(" SlotPkCDE_data ");
            m_sresSlotPkCDECodeIndex_data = m_data.SafeGet<IIntParameter>(" SlotPkCDECodeIndex_data ");
            m_sresSlotPkCDECodeLevel_data = m_data.SafeGet<IIntParameter>(" SlotPkCDECodeLevel_data ");
            m_sresSlotPkCDECodeAxis_data = m_data.SafeGet<IIntParameter>(" SlotPkCDECodeAxis_data ");
            m_sresSlotMaxChTimingOffset_data = m_data.SafeGet<IDoubleParameter>(" SlotMaxChTimingOffset_data ");
            m_sresSlotMaxChPhaseOffset_data = m_data.SafeGet<IDoubleParameter>(" SlotMaxChPhaseOffset_data ");
            // Only the data Slot group has a modulation scheme field, and it is bound as an
            // integer.
            m_sresSlotModScheme_data = m_data.SafeGet<IIntParameter>(" SlotModScheme_data ");


            // The preamble Slot group has no max channel offsets. Instead it adds preamble length
            // and index as integers and places its active channel count last, giving fifteen
            // fields.
            m_sresSlotEvmRms_preamble = m_data.SafeGet<IDoubleParameter>(" SlotEvmRms_preamble ");
            m_sresSlotEvmPeak_preamble = m_data.SafeGet<IDoubleParameter>(" SlotEvmPeak_preamble ");
            m_sresSlotMagError_preamble = m_data.SafeGet<IDoubleParameter>(" SlotMagError_preamble ");
            m_sresSlotPhaseError_preamble = m_data.SafeGet<IDoubleParameter>(" SlotPhaseError_preamble ");
            m_sresSlotIqOffset_preamble = m_data.SafeGet<IRelativeAmplitudeParameter>(" SlotIqOffset_preamble ");
            m_sresSlotFrequencyError_preamble = m_data.SafeGet<IFrequencyParameter>(" SlotFrequencyError_preamble ");
            m_sresSlotRho_preamble = m_data.SafeGet<IDoubleParameter>(" SlotRho_preamble ");
            m_sresSlotTimeOffset_preamble = m_data.SafeGet<IDoubleParameter>(" SlotTimeOffset_preamble ");
            m_sresSlotPkCDE_preamble = m_data.SafeGet<IDoubleParameter>(" SlotPkCDE_preamble ");
            m_sresSlotPkCDECodeIndex_preamble = m_data.SafeGet<IIntParameter>(" SlotPkCDECodeIndex_preamble ");
            m_sresSlotPkCDECodeLevel_preamble = m_data.SafeGet<IIntParameter>(" SlotPkCDECodeLevel_preamble ");
            m_sresSlotPkCDECodeAxis_preamble = m_data.SafeGet<IIntParameter>(" SlotPkCDECodeAxis_preamble ");
            m_sresSlotPreambleLength = m_data.SafeGet<IIntParameter>(" SlotPreambleLength ");
            m_sresSlotPreambleIndex = m_data.SafeGet<IIntParameter>(" SlotPreambleIndex ");
            m_sresSlotNumActiveCh_preamble = m_data.SafeGet<IIntParameter>(" SlotNumActiveCh_preamble ");


            // The Slot all1 and all2 groups use the same eight-field layout as their Avg and
            // PkHold counterparts.
            m_sresSlotEvmRms_all1 = m_data.SafeGet<IDoubleParameter>(" SlotEvmRms_all1 ");
            m_sresSlotEvmPeak_all1 = m_data.SafeGet<IDoubleParameter>(" SlotEvmPeak_all1 ");
            m_sresSlotMagError_all1 = m_data.SafeGet<IDoubleParameter>(" SlotMagError_all1 ");
            m_sresSlotPhaseError_all1 = m_data.SafeGet<IDoubleParameter>(" SlotPhaseError_all1 ");
            m_sresSlotIqOffset_all1 = m_data.SafeGet<IRelativeAmplitudeParameter>(" SlotIqOffset_all1 ");
            m_sresSlotFrequencyError_all1 = m_data.SafeGet<IFrequencyParameter>(" SlotFrequencyError_all1 ");
            m_sresSlotRho_all1 = m_data.SafeGet<IDoubleParameter>(" SlotRho_all1 ");
            m_sresSlotTimeOffset_all1 = m_data.SafeGet<IDoubleParameter>(" SlotTimeOffset_all1 ");

            m_sresSlotEvmRms_all2 = m_data.SafeGet<IDoubleParameter>(" SlotEvmRms_all2 ");
            m_sresSlotEvmPeak_all2 = m_data.SafeGet<IDoubleParameter>(" SlotEvmPeak_all2 ");
            m_sresSlotMagError_all2 = m_data.SafeGet<IDoubleParameter>(" SlotMagError_all2 ");
            m_sresSlotPhaseError_all2 = m_data.SafeGet<IDoubleParameter>(" SlotPhaseError_all2 ");
            m_sresSlotIqOffset_all2 = m_data.SafeGet<IRelativeAmplitudeParameter>(" SlotIqOffset_all2 ");
            m_sresSlotFrequencyError_all2 = m_data.SafeGet<IFrequencyParameter>(" SlotFrequencyError_all2 ");
            m_sresSlotRho_all2 = m_data.SafeGet<IDoubleParameter>(" SlotRho_all2 ");
            m_sresSlotTimeOffset_all2 = m_data.SafeGet<IDoubleParameter>(" SlotTimeOffset_all2 ");

            // Slot power extremes repeat the twelve-field layout used in the Avg and PkHold
            // blocks.
            m_sresSlotMaxMacInactivePower = m_data.SafeGet<IDoubleParameter>(" SlotMaxMacInactivePower ");
            m_sresSlotMaxMacInactiveLevel = m_data.SafeGet<IIntParameter>(" SlotMaxMacInactiveLevel ");
            m_sresSlotMaxMacInactiveIndex = m_data.SafeGet<IIntParameter>(" SlotMaxMacInactiveIndex ");
            m_sresSlotMaxMacInactiveAxis = m_data.SafeGet<IIntParameter>(" SlotMaxMacInactiveAxis ");
            m_sresSlotMaxDataActivePower = m_data.SafeGet<IDoubleParameter>(" SlotMaxDataActivePower ");
            m_sresSlotMaxDataActiveLevel = m_data.SafeGet<IIntParameter>(" SlotMaxDataActiveLevel ");
            m_sresSlotMaxDataActiveIndex = m_data.SafeGet<IIntParameter>(" SlotMaxDataActiveIndex ");
            m_sresSlotMaxDataActiveAxis = m_data.SafeGet<IIntParameter>(" SlotMaxDataActiveAxis ");
            m_sresSlotMinDataActivePower = m_data.SafeGet<IDoubleParameter>(" SlotMinDataActivePower ");
            m_sresSlotMinDataActiveLevel = m_data.SafeGet<IIntParameter>(" SlotMinDataActiveLevel ");
            m_sresSlotMinDataActiveIndex = m_data.SafeGet<IIntParameter>(" SlotMinDataActiveIndex ");
            m_sresSlotMinDataActiveAxis = m_data.SafeGet<IIntParameter>(" SlotMinDataActiveAxis ");

            // Latest-value integers cover active channel counts for the four channel suffixes plus
            // the preamble length and the preamble MAC index. None of them has an Avg, PkHold or
            // Slot counterpart in this method.
            m_sresLatestNumActiveCh_pilot = m_data.SafeGet<IIntParameter>(" LatestNumActiveCh_pilot ");
            m_sresLatestNumActiveCh_MAC = m_data.SafeGet<IIntParameter>(" LatestNumActiveCh_MAC ");
            m_sresLatestNumActiveCh_data = m_data.SafeGet<IIntParameter>(" LatestNumActiveCh_data ");
            m_sresLatestNumActiveCh_preamble = m_data.SafeGet<IIntParameter>(" LatestNumActiveCh_preamble ");
            m_sresLatestPreambleLen = m_data.SafeGet<IIntParameter>(" LatestPreambleLen ");
            m_sresLatestPreambleMacIndex = m_data.SafeGet<IIntParameter>(" LatestPreambleMacIndex ");

            // The Avg display group uses the fourteen-field Avg layout with the _disp suffix.
            m_sresAvgEvmRms_disp = m_data.SafeGet<IDoubleParameter>(" AvgEvmRms_disp ");
            m_sresAvgEvmPeak_disp = m_data.SafeGet<IDoubleParameter>(" AvgEvmPeak_disp ");
            m_sresAvgMagError_disp = m_data.SafeGet<IDoubleParameter>(" AvgMagError_disp ");
            m_sresAvgPhaseError_disp = m_data.SafeGet<IDoubleParameter>(" AvgPhaseError_disp ");
            m_sresAvgIqOffset_disp = m_data.SafeGet<IRelativeAmplitudeParameter>(" AvgIqOffset_disp ");
            m_sresAvgFrequencyError_disp = m_data.SafeGet<IFrequencyParameter>(" AvgFrequencyError_disp ");
            m_sresAvgRho_disp = m_data.SafeGet<IDoubleParameter>(" AvgRho_disp ");
            m_sresAvgTimeOffset_disp = m_data.SafeGet<IDoubleParameter>(" AvgTimeOffset_disp ");
            m_sresAvgPkCDE_disp = m_data.SafeGet<IDoubleParameter>(" AvgPkCDE_disp ");
            m_sresAvgPkCDECodeIndex_disp = m_data.SafeGet<IIntParameter>(" AvgPkCDECodeIndex_disp ");
            m_sresAvgPkCDECodeLevel_disp = m_data.SafeGet<IIntParameter>(" AvgPkCDECodeLevel_disp ");
            m_sresAvgPkCDECodeAxis_disp = m_data.SafeGet<IIntParameter>(" AvgPkCDECodeAxis_disp ");
            m_sresAvgMaxChTimingOffset_disp = m_data.SafeGet<IDoubleParameter>(" AvgMaxChTimingOffset_disp ");
            m_sresAvgMaxChPhaseOffset_disp = m_data.SafeGet<IDoubleParameter>(" AvgMaxChPhaseOffset_disp ");

            // The PkHold display group uses the same fourteen-field layout as the Avg display
            // group.
            m_sresPkHoldEvmRms_disp = m_data.SafeGet<IDoubleParameter>(" PkHoldEvmRms_disp ");
            m_sresPkHoldEvmPeak_disp = m_data.SafeGet<IDoubleParameter>(" PkHoldEvmPeak_disp ");
            m_sresPkHoldMagError_disp = m_data.SafeGet<IDoubleParameter>(" PkHoldMagError_disp ");
            m_sresPkHoldPhaseError_disp = m_data.SafeGet<IDoubleParameter>(" PkHoldPhaseError_disp ");
            m_sresPkHoldIqOffset_disp = m_data.SafeGet<IRelativeAmplitudeParameter>(" PkHoldIqOffset_disp ");
            m_sresPkHoldFrequencyError_disp = m_data.SafeGet<IFrequencyParameter>(" PkHoldFrequencyError_disp ");
            m_sresPkHoldRho_disp = m_data.SafeGet<IDoubleParameter>(" PkHoldRho_disp ");
            m_sresPkHoldTimeOffset_disp = m_data.SafeGet<IDoubleParameter>(" PkHoldTimeOffset_disp ");
            m_sresPkHoldPkCDE_disp = m_data.SafeGet<IDoubleParameter>(" PkHoldPkCDE_disp ");
            m_sresPkHoldPkCDECodeIndex_disp = m_data.SafeGet<IIntParameter>(" PkHoldPkCDECodeIndex_disp ");
            m_sresPkHoldPkCDECodeLevel_disp = m_data.SafeGet<IIntParameter>(" PkHoldPkCDECodeLevel_disp ");
            m_sresPkHoldPkCDECodeAxis_disp = m_data.SafeGet<IIntParameter>(" PkHoldPkCDECodeAxis_disp ");
            m_sresPkHoldMaxChTimingOffset_disp = m_data.SafeGet<IDoubleParameter>(" PkHoldMaxChTimingOffset_disp ");
            m_sresPkHoldMaxChPhaseOffset_disp = m_data.SafeGet<IDoubleParameter>(" PkHoldMaxChPhaseOffset_disp ");

            // The Slot display group has fourteen fields, in the Avg layout rather than the Slot
            // pilot layout. It includes the max channel offsets and has no active channel count
            // among them.
            m_sresSlotEvmRms_disp = m_data.SafeGet<IDoubleParameter>(" SlotEvmRms_disp ");
            m_sresSlotEvmPeak_disp = m_data.SafeGet<IDoubleParameter>(" SlotEvmPeak_disp ");
            m_sresSlotMagError_disp = m_data.SafeGet<IDoubleParameter>(" SlotMagError_disp ");
            m_sresSlotPhaseError_disp = m_data.SafeGet<IDoubleParameter>(" SlotPhaseError_disp ");
            m_sresSlotIqOffset_disp = m_data.SafeGet<IRelativeAmplitudeParameter>(" SlotIqOffset_disp ");
            m_sresSlotFrequencyError_disp = m_data.SafeGet<IFrequencyParameter>(" SlotFrequencyError_disp ");
            m_sresSlotRho_disp = m_data.SafeGet<IDoubleParameter>(" SlotRho_disp ");
            m_sresSlotTimeOffset_disp = m_data.SafeGet<IDoubleParameter>(" SlotTimeOffset_disp ");
            m_sresSlotPkCDE_disp = m_data.SafeGet<IDoubleParameter>(" SlotPkCDE_disp ");
            m_sresSlotPkCDECodeIndex_disp = m_data.SafeGet<IIntParameter>(" SlotPkCDECodeIndex_disp ");
            m_sresSlotPkCDECodeLevel_disp = m_data.SafeGet<IIntParameter>(" SlotPkCDECodeLevel_disp ");
            m_sresSlotPkCDECodeAxis_disp = m_data.SafeGet<IIntParameter>(" SlotPkCDECodeAxis_disp ");
            m_sresSlotMaxChTimingOffset_disp = m_data.SafeGet<IDoubleParameter>(" SlotMaxChTimingOffset_disp ");
            m_sresSlotMaxChPhaseOffset_disp = m_data.SafeGet<IDoubleParameter>(" SlotMaxChPhaseOffset_disp ");
            // Three slot-level values follow with unpadded keys: a boolean active state, an
            // integer active channel count for display and a double total power.
            m_sresSlotActiveState = m_data.SafeGet<IBooleanParameter>("SlotActiveState");
            m_sresSlotActChNum_disp = m_data.SafeGet<IIntParameter>("SlotActiveChannelNum_disp");
            m_sresSlotTotalPower = m_data.SafeGet<IDoubleParameter>("SlotTotalPower");

            m_IPolarVector = m_data.SafeGet<SAListParameter<double>>(" IPolarVector ");
            m_QPolarVector = m_data.SafeGet<SAListParameter<double>>(" QPolarVector ");
            m_IFullPolarVector = m_data.SafeGet<SAListParameter<double>>(" I Full Polar Vector ");
            m_QFullPolarVector = m_data.SafeGet<SAListParameter<double>>(" Q Polar Vector ");

            // The final block binds display and chip settings with unpadded keys. The pass/fail
            // result is a boolean, IQ chips and chip offset are integers, and interpolation,
            // 45-degree rotation, full vector and chip descrambling are on/off switches.
            m_PassFail = m_data.SafeGet<IBooleanParameter>("EVDO EVM Pass/Fail Result");
            m_IqChips = m_data.SafeGet<IIntParameter>("RhoCdma1xev_Disp_IQ Chips");
            m_ChipOffset = m_data.SafeGet<IIntParameter>("RhoCdma1xev_Disp_Chip Offset");
            m_Interpolation = m_data.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_Interpolation");
            m_FortyfiveDegRot = m_data.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_Rot 45 degree");
            m_FullVector = m_data.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_Full Vector");
            m_ChipDescrambling = m_data.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_Chip Descrambling");
            // Points per Chip is an integer setting whose key has no measurement prefix, like the
            // averaging settings at the start of the method.
            m_PointsPerChip = m_data.SafeGet<IIntParameter>("Points per Chip");
        }
        #endregion
    }
}
