/*
 * Builds, once per instance, the parameter objects that hold WLAN EVM results and internal
 * settings. These cover acquisition scalars, detected OFDM/DSSS formats, header decode states for
 * several 802.11 variants, limit-test verdicts with fail flags, and carrier, filter and
 * resource-unit values. The constructor hands the factory name to StateFactoryBase and then calls
 * DefineDataObjects, which assigns every private field. Most parameters get a lookup key, a format
 * string and a default, and Value is then copied from DefaultValue so it starts at the default.
 * Most are marked SaveRecallType.None; the two subcarrier spacings and the 11ax data-rate list are
 * cast to other numeric values.
 */
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Hooks;
using BriroDor.Measure;
using BriroDor.Physics;
using BriroDor.Types;
using Agilent.SAPhysics;
using Agilent.TMFramework.DataAnalysis;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System.ComponentModel;

namespace BriroDor.Measurements.WlanEvm
{
    /// <summary>
    /// Apart from the constructor, the class has no members of its own; all its behaviour is
    /// filling the private fields below.
    /// </summary>
    [DesignerCategory("")]
    public class InternalDataObjStateFactory : StateFactoryBase
    {
        #region Private Variables

        // Scalar results
        private ITimeParameter m_ActualAcqTime;
        /// <summary>
        /// This field and the other acquisition results around it (acquisition time, IF bandwidth,
        /// sample count) get no default or value, only a key, a format and SaveRecallType.None.
        /// </summary>
        private ITimeParameter m_ActualSampleInterval;
        private IFrequencyParameter m_ActualIFBW;
        private IIntParameter m_ActualNumOfSamples;


        /// <summary>
        /// An integer result like the carrier count below, but it gets no starting value, whereas
        /// the carrier count starts at 53.
        /// </summary>
        private IIntParameter m_ActuralResultLen;
        //these are the used data carriers
        private IIntParameter m_ActuralCarriewNum;

        /// <summary>
        /// The detected OFDM and DSSS formats use two different enum types, and each starts at its
        /// own Std_unknown member.
        /// </summary>
        private IEnumParameter m_OFDMActuralModeFormat;
        private IEnumParameter m_DSSSActuralModeFormat;

        /// <summary>
        /// Both this data rate and the guard interval below start at -999.0 until something writes
        /// a result into them.
        /// </summary>
        private IDoubleParameter m_ActuralDataRate;

        private IDoubleParameter m_ActuralGuardInterval;
        /// <summary>
        /// Subcarrier standard, spacing and per-variant header status results; the header states
        /// for 11n HT-SIG, 11ac, 11ax and 11ah all share the HdrState11nHTSig enum.
        /// </summary>
        private IEnumParameter m_SubCarrierStd11n;
        private IFrequencyParameter m_SubCarrierSpacing;
        /// <summary>
        /// HE spacing starts at 78125 Hz, a quarter of the 312500 Hz default of the plain spacing.
        /// </summary>
        private IFrequencyParameter m_HESubCarrierSpacing;
        private IEnumParameter m_OFDM11nHTSIGStat;
        private IEnumParameter m_OFDM11acVHTSIGAStat;
        private IEnumParameter m_OFDM11axHESIGAStat;
        private IEnumParameter m_OFDM11axHESIGBStat;
        private IEnumParameter m_OFDM11acVHTSIGBStat;
        private IEnumParameter m_OFDM11nLSIGStat;
        private IEnumParameter m_OFDM11nStd;
        private IIntParameter m_OFDM11nStreamsOut;
        private IEnumParameter m_SubCarrierStd11ah;
        private IEnumParameter m_OFDM11ahSIGStat;
        private IEnumParameter m_OFDM11ahSIGAStat;
        private IEnumParameter m_OFDM11ahSIGBStat;
        private IEnumParameter m_OFDM11ahStd;
        private IBooleanParameter m_OFDM11ahSU;
        private IBooleanParameter m_OFDM11ahFixPilot;


        /// <summary>
        /// RMS EVM limit, with its test verdict and fail flag; each later checked quantity has the
        /// same verdict-plus-flag pair.
        /// </summary>
        private IDoubleParameter m_LimitOFDMRmsEvm;
        private IEnumParameter m_RmsEvmTest;
        private IBooleanParameter m_RmsEvmFailStatus;



        private IEnumParameter m_FreqErrorTest;
        private IBooleanParameter m_FreqErrorFailStatus;


