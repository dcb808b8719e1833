/*
 * Defines dependency nodes for the WLAN measurement. WlanEvmAbortRestartDepInfo owns no parameter.
 * It lists a long set of setup nodes as superiors, and on every Adjust it sets the "DirtyMarker"
 * flag and aborts and restarts the measurement. SemEnableDepInfo and ObwEnableDepInfo link the two
 * FFT enables so that turning OBW on also turns SEM on. fftSemSpanForTwo80MDepInfo derives the FFT
 * SEM span from the two segment carrier frequencies, but only under the Mode_11ac_80P80M and
 * Mode_11ax_80P80M standards.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.Types;

// ****************************************
// All depends required by WLAN Err measurement need to be put into this file first
// If the file grows big enough, it could be saperate to multiple files in the future
// ****************************************

namespace BriroDor.Measurements.WlanEvm
{
    /// <summary>
    /// convert GeneralWlanChangeDepInfo to when to call AbortAndRestart
    /// </summary>
    class WlanEvmAbortRestartDepInfo : DependencyInfo
    {

        /// <summary>
        /// Measurement that every Adjust aborts and restarts. It is set once in the constructor.
        /// </summary>
        private IMeasurement m_theMeas;
        /// <summary>
        /// Dictionary from which the DirtyMarker flag is looked up on each Adjust.
        /// </summary>
        private IDataDictionary m_data;
        // we can simply copy all of superior from GeneralWLANChangeDepInfo
        private static Type[] superiors = new Type[]{ 
            typeof(TriggerRestartDepInfo),
            typeof(CenterFreqDepInfo),
            typeof(InfoBWDepInfo),
            typeof(ExtGainPreampDepInfo),
            typeof(AverageStateDepInfo),
            typeof(AverageModeDepInfo),
            typeof(AverageNumberDepInfo),
            typeof(IfGainAutoManDepInfo),
            typeof(EvmIfGainLevelDepInfo),
            typeof(IfGainValueDepInfo),
            typeof(InternalPreampOnOffDepInfo),
            typeof(InternalPreampBandDepInfo),
            typeof(PreSelectAdjustDepInfo),
            typeof(RefOscDepInfo),
            typeof(ExtFreqRefDepInfo),
            typeof(WlanModeSetupRadioStdDepInfo),
            typeof(WlanModeSetupRadioStdAutoDetectionDepInfo),
            typeof(ModFormatDepInfo),
            typeof(ModFormat11agDepInfo),
            typeof(ModFormatDsssOfdmDepInfo),
            typeof(ModFormat11bgDepInfo),
            typeof(ModFormat11n20MDepInfo),
            typeof(ModFormat11n40MDepInfo),
            typeof(ModFormat11ac20MDepInfo),
            typeof(ModFormat11ac40MDepInfo),
            typeof(ModFormat11ac80MDepInfo),
            typeof(ModFormat11ac160MDepInfo),
            typeof(ModFormat11acTwo80MDepInfo),
            typeof(ModFormat11ah1MDepInfo),
            typeof(ModFormat11ah2MDepInfo),
            typeof(ModFormat11ah4MDepInfo),
            typeof(ModFormat11ah8MDepInfo),
            typeof(ModFormat11ah16MDepInfo),
            typeof(ModFormat11p10MDepInfo),
            typeof(ModFormat11p5MDepInfo),
            typeof(ModFormat11af6MDepInfo),
            typeof(ModFormat11af7MDepInfo),
            typeof(ModFormat11af8MDepInfo),
            typeof(GuardIntvl11agDepInfo),
            typeof(GuardIntvlDsssOfdmDepInfo),
            typeof(GuardIntvl11n20MDepInfo),
            typeof(GuardIntvl11n40MDepInfo),
            typeof(GuardIntvl11ac20MDepInfo),
            typeof(GuardIntvl11ac40MDepInfo),
            typeof(GuardIntvl11ac80MDepInfo),
            typeof(GuardIntvl11ac160MDepInfo),
            typeof(GuardIntvl11acTwo80MDepInfo),
            typeof(GuardIntvl11ax20MDepInfo),
            typeof(GuardIntvl11ax40MDepInfo),
            typeof(GuardIntvl11ax80MDepInfo),
            typeof(GuardIntvl11ax160MDepInfo),
            typeof(GuardIntvl11axTwo80MDepInfo),
            typeof(GuardIntvl11ah1MDepInfo),
            typeof(GuardIntvl11ah2MDepInfo),
            typeof(GuardIntvl11ah4MDepInfo),
            typeof(GuardIntvl11ah8MDepInfo),
            typeof(GuardIntvl11ah16MDepInfo),
            typeof(GuardIntvl11p10MDepInfo),
            typeof(GuardIntvl11p5MDepInfo),
            typeof(GuardIntvl11af6MDepInfo),
            typeof(GuardIntvl11af7MDepInfo),
            typeof(GuardIntvl11af8MDepInfo),
            typeof(OtherGuardIntvl11agDepInfo),
            typeof(OtherGuardIntvlDsssOfdmDepInfo),
            typeof(OtherGuardIntvl11n20MDepInfo),
            typeof(OtherGuardIntvl11n40MDepInfo),
            typeof(OtherGuardIntvl11ac20MDepInfo),
            typeof(OtherGuardIntvl11ac40MDepInfo),
            typeof(OtherGuardIntvl11ac80MDepInfo),
            typeof(OtherGuardIntvl11ac160MDepInfo),
            typeof(OtherGuardIntvl11acTwo80MDepInfo),
            typeof(OtherGuardIntvl11ah1MDepInfo),
            typeof(OtherGuardIntvl11ah2MDepInfo),
            typeof(OtherGuardIntvl11ah4MDepInfo),
            typeof(OtherGuardIntvl11ah8MDepInfo),
            typeof(OtherGuardIntvl11ah16MDepInfo),
            typeof(OtherGuardIntvl11p10MDepInfo),
            typeof(OtherGuardIntvl11p5MDepInfo),
            typeof(OtherGuardIntvl11af6MDepInfo),
            typeof(OtherGuardIntvl11af7MDepInfo),
            typeof(OtherGuardIntvl11af8MDepInfo),
            typeof(SubCarrSpacing11agDepInfo),
            typeof(SubCarrSpacingDsssOfdmDepInfo),
            typeof(SubCarrSpacing11n20MDepInfo),
            typeof(SubCarrSpacing11n40MDepInfo),
            typeof(SubCarrSpacing11ac20MDepInfo),
            typeof(SubCarrSpacing11ac40MDepInfo),
            typeof(SubCarrSpacing11ac80MDepInfo),
            typeof(SubCarrSpacing11ac160MDepInfo),
            typeof(SubCarrSpacing11acTwo80MDepInfo),
            typeof(SubCarrSpacing11ax20MDepInfo),
            typeof(SubCarrSpacing11ax40MDepInfo),
            typeof(SubCarrSpacing11ax80MDepInfo),
            typeof(SubCarrSpacing11ax160MDepInfo),
            typeof(SubCarrSpacing11axTwo80MDepInfo),
            typeof(HESubCarrSpacing11ax20MDepInfo),
            typeof(HESubCarrSpacing11ax40MDepInfo),
            typeof(HESubCarrSpacing11ax80MDepInfo),
            typeof(HESubCarrSpacing11ax160MDepInfo),
            typeof(HESubCarrSpacing11axTwo80MDepInfo),
            typeof(SubCarrSpacing11ah1MDepInfo),
            typeof(SubCarrSpacing11ah2MDepInfo),
            typeof(SubCarrSpacing11ah4MDepInfo),
            typeof(SubCarrSpacing11ah8MDepInfo),
            typeof(SubCarrSpacing11ah16MDepInfo),
            typeof(SubCarrSpacing11p10MDepInfo),
            typeof(SubCarrSpacing11p5MDepInfo),
            typeof(SubCarrSpacing11af6MDepInfo),
            typeof(SubCarrSpacing11af7MDepInfo),
            typeof(SubCarrSpacing11af8MDepInfo),
            typeof(HeLtfSize11ax20MDepInfo),
            typeof(HeLtfSize11ax40MDepInfo),
            typeof(HeLtfSize11ax80MDepInfo),
            typeof(HeLtfSize11ax160MDepInfo),
            typeof(HeLtfSize11axTwo80MDepInfo),
            typeof(SearchLenDepInfo),
            typeof(MeasIntervalDepInfo),
            typeof(MeasOffsetDepInfo),
            typeof(MaxResultLengthDepInfo),
            typeof(ResultLengthInDepInfo),
            typeof(ResultLengthInAutoDepInfo),
            typeof(GuardIntervalDepInfo),
            typeof(FromHtSigDepInfo),
            typeof(MeasFilterTypeDepInfo),
            typeof(AlphaBtDepInfo),
            typeof(RefFilterTypeDepInfo),
            typeof(FFTLengthDepInfo),
            typeof(SyncTrainingSeqDepInfo),
            typeof(MirrFreqStateDepInfo),
            typeof(ChipRateDepInfo),
            typeof(ClockAdjustDepInfo),
            typeof(EqFilterLenDepInfo),
            typeof(EqFilterStateDepInfo),
            typeof(IQCompensationDepInfo),
            typeof(DescrambleDepInfo),
            typeof(MicrowavePathControlDepInfo),
            typeof(CenterFreqSegment1DepInfo),
            typeof(CenterFreqSegment2DepInfo),
            typeof(SemEnableDepInfo),
            typeof(ObwEnableDepInfo),
            typeof(PhaseNoiseOptDepInfo),
            typeof(LimitClockErrorDepInfo),
            typeof(LimitFreqErrorDepInfo),
            typeof(BurstSearchOnOffDepInfo),
            typeof(OfdmMIMOUseTypeDepInfo),
            typeof(OfdmAcTxChansDepInfo),
            typeof(fftSemSpanForTwo80MDepInfo),
            typeof(HeLtfSizeDepInfo),
            typeof(SigbSymbolNumDepInfo),
            typeof(McFilterDepInfo),
            typeof(RuSizeDepInfo),
            typeof(RuStateDepInfo),
            typeof(RuMcsDepInfo),
            typeof(EvmNoiseCorrectionDepInfo),
            typeof(FftSemWideSpanNonT80DepInfo)
        };

        /// <summary>
        /// Passes only the superiors array to the base, with no owned parameter. The array covers
        /// trigger, frequency, averaging, gain, modulation format, guard interval, subcarrier
        /// spacing, result length, filter, SEM/OBW and RU settings, including the other nodes in
        /// this file and the averaging nodes. A change to any of them can lead here.
        /// </summary>
        public WlanEvmAbortRestartDepInfo(IMeasurement meas, IDataDictionary dd)
            : base(superiors)
        {
            m_theMeas = meas;
            m_data = dd;
        }

        /// <summary>
        /// FirstChange just runs Adjust after the base step, so a first change also marks the data
        /// dirty and restarts the measurement.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            Adjust();
        }

        public override void Adjust()
        {
            base.Adjust();
            // The flag is looked up by name on each call rather than kept in a field. It is set to
            // true before AbortAndRestart, so it already reads true when the restart begins.
            // Nothing in this class sets it back to false.
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.Value = true;
            m_theMeas.AbortAndRestart();
        }
    }

    /// <summary>
    /// Owns the SEM enable flag and turns it on when OBW is turned on.
    /// </summary>
    public class SemEnableDepInfo : DataObjDepInfo
    {

        private static Type[] m_superiors = new Type[] { typeof(ObwEnableDepInfo) };
        public SemEnableDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>(NameStrings.EnableFftSem), data, m_superiors)
        {
        }

        /// <summary>
        /// Acts only when ObwEnableDepInfo is the instigator. A pass with no instigator, or with
        /// any other instigator, does nothing.
        /// </summary>
        public override void Adjust()
        {
            DependencyInfo instigator = _dependencyResolver.Instigator;
            if (instigator != null)
            {

                if (instigator is ObwEnableDepInfo)
                {
                    // The SEM flag is looked up under the same name as the owned parameter, so it
                    // is the parameter this node registered.
                    IBooleanParameter para_ObwEnable = _data.SafeGet<IBooleanParameter>(NameStrings.EnableFftObw);
                    IBooleanParameter para_SemEnable = _data.SafeGet<IBooleanParameter>(NameStrings.EnableFftSem);
                    // Turning OBW on while SEM is off leaves both on. Turning OBW off leaves SEM
                    // as it is, so SEM can be on without OBW but not the reverse through this
                    // path.
                    if (para_ObwEnable.Value && (!para_SemEnable.Value))
                    {
                        para_SemEnable.Value = true;
                    }
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Registers the OBW enable flag without superiors. SemEnableDepInfo and the abort-and-restart
    /// node list it as a superior.
    /// </summary>
    public class ObwEnableDepInfo : DataObjDepInfo
    {
        public ObwEnableDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>(NameStrings.EnableFftObw), data)
        {

        }
    }

    /// <summary>
    /// Owns the FFT SEM span and derives it from the two segment carrier frequencies under the two
    /// 80P80M standards.
    /// </summary>
    public class fftSemSpanForTwo80MDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Only the two segment frequencies are superiors. The radio standard is read on each call
        /// to choose the path.
        /// </summary>
        private static Type[] m_superiors = new Type[] {typeof(CenterFreqSegment1DepInfo),typeof(CenterFreqSegment2DepInfo)};
        private IEnumParameter m_radioStd;
        private IFrequencyParameter m_cfSegment1;
        private IFrequencyParameter m_cfSegment2;
        public fftSemSpanForTwo80MDepInfo(IDataDictionary data)
            :base(data.SafeGet<IFrequencyParameter>(NameStrings.FftSemSpanForTwo80M), data, m_superiors)
        {
            // The 'as' casts yield null if a parameter found under these names is not of the
            // expected type.
            m_cfSegment1 = data.SafeGet("CarrierFreqSegment1") as IFrequencyParameter;
            m_cfSegment2 = data.SafeGet("CarrierFreqSegment2") as IFrequencyParameter;
            m_radioStd = data.SafeGet("WLANRadioStd") as IEnumParameter;
        }

        public override void FirstChange()
        {
            // Under any standard other than the two 80P80M modes, only the base first-change step
            // runs. Under those modes, the computed span replaces the base step.
            if ((((WLANRadioStandard)m_radioStd.Value) != WLANRadioStandard.Mode_11ac_80P80M) && (((WLANRadioStandard)m_radioStd.Value) != WLANRadioStandard.Mode_11ax_80P80M))
            {
                base.FirstChange();
                return;
            }


            // The span is the distance between the segment centres plus 280e6. For example,
            // segments at 5.21e9 and 5.53e9 give 0.32e9 + 0.28e9 = 0.6e9. Math.Abs makes the
            // result the same whichever segment is higher.
            _externalObj.Value = Math.Abs(m_cfSegment1.Value - m_cfSegment2.Value) + 280 * 1e6;

        }

        public override void Adjust()
        {

            // base.Adjust runs on both paths. Under non-80P80M standards, nothing else happens.
            if ((((WLANRadioStandard)m_radioStd.Value) != WLANRadioStandard.Mode_11ac_80P80M) && (((WLANRadioStandard)m_radioStd.Value) != WLANRadioStandard.Mode_11ax_80P80M))
            {
                base.Adjust();
                return;
            }
            base.Adjust();
           
            // A pass with no instigator keeps the current span. Any instigator, such as a segment
            // frequency change, recomputes it with the same formula as FirstChange.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }


            _externalObj.Value = Math.Abs(m_cfSegment1.Value - m_cfSegment2.Value) + 280 * 1e6;
        }

    }
}