        private IEnumParameter m_ClockErrorTest;
        private IBooleanParameter m_ClockErrorFailStatus;


        private IEnumParameter m_IQOffsetTest;
        private IBooleanParameter m_IQOffsetFailStatus;

        private IEnumParameter m_ChipsEvmTest;
        private IBooleanParameter m_ChipsEvmFailStatus;


        private IEnumParameter m_RfCarrSuppTest;
        private IBooleanParameter m_RfCarrSuppFailStatus;


        // 11ac new changes
        // Guard interval
        private IDoubleParameter m_GuardIntervalDouble;
        /// <summary>
        /// Guard interval held two ways: as a fraction in m_GuardIntervalDouble and as a selection
        /// of type BurstInfoSel.
        /// </summary>
        private IEnumParameter m_GuardIntervalSel;

        private IEnumParameter m_ModFormat;

        /// <summary>
        /// Total subcarrier count, bounded to 0..2048 and starting at 53, the same as the
        /// used-carrier count.
        /// </summary>
        private IIntParameter m_TotalSubCarrierNum;

        private IBooleanParameter m_preset;

        //EVM */ Symbol Table Internal state changes */ Start
        private IEnumParameter m_internalSubCarrierSel;
        /// <summary>
        /// Filter bands, RU sizing, the 11ax per-entry data rates and tone-error values used by the
        /// EVM and symbol-table state.
        /// </summary>
        private IFrequencyParameter m_McFilterPassBand;
        private IFrequencyParameter m_McFilterTransBand;
        private IIntParameter m_MaxTotalRuSize;
        private SAListParameter<double> m_AxActualDataRate; //datarate for 11AX
        private IIntParameter m_RuCountFromSIGBCommonPart;
        private IIntParameter m_unUsedToneError_r; //unused tone error for r-units
        private IDoubleParameter m_UsedToneErrorRms;
        #endregion

        /// <summary>
        /// Per-division scales for magnitude and IQ traces; their keys are literal strings, not
        /// NameStrings entries.
        /// </summary>
        private IRelativeAmplitudeParameter m_yScalePerDivisionMag;
        private IAmplitudeParameter m_yScalePerDivisionIQ;
        /// <summary>
        /// Construction is the only place state is set; the base receives the literal name
        /// "InternalDataObjStateFactory".
        /// </summary>
        public InternalDataObjStateFactory()
            : base("InternalDataObjStateFactory")
        {
            // Every field is first assigned inside this call, so none is null once the constructor
            // returns.
            DefineDataObjects();
        }

        /// <summary>
        /// Creates each parameter and sets its key, format, limits, default and starting value; it
        /// does not read any external input.
        /// </summary>
        private void DefineDataObjects()
        {
            // Scalar results
            m_ActualAcqTime = new TimeParameter();
            // Keys come from NameStrings for most parameters; anything reading these results must
            // use the same key.
            m_ActualAcqTime.Key = NameStrings.ActualAcqTime;
            m_ActualAcqTime.FormatString = "{0:A5}s";
            m_ActualAcqTime.SaveRecallType = SaveRecallType.None;

            // Scalar results
            m_ActualSampleInterval = new TimeParameter();
            m_ActualSampleInterval.Key = NameStrings.ActualSampleInterval;
            m_ActualSampleInterval.FormatString = "{0:A5}s";
            m_ActualSampleInterval.SaveRecallType = SaveRecallType.None;

            m_ActualIFBW = new FrequencyParameter();
            m_ActualIFBW.Key = NameStrings.ActualIFBW;
            m_ActualIFBW.FormatString = "{0:A5}Hz";
            m_ActualIFBW.SaveRecallType = SaveRecallType.None;

            m_ActualNumOfSamples = new IntParameter();
            m_ActualNumOfSamples.Key = NameStrings.ActualNumOfSamples;
            m_ActualNumOfSamples.FormatString = "{0:D}";
            m_ActualNumOfSamples.SaveRecallType = SaveRecallType.None;

            m_ActuralResultLen = new IntParameter();
            m_ActuralResultLen.Key = NameStrings.ActuralResultLen;
            m_ActuralResultLen.FormatString = "{0:D}";
            m_ActuralResultLen.SaveRecallType = SaveRecallType.None;

            // these are the used data carriers
            m_ActuralCarriewNum = new IntParameter();
            m_ActuralCarriewNum.Key = NameStrings.ActuralCarriewNum;
            // DefaultValue is set before Value so both hold 53; reversing the two lines would
            // leave Value at the type's own start value.
            m_ActuralCarriewNum.DefaultValue = 53;
            m_ActuralCarriewNum.Value = 53;
            m_ActuralCarriewNum.FormatString = "{0:D}";
            m_ActuralCarriewNum.SaveRecallType = SaveRecallType.None;


            m_OFDMActuralModeFormat = new EnumParameter<WLAN11agnModFormat>(true);
            m_OFDMActuralModeFormat.DefaultValue = WLAN11agnModFormat.Std_unknown;
            m_OFDMActuralModeFormat.Value = WLAN11agnModFormat.Std_unknown;
            m_OFDMActuralModeFormat.Key = NameStrings.OFDMActuralModeFormat;
            m_OFDMActuralModeFormat.SaveRecallType = SaveRecallType.None;


            m_DSSSActuralModeFormat = new EnumParameter<WLAN11bgModFormat>(true);

            m_DSSSActuralModeFormat.DefaultValue = WLAN11bgModFormat.Std_unknown;
            m_DSSSActuralModeFormat.Value = WLAN11bgModFormat.Std_unknown;
            m_DSSSActuralModeFormat.Key = NameStrings.DSSSActuralModeFormat;
            m_DSSSActuralModeFormat.SaveRecallType = SaveRecallType.None;

            m_ActuralDataRate = new DoubleParameter();
            // Starts at -999.0 while FormattedValue is set separately to "0.0", so the shown text
            // and the stored value differ until an update.
            m_ActuralDataRate.DefaultValue = -999.0;
            m_ActuralDataRate.Value = -999.0;
            m_ActuralDataRate.FormatString = "{0:F1}";
            m_ActuralDataRate.FormattedValue = "0.0";
            m_ActuralDataRate.Key = NameStrings.ActuralDataRate;
            m_ActuralDataRate.Accuracy = AccuracyFactory.Fixed(1);
            m_ActuralDataRate.SaveRecallType = SaveRecallType.None;

            m_ActuralGuardInterval = new DoubleParameter();
            m_ActuralGuardInterval.DefaultValue = -999.0;
            m_ActuralGuardInterval.Value = -999.0;
            m_ActuralGuardInterval.Key = NameStrings.ActuralGuardInterval;
            m_ActuralGuardInterval.SaveRecallType = SaveRecallType.None;

            m_SubCarrierStd11n = new EnumParameter<SubCarStd11n>(true);
            m_SubCarrierStd11n.DefaultValue = SubCarStd11n.SubcarStd80211n20HT;
            m_SubCarrierStd11n.Value = SubCarStd11n.SubcarStd80211n20HT;
            m_SubCarrierStd11n.Key = NameStrings.SubCarrierStd11n;
            m_SubCarrierStd11n.SaveRecallType = SaveRecallType.None;

            m_SubCarrierSpacing = new FrequencyParameter();
            m_SubCarrierSpacing.Key = NameStrings.SubCarrierSpacing;
            // The embedded newline splits the label over two lines.
            m_SubCarrierSpacing.DisplayName = "SubCarrier\nSpacing";

            m_SubCarrierSpacing.FormatString = "{0:A9}Hz";
            // The preset text matches the default: 312500 Hz divided by 1000 is 312.5 kHz.
            m_SubCarrierSpacing.FormattedValue = "312.5 kHz";
            // Range is 1 Hz to 1.25 MHz; the 312500 Hz default is exactly 1.25e6 / 4.
            m_SubCarrierSpacing.MaxValue = 1.25e6;
            m_SubCarrierSpacing.MinValue = 1.0;

            m_SubCarrierSpacing.DefaultValue = 312500.0;
            // Reads DefaultValue back so the starting value cannot drift from the default set on
            // the line before.
            m_SubCarrierSpacing.Value = m_SubCarrierSpacing.DefaultValue;
            m_SubCarrierSpacing.StepProvider = new SixPPDStepProvider();
            m_SubCarrierSpacing.RpgProvider = new ConstantStepProvider(1.0);
            m_SubCarrierSpacing.Accuracy = AccuracyFactory.Fixed(3);
            // Unlike most parameters here, this spacing uses an explicit numeric SaveRecallType
            // cast, and the HE spacing below uses the same cast.
            m_SubCarrierSpacing.SaveRecallType = (SaveRecallType)22;


            m_HESubCarrierSpacing = new FrequencyParameter();
            m_HESubCarrierSpacing.Key = NameStrings.HESubCarrierSpacing;
            m_HESubCarrierSpacing.DisplayName = "SubCarrier\nSpacing";

            m_HESubCarrierSpacing.FormatString = "{0:A9}Hz";
            // 78125 Hz is 1.25e6 / 16 and shows as "78.125 kHz"; the range and step providers are
            // the same as those of the plain spacing.
            m_HESubCarrierSpacing.FormattedValue = "78.125 kHz";
            m_HESubCarrierSpacing.MaxValue = 1.25e6;
            m_HESubCarrierSpacing.MinValue = 1.0;

            m_HESubCarrierSpacing.DefaultValue = 78125.0;
            m_HESubCarrierSpacing.Value = m_HESubCarrierSpacing.DefaultValue;
            m_HESubCarrierSpacing.StepProvider = new SixPPDStepProvider();
            m_HESubCarrierSpacing.RpgProvider = new ConstantStepProvider(1.0);
            m_HESubCarrierSpacing.Accuracy = AccuracyFactory.Fixed(3);
            m_HESubCarrierSpacing.SaveRecallType = (SaveRecallType)22;

            // Built through the non-generic constructor with typeof, while the other header states
            // use the generic EnumParameter<T>.
            m_OFDM11nHTSIGStat = new EnumParameter(typeof(HdrState11nHTSig), true);
            m_OFDM11nHTSIGStat.DefaultValue = HdrState11nHTSig.HdrStatOK;
            m_OFDM11nHTSIGStat.Value = HdrState11nHTSig.HdrStatOK;
            m_OFDM11nHTSIGStat.Key = NameStrings.OFDM11nHTSIGStat;
            m_OFDM11nHTSIGStat.SaveRecallType = SaveRecallType.None;

            m_OFDM11acVHTSIGAStat = new EnumParameter<HdrState11nHTSig>(true);
            m_OFDM11acVHTSIGAStat.DefaultValue = HdrState11nHTSig.HdrStatOK;
            m_OFDM11acVHTSIGAStat.Value = HdrState11nHTSig.HdrStatOK;
            m_OFDM11acVHTSIGAStat.Key = NameStrings.OFDM11acVHTSIGAStat;
            m_OFDM11acVHTSIGAStat.SaveRecallType = SaveRecallType.None;

            m_OFDM11axHESIGAStat = new EnumParameter<HdrState11nHTSig>(true);
            m_OFDM11axHESIGAStat.DefaultValue = HdrState11nHTSig.HdrStatOK;
            m_OFDM11axHESIGAStat.Value = HdrState11nHTSig.HdrStatOK;
            m_OFDM11axHESIGAStat.Key = NameStrings.OFDM11axHESIGAStat;
            m_OFDM11axHESIGAStat.SaveRecallType = SaveRecallType.None;

            m_OFDM11axHESIGBStat = new EnumParameter<HdrState11nHTSig>(true);
            m_OFDM11axHESIGBStat.DefaultValue = HdrState11nHTSig.HdrStatOK;
            m_OFDM11axHESIGBStat.Value = HdrState11nHTSig.HdrStatOK;
            m_OFDM11axHESIGBStat.Key = NameStrings.OFDM11axHESIGBStat;
            m_OFDM11axHESIGBStat.SaveRecallType = SaveRecallType.None;

            m_OFDM11acVHTSIGBStat = new EnumParameter<HdrState11nHTSig>(true);
            m_OFDM11acVHTSIGBStat.DefaultValue = HdrState11nHTSig.HdrStatOK;
            m_OFDM11acVHTSIGBStat.Value = HdrState11nHTSig.HdrStatOK;
            m_OFDM11acVHTSIGBStat.Key = NameStrings.OFDM11acVHTSIGBStat;
            m_OFDM11acVHTSIGBStat.SaveRecallType = SaveRecallType.None;


            // L-SIG status has its own enum HdrState11nLSig, but it also starts at HdrStatOK.
            m_OFDM11nLSIGStat = new EnumParameter<HdrState11nLSig>(true);
            m_OFDM11nLSIGStat.DefaultValue = HdrState11nLSig.HdrStatOK;
            m_OFDM11nLSIGStat.Value = HdrState11nLSig.HdrStatOK;
            m_OFDM11nLSIGStat.Key = NameStrings.OFDM11nLSIGStat;
            m_OFDM11nLSIGStat.SaveRecallType = SaveRecallType.None;

            // The 11n standard starts at Std80211n20GF, a concrete mode, whereas the 11ah standard
            // below starts at StdModeUnknown.
            m_OFDM11nStd = new EnumParameter<Ofdm11nStd>(true);
            m_OFDM11nStd.DefaultValue = Ofdm11nStd.Std80211n20GF;
            m_OFDM11nStd.Value = Ofdm11nStd.Std80211n20GF;
            m_OFDM11nStd.Key = NameStrings.OFDM11nStd;
            m_OFDM11nStd.SaveRecallType = SaveRecallType.None;

            // Stream count starts at 1.
            m_OFDM11nStreamsOut = new IntParameter();
            m_OFDM11nStreamsOut.DefaultValue = 1;
            m_OFDM11nStreamsOut.Value = 1;
            m_OFDM11nStreamsOut.Key = NameStrings.OFDM11nStreamsOut;
            m_OFDM11nStreamsOut.SaveRecallType = SaveRecallType.None;

            // 11ah new changes
            m_SubCarrierStd11ah = new EnumParameter<SubCarStd11ah>(true);
            m_SubCarrierStd11ah.DefaultValue = SubCarStd11ah.SubcarStd1M;
            m_SubCarrierStd11ah.Value = SubCarStd11ah.SubcarStd1M;
            m_SubCarrierStd11ah.Key = NameStrings.SubCarrierStd11ah;
            m_SubCarrierStd11ah.SaveRecallType = SaveRecallType.None;

            m_OFDM11ahSIGStat = new EnumParameter<HdrState11nHTSig>(true);
            m_OFDM11ahSIGStat.DefaultValue = HdrState11nHTSig.HdrStatOK;
            m_OFDM11ahSIGStat.Value = HdrState11nHTSig.HdrStatOK;
            m_OFDM11ahSIGStat.Key = NameStrings.OFDM11ahSIGStat;
            m_OFDM11ahSIGStat.SaveRecallType = SaveRecallType.None;

            m_OFDM11ahSIGAStat = new EnumParameter<HdrState11nHTSig>(true);
            m_OFDM11ahSIGAStat.DefaultValue = HdrState11nHTSig.HdrStatOK;
            m_OFDM11ahSIGAStat.Value = HdrState11nHTSig.HdrStatOK;
            m_OFDM11ahSIGAStat.Key = NameStrings.OFDM11ahSIGAStat;
            m_OFDM11ahSIGAStat.SaveRecallType = SaveRecallType.None;

            m_OFDM11ahSIGBStat = new EnumParameter<HdrState11nHTSig>(true);
            m_OFDM11ahSIGBStat.DefaultValue = HdrState11nHTSig.HdrStatOK;
            m_OFDM11ahSIGBStat.Value = HdrState11nHTSig.HdrStatOK;
            m_OFDM11ahSIGBStat.Key = NameStrings.OFDM11ahSIGBStat;
            m_OFDM11ahSIGBStat.SaveRecallType = SaveRecallType.None;

            m_OFDM11ahStd = new EnumParameter<Ofdm11ahStd>(true);
            m_OFDM11ahStd.DefaultValue = Ofdm11ahStd.StdModeUnknown;
            m_OFDM11ahStd.Value = Ofdm11ahStd.StdModeUnknown;
            m_OFDM11ahStd.Key = NameStrings.OFDM11ahStd;
            m_OFDM11ahStd.SaveRecallType = SaveRecallType.None;

            // Both 11ah flags, m_OFDM11ahSU and m_OFDM11ahFixPilot, start true.
            m_OFDM11ahSU = new BooleanParameter();
            m_OFDM11ahSU.DefaultValue = true;
            m_OFDM11ahSU.Value = true;
            m_OFDM11ahSU.Key = NameStrings.OFDM11ahSU;
            m_OFDM11ahSU.SaveRecallType = SaveRecallType.None;

            m_OFDM11ahFixPilot = new BooleanParameter();
            m_OFDM11ahFixPilot.DefaultValue = true;
            m_OFDM11ahFixPilot.Value = true;
            m_OFDM11ahFixPilot.Key = NameStrings.OFDM11ahFixPilot;
            m_OFDM11ahFixPilot.SaveRecallType = SaveRecallType.None;


            // The limit runs from -1000 to 0 dB with a -5.0 default; one step changes it by 0.1
            // and one knob tick by 0.01, so from -5.0 a step gives -4.9 and a tick gives -4.99.
            m_LimitOFDMRmsEvm = new DoubleParameter();
            m_LimitOFDMRmsEvm.DefaultValue = -5.0;
            m_LimitOFDMRmsEvm.Value = m_LimitOFDMRmsEvm.DefaultValue;
            m_LimitOFDMRmsEvm.DisabledErrorMessage = "";
            m_LimitOFDMRmsEvm.EntryQuantizer = null;
            m_LimitOFDMRmsEvm.FormatString = "{0:A4}";
            m_LimitOFDMRmsEvm.MinValue = -1000.0;
            m_LimitOFDMRmsEvm.MaxValue = 0;
            m_LimitOFDMRmsEvm.Key = NameStrings.LimitOFDMRmsEvm;
            m_LimitOFDMRmsEvm.RpgTicksPerRevolution = 1;
            m_LimitOFDMRmsEvm.Accuracy = AccuracyFactory.Fixed(2);
            m_LimitOFDMRmsEvm.DisplayName = "Limit OFDM RMS Evm";
            m_LimitOFDMRmsEvm.RpgProvider = new ConstantStepProvider(0.01);
            m_LimitOFDMRmsEvm.StepProvider = new ConstantStepProvider(0.1);
            m_LimitOFDMRmsEvm.FormattedValueSuffix = "dB";


            // For each verdict/flag pair only Key and DefaultValue are set; Value and
            // SaveRecallType are left as the parameter types start them.
            m_RmsEvmTest = new EnumParameter<LimitTestResult>(true);
            m_RmsEvmTest.DefaultValue = LimitTestResult.NoTest;
            m_RmsEvmTest.Key = NameStrings.RmsEvmLimitTest;

            m_RmsEvmFailStatus = new BooleanParameter();
            m_RmsEvmFailStatus.Key = NameStrings.RmsEvmFailStatus;
            m_RmsEvmFailStatus.DefaultValue = false;

            m_FreqErrorTest = new EnumParameter<LimitTestResult>(true);
            m_FreqErrorTest.DefaultValue = LimitTestResult.NoTest;
            m_FreqErrorTest.Key = NameStrings.FreqErrorTest;

            m_FreqErrorFailStatus = new BooleanParameter();
            m_FreqErrorFailStatus.Key = NameStrings.FreqErrorFailStatus;
            m_FreqErrorFailStatus.DefaultValue = false;

            m_ClockErrorTest = new EnumParameter<LimitTestResult>(true);
            m_ClockErrorTest.DefaultValue = LimitTestResult.NoTest;
            m_ClockErrorTest.Key = NameStrings.ClockErrorTest;

            m_ClockErrorFailStatus = new BooleanParameter();
            m_ClockErrorFailStatus.Key = NameStrings.ClockErrorFailStatus;
            m_ClockErrorFailStatus.DefaultValue = false;

            m_IQOffsetTest = new EnumParameter<LimitTestResult>(true);
            m_IQOffsetTest.DefaultValue = LimitTestResult.NoTest;
            m_IQOffsetTest.Key = NameStrings.IQOffsetTest;

            m_IQOffsetFailStatus = new BooleanParameter();
            m_IQOffsetFailStatus.Key = NameStrings.IQOffsetFailStatus;
            m_IQOffsetFailStatus.DefaultValue = false;

            // The chips EVM pair follows the same pattern: a NoTest verdict by default and a false
            // fail flag.
            m_ChipsEvmTest = new EnumParameter<LimitTestResult>(true);
            m_ChipsEvmTest.DefaultValue = LimitTestResult.NoTest;
            m_ChipsEvmTest.Key = NameStrings.ChipsEvmTest;
            m_ChipsEvmFailStatus = new BooleanParameter();
            m_ChipsEvmFailStatus.Key = NameStrings.ChipsEvmFailStatus;
            m_ChipsEvmFailStatus.DefaultValue = false;

            m_RfCarrSuppTest = new EnumParameter<LimitTestResult>(true);
            m_RfCarrSuppTest.DefaultValue = LimitTestResult.NoTest;
            m_RfCarrSuppTest.Key = NameStrings.RfCarrSuppTest;


            m_RfCarrSuppFailStatus = new BooleanParameter();
            m_RfCarrSuppFailStatus.Key = NameStrings.RfCarrSuppFailStatus;
            m_RfCarrSuppFailStatus.DefaultValue = false;

            // Guard Interval
            m_GuardIntervalDouble = new DoubleParameter();
            m_GuardIntervalDouble.Key = NameStrings.GuardIntervalDouble;
            m_GuardIntervalDouble.DisplayName = "Other";
            m_GuardIntervalDouble.FormatString = "{0:F3}";
            m_GuardIntervalDouble.FormattedValueSuffix = "";
            m_GuardIntervalDouble.MaxValue = 1.0;
            m_GuardIntervalDouble.MinValue = 0.0078125;
            m_GuardIntervalDouble.DefaultValue = 0.25;
            m_GuardIntervalDouble.Value = m_GuardIntervalDouble.DefaultValue;
            m_GuardIntervalDouble.StepProvider = new SixPPDStepProvider();
            m_GuardIntervalDouble.RpgProvider = new ConstantStepProvider(1.0);
            m_GuardIntervalDouble.Accuracy = AccuracyFactory.Fixed(3);
            m_GuardIntervalDouble.SaveRecallType = SaveRecallType.None;

            // Only a default of BurstInfoSel.Man is given; Value is not assigned here.
            m_GuardIntervalSel = new EnumParameter<BurstInfoSel>(true);
            m_GuardIntervalSel.DefaultValue = BurstInfoSel.Man;
            m_GuardIntervalSel.Key = NameStrings.GuardIntervalSel;
            m_GuardIntervalSel.SaveRecallType = SaveRecallType.None;

            // Mod format starts at AUTO, with the value copied from the default.
            m_ModFormat = new EnumParameter<ModFormatType>(true);
            m_ModFormat.Key = NameStrings.ModFormat;
            m_ModFormat.DisplayName = "Mod Format";
            m_ModFormat.DefaultValue = ModFormatType.AUTO;
            m_ModFormat.Value = m_ModFormat.DefaultValue;
            m_ModFormat.SaveRecallType = SaveRecallType.None;


            m_TotalSubCarrierNum = new IntParameter();
            m_TotalSubCarrierNum.Key = NameStrings.TotalSubCarrierNum;
            m_TotalSubCarrierNum.FormatString = "{0:D}";
            m_TotalSubCarrierNum.MinValue = 0;
            m_TotalSubCarrierNum.MaxValue = 2048;
            m_TotalSubCarrierNum.DefaultValue = 53;
            m_TotalSubCarrierNum.Value = m_TotalSubCarrierNum.DefaultValue;
            m_TotalSubCarrierNum.SaveRecallType = SaveRecallType.None;

            // The preset flag defaults to true; no Value or SaveRecallType is assigned.
            m_preset = new BooleanParameter();
            m_preset.Key = NameStrings.WLANPreset;
            m_preset.DefaultValue = true;

            // Magnitude scale is 5.0 per division under the key "TriggerStep"; the IQ scale below
            // is 0.1 under "TriggerStepLevel" with a numerically cast internal unit.
            this.m_yScalePerDivisionMag = new RelativeAmplitudeParameter();
            m_yScalePerDivisionMag.DefaultValue = 5.0;
            m_yScalePerDivisionMag.Value = m_yScalePerDivisionMag.DefaultValue;
            m_yScalePerDivisionMag.Key = "TriggerStep";


            this.m_yScalePerDivisionIQ = new AmplitudeParameter();
            m_yScalePerDivisionIQ.Key = "TriggerStepLevel";
            m_yScalePerDivisionIQ.InternalUnit = (AntennaAmplitudeUnit)3;
            m_yScalePerDivisionIQ.DefaultValue = 0.1;
            m_yScalePerDivisionIQ.Value = m_yScalePerDivisionIQ.DefaultValue;

            //EVM */ Symbol Table Internal state changes */ Start
            m_internalSubCarrierSel = new EnumParameter<SubCarrier>(true);
            m_internalSubCarrierSel.Key = NameStrings.InternalSubCarrierSel;
            m_internalSubCarrierSel.DefaultValue = SubCarrier.ALL;
            m_internalSubCarrierSel.Value = m_internalSubCarrierSel.DefaultValue;
            m_internalSubCarrierSel.SaveRecallType = SaveRecallType.None;
            // Pass band defaults to 18 MHz within 1 Hz..160 MHz; no SaveRecallType is assigned,
            // unlike its neighbours.
            m_McFilterPassBand = new FrequencyParameter();
            m_McFilterPassBand.Key = "McFilterPassBW";
            m_McFilterPassBand.DisplayName = @"McFilter Pass Band";
            m_McFilterPassBand.MaxValue = 1.6E+08;
            m_McFilterPassBand.MinValue = 1;
            m_McFilterPassBand.DefaultValue = 1.8E+07;
            m_McFilterPassBand.Value = m_McFilterPassBand.DefaultValue;
            m_McFilterPassBand.FormatString = "{0:A5}Hz";
            m_McFilterPassBand.FormattedValue = "1.0000 kHz";

            // Transition band defaults to 4 MHz under the key "McFilterTrasBW", with the same 1
            // Hz..160 MHz range.
            m_McFilterTransBand = new FrequencyParameter();
            m_McFilterTransBand.Key = "McFilterTrasBW";
            m_McFilterTransBand.DisplayName = @"McFilter Trans Band";
            m_McFilterTransBand.MaxValue = 1.6E+08;
            m_McFilterTransBand.MinValue = 1;
            m_McFilterTransBand.DefaultValue = 4E+06;
            m_McFilterTransBand.Value = m_McFilterTransBand.DefaultValue;
            m_McFilterTransBand.FormatString = "{0:A5}Hz";
            m_McFilterTransBand.FormattedValue = "1.0000 kHz";

            // Starts at 242 with no MinValue or MaxValue set.
            m_MaxTotalRuSize = new IntParameter();
            m_MaxTotalRuSize.Key = "MaxTotalRuSize";
            m_MaxTotalRuSize.DefaultValue = 242;
            m_MaxTotalRuSize.Value = m_MaxTotalRuSize.DefaultValue;
            m_MaxTotalRuSize.FormatString = "{0:D}";
            m_MaxTotalRuSize.SaveRecallType = SaveRecallType.None;

            // The 11ax rates are a list, not a scalar; the default is a one-element list holding
            // -999.0, and Value is assigned that same list value.
            this.m_AxActualDataRate = new SAListParameter<double>();
            this.m_AxActualDataRate.Key = NameStrings.AxActualDataRate;
            this.m_AxActualDataRate.SaveRecallType = (SaveRecallType)(0);
            this.m_AxActualDataRate.DefaultValue = new SAListValue<double>(new double[] { -999.0 });
            this.m_AxActualDataRate.Value = this.m_AxActualDataRate.DefaultValue;

            // RU count starts at 1, and unused tone error below starts at 0; both are integer
            // results with {0:D} formatting.
            m_RuCountFromSIGBCommonPart = new IntParameter();
            m_RuCountFromSIGBCommonPart.Key = "RuCountFromSIGBCommonPart";
            m_RuCountFromSIGBCommonPart.DefaultValue = 1;
            m_RuCountFromSIGBCommonPart.Value = m_RuCountFromSIGBCommonPart.DefaultValue;
            m_RuCountFromSIGBCommonPart.FormatString = "{0:D}";
            m_RuCountFromSIGBCommonPart.SaveRecallType = SaveRecallType.None;

            m_unUsedToneError_r = new IntParameter();
            m_unUsedToneError_r.Key = "UnusedToneError_R";
            m_unUsedToneError_r.DefaultValue = 0;
            m_unUsedToneError_r.Value = m_unUsedToneError_r.DefaultValue;
            m_unUsedToneError_r.FormatString = "{0:D}";
            m_unUsedToneError_r.SaveRecallType = SaveRecallType.None;


            // The braces only group the setup; range is -35 to -5 with a -13.0 default that {0:F3}
            // shows as "-13.000".
            m_UsedToneErrorRms = new DoubleParameter();
            {
                m_UsedToneErrorRms.Key = "UsedToneErrorRms";
                m_UsedToneErrorRms.DisplayName = "UsedToneErrorRms";
                m_UsedToneErrorRms.FormatString = "{0:F3}";
                m_UsedToneErrorRms.FormattedValueSuffix = "";
                m_UsedToneErrorRms.MaxValue = -5.0;
                m_UsedToneErrorRms.MinValue = -35.0;
                m_UsedToneErrorRms.DefaultValue = -13.0;
                m_UsedToneErrorRms.Value = m_UsedToneErrorRms.DefaultValue;
                m_UsedToneErrorRms.StepProvider = new SixPPDStepProvider();
                m_UsedToneErrorRms.RpgProvider = new ConstantStepProvider(1.0);
                m_UsedToneErrorRms.Accuracy = AccuracyFactory.Fixed(3);
                m_UsedToneErrorRms.SaveRecallType = SaveRecallType.None;
            }
        }
    }
}
