/*
 * Builds the set of result parameters a measurement publishes: double and int scalars for summary
 * values, enum verdicts for limit tests, and float lists for trace data. The constructor runs
 * InitializeDataObjects and then InitializeListParameters. The first sets key, display format,
 * unit suffix, NaN permission and save/recall scope on each scalar. The second creates two
 * ten-slot list arrays and binds eight named list fields to slots 2 through 9 of one of them. Most
 * scalars come as a plain value plus a twin whose key ends in NAvg, configured the same way apart
 * from that key.
 */
using BriroDor.Application;
using Keysight.SA.Data;
using System;
using System.ComponentModel;

namespace BriroDor.Measurements.DTMBEvmMeasurement
{
    /// <summary>
    /// Provides access to the data produced by the measurement.
    /// </summary>
    [DesignerCategory("")]
    public class ResultStateFactory : StateFactoryBase
    {
        #region DataObjects

        /// <summary>
        /// Ten-slot float list array. Slots 2 through 9 are also reached through the named list
        /// fields below, which InitializeListParameters binds to those slots.
        /// </summary>
        private SAListParameterArray<float> m_ResultsVectors;
        /// <summary>
        /// Ten slots, each preset to a single NaN, giving a set of placeholder results with the
        /// same slot count as m_ResultsVectors.
        /// </summary>
        private SAListParameterArray<float> m_InvalidResults;
        /// <summary>
        /// Null until InitializeDataObjects runs. This field and the other m_ scalar fields down to
        /// m_RmsFreqErrNAvg are created in that method, not at declaration, so reading them before
        /// the constructor finishes would find null.
        /// </summary>
        private IDoubleParameter m_ChannelPower;
        private IDoubleParameter m_ChannelPowerNAvg;
        private IDoubleParameter m_UIRmsEVM;
        private IDoubleParameter m_UIMER;
        private IDoubleParameter m_UIMagErr;
        private IDoubleParameter m_UIPhaseErr;
        private IDoubleParameter m_SIRmsEVM;
        private IDoubleParameter m_SIMER;
        private IDoubleParameter m_SIMagErr;
        private IDoubleParameter m_SIPhaseErr;
        private IDoubleParameter m_HeaderRmsEVM;
        private IDoubleParameter m_HeaderMER;
        private IDoubleParameter m_HeaderMagErr;
        private IDoubleParameter m_HeaderPhaseErr;
        private IDoubleParameter m_UIRmsEVMNAvg;
        private IDoubleParameter m_UIMagErrNAvg;
        private IDoubleParameter m_UIPhaseErrNAvg;
        private IDoubleParameter m_SIRmsEVMNAvg;
        private IDoubleParameter m_SIMagErrNAvg;
        private IDoubleParameter m_SIPhaseErrNAvg;
        private IDoubleParameter m_HeaderRmsEVMNAvg;
        private IDoubleParameter m_HeaderMagErrNAvg;
        private IDoubleParameter m_HeaderPhaseErrNAvg;
        private IDoubleParameter m_RmsFreqErr;
        private IDoubleParameter m_RmsFreqErrNAvg;
        /// <summary>
        /// Not constructed on its own: InitializeListParameters points this field and the seven
        /// list fields after it at slots 2 to 9 of m_ResultsVectors.
        /// </summary>
        private SAListParameter<float> m_IqMeas;
        private SAListParameter<float> EVMvsCarrier;
        private SAListParameter<float> MERvsCarrier;
        private SAListParameter<float> Spectrum;
        private SAListParameter<float> AmpvsCarrier;
        private SAListParameter<float> PhasevsCarrier;
        private SAListParameter<float> GDvsCarrier;
        private SAListParameter<float> AmpvsTime;
        /// <summary>
        /// The instance created here is replaced in InitializeDataObjects by one carrying a key and
        /// a false default, and that later object is the one the class keeps.
        /// </summary>
        private IBooleanParameter m_IsResultsUpdated = new BooleanParameter();

        /// <summary>
        /// Unlike the m_ scalars, these are built at declaration and only configured in
        /// InitializeDataObjects. C# runs field initializers before the constructor body, so the
        /// objects exist when that method sets their properties.
        /// </summary>
        private IDoubleParameter dtmbMER = new DoubleParameter();
        private IDoubleParameter dtmbMERNAvg = new DoubleParameter();
        private IDoubleParameter dtmbMERpk = new DoubleParameter();
        /// <summary>
        /// Each peak value (MERpk, MagEpk, PEpk, EVMpk) has a paired int position field of this
        /// kind.
        /// </summary>
        private IIntParameter dtmbMERpkPos = new IntParameter();
        /// <summary>
        /// Limit test result for the MER measurement.
        /// </summary>
        public IEnumParameter MERTest = new EnumParameter<LimitTestResult>(true, null);

        private IDoubleParameter dtmbMagErms = new DoubleParameter();
        private IDoubleParameter dtmbMagErmsNAvg = new DoubleParameter();
        private IDoubleParameter dtmbMagEpk = new DoubleParameter();
        private IIntParameter dtmbMagEpkPos = new IntParameter();
        private IDoubleParameter dtmbPErms = new DoubleParameter();
        private IDoubleParameter dtmbPErmsNAvg = new DoubleParameter();
        private IDoubleParameter dtmbPEpk = new DoubleParameter();
        private IIntParameter dtmbPEpkPos = new IntParameter();
        private IDoubleParameter dtmbEVM = new DoubleParameter();
        private IDoubleParameter dtmbEVMNAvg = new DoubleParameter();
        private IDoubleParameter dtmbEVMpk = new DoubleParameter();
        private IIntParameter dtmbEVMpkPos = new IntParameter();
        private IDoubleParameter clkError = new DoubleParameter();
        private IDoubleParameter clkErrorNAvg = new DoubleParameter();
        private IDoubleParameter AI = new DoubleParameter();
        private IDoubleParameter AINAvg = new DoubleParameter();
        private IDoubleParameter QE = new DoubleParameter();
        private IDoubleParameter QENAvg = new DoubleParameter();
        /// <summary>
        /// The AmpvsFreq results and their positions are public, unlike most scalars here, so other
        /// code can reach them without going through a key.
        /// </summary>
        public IDoubleParameter AmpvsFreqMaxSubCF = new DoubleParameter();
        public IIntParameter AmpvsFreqMaxPos = new IntParameter();
        public IDoubleParameter AmpvsFreqMinSubCF = new DoubleParameter();
        public IIntParameter AmpvsFreqMinPos = new IntParameter();
        /// <summary>
        /// Limit test result for the maximum in-band flatness
        /// </summary>
        public IEnumParameter MaxFlatnessTest = new EnumParameter<LimitTestResult>(true, null);
        /// <summary>
        /// Limit test result for the minimum in-band flatness
        /// </summary>
        public IEnumParameter MinFlatnessTest = new EnumParameter<LimitTestResult>(true, null);
        /// <summary>
        /// Two-decimal double keyed ResSpectrumRBW, with NaN allowed and no unit suffix.
        /// </summary>
        private IDoubleParameter SpectrumRBW = new DoubleParameter();
        /// <summary>
        /// Boolean that defaults to false. InitializeDataObjects assigns it no SaveRecallType,
        /// unlike the numeric results.
        /// </summary>
        private IBooleanParameter LimitTest = new BooleanParameter();

        /// <summary>
        /// Standalone lists, not slots of m_ResultsVectors. Each gets its own key and Global scope
        /// in InitializeListParameters.
        /// </summary>
        private SAListParameter<float> IqRawData = new SAListParameter<float>();
        private SAListParameter<float> ConstelRef = new SAListParameter<float>();

        #endregion

        /// <summary>
        /// Create an instance of the ResultStateFactory.
        /// </summary>
        public ResultStateFactory()
        {
            // Scalars are keyed and formatted first, then the list arrays are built and their
            // slots renamed. The two methods touch separate fields, so neither uses the other's
            // output, but both must run before any result is read.
            InitializeDataObjects();
            InitializeListParameters();
        }

        /// <summary>
        /// Initialize dataobjects
        /// </summary>
        private void InitializeDataObjects()
        {
            // Each scalar in this run follows one pattern: two-decimal format, a distinct key,
            // Global save/recall, then NaN allowed through the floating-point interface so NaN is
            // an accepted stored value. For example, 3.14159 formats as 3.14, shown here with the
            // dBm suffix.
            m_ChannelPower = new DoubleParameter
            {
                FormatString = "{0:F2}",
                Key = "ChannelPower",
                FormattedValueSuffix = "dBm",
                SaveRecallType = SettingSaveRecallType.Global
            };
            ((IFloatingPointParameter<double>)m_ChannelPower).NanAllowed = true;

            // Same settings as m_ChannelPower under a NAvg key, except that no unit suffix is set.
            m_ChannelPowerNAvg = new DoubleParameter
            {
                FormatString = "{0:F2}",
                Key = "ChannelPowerNAvg",
                SaveRecallType = SettingSaveRecallType.Global
            };
            ((IFloatingPointParameter<double>)m_ChannelPowerNAvg).NanAllowed = true;

            // The UI, SI and Header groups below each repeat this block for RmsEvm, MER, MagErr
            // and PhaseErr. Every entry except MER also gets a NAvg twin, and none of them sets a
            // suffix.
            m_UIRmsEVM = new DoubleParameter
            {
                FormatString = "{0:F2}",
                Key = "UIRmsEvm",
                SaveRecallType = SettingSaveRecallType.Global
            };
            ((IFloatingPointParameter<double>)m_UIRmsEVM).NanAllowed = true;

            m_UIRmsEVMNAvg = new DoubleParameter
            {
                FormatString = "{0:F2}",
                Key = "UIRmsEvmNAvg",
                SaveRecallType = SettingSaveRecallType.Global
            };
            ((IFloatingPointParameter<double>)m_UIRmsEVMNAvg).NanAllowed = true;

            m_UIMER = new DoubleParameter
            {
                FormatString = "{0:F2}",
                Key = "UIMER",
                SaveRecallType = SettingSaveRecallType.Global
            };
            ((IFloatingPointParameter<double>)m_UIMER).NanAllowed = true;

            m_UIMagErr = new DoubleParameter
            {
                FormatString = "{0:F2}",
                Key = "UIMagErr",
                SaveRecallType = SettingSaveRecallType.Global
            };
            ((IFloatingPointParameter<double>)m_UIMagErr).NanAllowed = true;

            m_UIMagErrNAvg = new DoubleParameter
            {
                FormatString = "{0:F2}",
                Key = "UIMagErrNAvg",
                SaveRecallType = SettingSaveRecallType.Global
            };
            ((IFloatingPointParameter<double>)m_UIMagErrNAvg).NanAllowed = true;

            m_UIPhaseErr = new DoubleParameter
            {
                FormatString = "{0:F2}",
                Key = "UIPhaseErr",
                SaveRecallType = SettingSaveRecallType.Global
            };
            ((IFloatingPointParameter<double>)m_UIPhaseErr).NanAllowed = true;

            m_UIPhaseErrNAvg = new DoubleParameter
            {
                FormatString = "{0:F2}",
                Key = "UIPhaseErrNAvg",
                SaveRecallType = SettingSaveRecallType.Global
            };
            ((IFloatingPointParameter<double>)m_UIPhaseErrNAvg).NanAllowed = true;

            m_SIRmsEVM = new DoubleParameter
            {
                FormatString = "{0:F2}",
                Key = "SIRmsEvm",
                SaveRecallType = SettingSaveRecallType.Global
            };
            ((IFloatingPointParameter<double>)m_SIRmsEVM).NanAllowed = true;

            m_SIRmsEVMNAvg = new DoubleParameter
            {
                FormatString = "{0:F2}",
                Key = "SIRmsEvmNAvg",
                SaveRecallType = SettingSaveRecallType.Global
            };
            ((IFloatingPointParameter<double>)m_SIRmsEVMNAvg).NanAllowed = true;

            m_SIMER = new DoubleParameter
            {
                FormatString = "{0:F2}",
                Key = "SIMER",
                SaveRecallType = SettingSaveRecallType.Global
            };
            ((IFloatingPointParameter<double>)m_SIMER).NanAllowed = true;

            m_SIMagErr = new DoubleParameter
            {
                FormatString = "{0:F2}",
                Key = "SIMagErr",
                SaveRecallType = SettingSaveRecallType.Global
            };
            ((IFloatingPointParameter<double>)m_SIMagErr).NanAllowed = true;

            m_SIMagErrNAvg = new DoubleParameter
            {
                FormatString = "{0:F2}",
                Key = "SIMagErrNAvg",
                SaveRecallType = SettingSaveRecallType.Global
            };
            ((IFloatingPointParameter<double>)m_SIMagErrNAvg).NanAllowed = true;

            m_SIPhaseErr = new DoubleParameter
            {
                FormatString = "{0:F2}",
                Key = "SIPhaseErr",
                SaveRecallType = SettingSaveRecallType.Global
            };
            ((IFloatingPointParameter<double>)m_SIPhaseErr).NanAllowed = true;

            m_SIPhaseErrNAvg = new DoubleParameter
            {
                FormatString = "{0:F2}",
                Key = "SIPhaseErrNAvg",
                SaveRecallType = SettingSaveRecallType.Global
            };
            ((IFloatingPointParameter<double>)m_SIPhaseErrNAvg).NanAllowed = true;

            m_HeaderRmsEVM = new DoubleParameter
            {
                FormatString = "{0:F2}",
                Key = "HeaderRmsEvm",
                SaveRecallType = SettingSaveRecallType.Global
            };
            ((IFloatingPointParameter<double>)m_HeaderRmsEVM).NanAllowed = true;

            m_HeaderRmsEVMNAvg = new DoubleParameter
            {
                FormatString = "{0:F2}",
                Key = "HeaderRmsEvmNAvg",
                SaveRecallType = SettingSaveRecallType.Global
            };
            ((IFloatingPointParameter<double>)m_HeaderRmsEVMNAvg).NanAllowed = true;

            m_HeaderMER = new DoubleParameter
            {
                FormatString = "{0:F2}",
                Key = "HeaderMER",
                SaveRecallType = SettingSaveRecallType.Global
            };
            ((IFloatingPointParameter<double>)m_HeaderMER).NanAllowed = true;

            m_HeaderMagErr = new DoubleParameter
            {
                FormatString = "{0:F2}",
                Key = "HeaderMagErr",
                SaveRecallType = SettingSaveRecallType.Global
            };
            ((IFloatingPointParameter<double>)m_HeaderMagErr).NanAllowed = true;

            m_HeaderMagErrNAvg = new DoubleParameter
            {
                FormatString = "{0:F2}",
                Key = "HeaderMagErrNAvg",
                SaveRecallType = SettingSaveRecallType.Global
            };
            ((IFloatingPointParameter<double>)m_HeaderMagErrNAvg).NanAllowed = true;

            m_HeaderPhaseErr = new DoubleParameter
            {
                FormatString = "{0:F2}",
                Key = "HeaderPhaseErr",
                SaveRecallType = SettingSaveRecallType.Global
            };
            ((IFloatingPointParameter<double>)m_HeaderPhaseErr).NanAllowed = true;

            m_HeaderPhaseErrNAvg = new DoubleParameter
            {
                FormatString = "{0:F2}",
                Key = "HeaderPhaseErrNAvg",
                SaveRecallType = SettingSaveRecallType.Global
            };
            ((IFloatingPointParameter<double>)m_HeaderPhaseErrNAvg).NanAllowed = true;

            // These two are the only m_ scalars besides m_ChannelPower that carry a unit suffix,
            // here Hz.
            m_RmsFreqErr = new DoubleParameter
            {
                FormatString = "{0:F2}",
                Key = "RmsFreqErr",
                FormattedValueSuffix = "Hz",
                SaveRecallType = SettingSaveRecallType.Global
            };
            ((IFloatingPointParameter<double>)m_RmsFreqErr).NanAllowed = true;

            m_RmsFreqErrNAvg = new DoubleParameter
            {
                FormatString = "{0:F2}",
                Key = "RmsFreqErrNAvg",
                FormattedValueSuffix = "Hz",
                SaveRecallType = SettingSaveRecallType.Global
            };
            ((IFloatingPointParameter<double>)m_RmsFreqErrNAvg).NanAllowed = true;

            // Replaces the instance from the field initializer. DefaultValue is set in the object
            // initializer and copied into Value on the next statement, so the flag's current value
            // starts equal to its false default.
            m_IsResultsUpdated = new BooleanParameter
            {
                Key = "IsResultsUpdated",
                DefaultValue = false
                //* Not Saved/Recalled
            };
            ((IParameter<Boolean>)m_IsResultsUpdated).Value = ((IParameter<Boolean>)m_IsResultsUpdated).DefaultValue;

            // dtmb sdk related
            dtmbMER.FormatString = "{0:F2}";
            // The dtmb values are configured by setting properties on objects that already exist.
            // NanAllowed is set directly, without the interface cast used for the m_ scalars
            // above.
            dtmbMER.Key = "dtmbMER";
            dtmbMER.SaveRecallType = SettingSaveRecallType.Global;
            dtmbMER.NanAllowed = true;

            dtmbMERNAvg.FormatString = "{0:F2}";
            dtmbMERNAvg.Key = "dtmbMERNAvg";
            dtmbMERNAvg.SaveRecallType = SettingSaveRecallType.Global;
            dtmbMERNAvg.NanAllowed = true;

            dtmbMERpk.FormatString = "{0:F2}";
            dtmbMERpk.Key = "dtmbMERpk";
            dtmbMERpk.SaveRecallType = SettingSaveRecallType.Global;
            dtmbMERpk.NanAllowed = true;

            // Position fields use "{0:D}", plain decimal integer text with no padding; for
            // example, 1234 shows as 1234. They carry no NaN flag because an int has no NaN.
            dtmbMERpkPos.FormatString = "{0:D}";
            dtmbMERpkPos.Key = "dtmbMERpkPos";
            dtmbMERpkPos.SaveRecallType = SettingSaveRecallType.Global;

            // Magnitude and phase error follow the same four-field shape as MER: rms value, NAvg
            // twin, peak, and int peak position.
            dtmbMagErms.FormatString = "{0:F2}";
            dtmbMagErms.Key = "dtmbMagErms";
            dtmbMagErms.SaveRecallType = SettingSaveRecallType.Global;
            dtmbMagErms.NanAllowed = true;

            dtmbMagErmsNAvg.FormatString = "{0:F2}";
            dtmbMagErmsNAvg.Key = "dtmbMagErmsNAvg";
            dtmbMagErmsNAvg.SaveRecallType = SettingSaveRecallType.Global;
            dtmbMagErmsNAvg.NanAllowed = true;
            
            dtmbMagEpk.FormatString = "{0:F2}";
            dtmbMagEpk.Key = "dtmbMagEpk";
            dtmbMagEpk.SaveRecallType = SettingSaveRecallType.Global;
            dtmbMagEpk.NanAllowed = true;
            
            dtmbMagEpkPos.FormatString = "{0:D}";
            dtmbMagEpkPos.Key = "dtmbMagEpkPos";
            dtmbMagEpkPos.SaveRecallType = SettingSaveRecallType.Global;
            
            dtmbPErms.FormatString = "{0:F2}";
            dtmbPErms.Key = "dtmbPErms";
            dtmbPErms.SaveRecallType = SettingSaveRecallType.Global;
            dtmbPErms.NanAllowed = true;
            
            dtmbPErmsNAvg.FormatString = "{0:F2}";
            dtmbPErmsNAvg.Key = "dtmbPErmsNAvg";
            dtmbPErmsNAvg.SaveRecallType = SettingSaveRecallType.Global;
            dtmbPErmsNAvg.NanAllowed = true;
            
            dtmbPEpk.FormatString = "{0:F2}";
            dtmbPEpk.Key = "dtmbPEpk";
            dtmbPEpk.SaveRecallType = SettingSaveRecallType.Global;
            dtmbPEpk.NanAllowed = true;
            
            dtmbPEpkPos.FormatString = "{0:D}";
            dtmbPEpkPos.Key = "dtmbPEpkPos";
            dtmbPEpkPos.SaveRecallType = SettingSaveRecallType.Global;
            
            // EVM repeats that shape. Its keys differ from the m_ EVM keys by the dtmb prefix, so
            // the two families do not collide.
            dtmbEVM.FormatString = "{0:F2}";
            dtmbEVM.Key = "dtmbEVM";
            dtmbEVM.SaveRecallType = SettingSaveRecallType.Global;
            dtmbEVM.NanAllowed = true;
            
            dtmbEVMNAvg.FormatString = "{0:F2}";
            dtmbEVMNAvg.Key = "dtmbEVMNAvg";
            dtmbEVMNAvg.SaveRecallType = SettingSaveRecallType.Global;
            dtmbEVMNAvg.NanAllowed = true;
            
            dtmbEVMpk.FormatString = "{0:F2}";
            dtmbEVMpk.Key = "dtmbEVMpk";
            dtmbEVMpk.SaveRecallType = SettingSaveRecallType.Global;
            dtmbEVMpk.NanAllowed = true;
            
            dtmbEVMpkPos.FormatString = "{0:D}";
            dtmbEVMpkPos.Key = "dtmbEVMpkPos";
            dtmbEVMpkPos.SaveRecallType = SettingSaveRecallType.Global;
            
            // The clock error pair uses the Hz suffix, like m_RmsFreqErr.
            clkError.FormatString = "{0:F2}";
            clkError.Key = "clkError";
            clkError.FormattedValueSuffix = "Hz";
            clkError.SaveRecallType = SettingSaveRecallType.Global;
            clkError.NanAllowed = true;
            
            clkErrorNAvg.FormatString = "{0:F2}";
            clkErrorNAvg.Key = "clkErrorNAvg";
            clkErrorNAvg.FormattedValueSuffix = "Hz";
            clkErrorNAvg.SaveRecallType = SettingSaveRecallType.Global;
            clkErrorNAvg.NanAllowed = true;
            
            // AI, QE and their NAvg twins use four decimals, so 0.123456 shows as 0.1235, with dB
            // for AI and deg for QE.
            AI.FormatString = "{0:F4}";
            AI.Key = "AI";
            AI.FormattedValueSuffix = "dB";
            AI.SaveRecallType = SettingSaveRecallType.Global;
            AI.NanAllowed = true;
            
            AINAvg.FormatString = "{0:F4}";
            AINAvg.Key = "AINAvg";
            AINAvg.FormattedValueSuffix = "dB";
            AINAvg.SaveRecallType = SettingSaveRecallType.Global;
            AINAvg.NanAllowed = true;
            
            QE.FormatString = "{0:F4}";
            QE.Key = "QE";
            QE.FormattedValueSuffix = "deg";
            QE.SaveRecallType = SettingSaveRecallType.Global;
            QE.NanAllowed = true;
            
            QENAvg.FormatString = "{0:F4}";
            QENAvg.Key = "QENAvg";
            QENAvg.FormattedValueSuffix = "deg";
            QENAvg.SaveRecallType = SettingSaveRecallType.Global;
            QENAvg.NanAllowed = true;
            
            // These public flatness results and SpectrumRBW have keys with a Res prefix. The min
            // and max values use four decimals and no suffix.
            AmpvsFreqMaxSubCF.FormatString = "{0:F4}";
            AmpvsFreqMaxSubCF.Key = "ResAmpvsFreqMaxSubCF";
            AmpvsFreqMaxSubCF.SaveRecallType = SettingSaveRecallType.Global;
            AmpvsFreqMaxSubCF.NanAllowed = true;
            
            AmpvsFreqMaxPos.FormatString = "{0:D}";
            AmpvsFreqMaxPos.Key = "ResAmpvsFreqMaxPos";
            AmpvsFreqMaxPos.SaveRecallType = SettingSaveRecallType.Global;
            
            AmpvsFreqMinSubCF.FormatString = "{0:F4}";
            AmpvsFreqMinSubCF.Key = "ResAmpvsFreqMinSubCF";
            AmpvsFreqMinSubCF.SaveRecallType = SettingSaveRecallType.Global;
            AmpvsFreqMinSubCF.NanAllowed = true;
            
            AmpvsFreqMinPos.FormatString = "{0:D}";
            AmpvsFreqMinPos.Key = "ResAmpvsFreqMinPos";
            AmpvsFreqMinPos.SaveRecallType = SettingSaveRecallType.Global;
            
            SpectrumRBW.FormatString = "{0:F2}";
            SpectrumRBW.Key = "ResSpectrumRBW";
            SpectrumRBW.SaveRecallType = SettingSaveRecallType.Global;
            SpectrumRBW.NanAllowed = true;

            // Only the key and default are set here. Its Value is not assigned, unlike
            // m_IsResultsUpdated.
            LimitTest.Key = "LimitTest";
            LimitTest.DefaultValue = false;

            // All three limit-test verdicts default to NoTest, and none of them gets a
            // SaveRecallType here.
            MERTest.Key = "MERTest";
            MERTest.DefaultValue = LimitTestResult.NoTest;

            MaxFlatnessTest.Key = "MaxFlatnessTest";
            MaxFlatnessTest.DefaultValue = LimitTestResult.NoTest;

            MinFlatnessTest.Key = "MinFlatnessTest";
            MinFlatnessTest.DefaultValue = LimitTestResult.NoTest;
        }

        /// <summary>
        /// Initialize listparameters
        /// </summary>
        private void InitializeListParameters()
        {
            // Slots 0 and 1 get no named alias in this class. Slots 2 to 9 are bound further down.
            m_ResultsVectors = new SAListParameterArray<float>
            {
                Key = "MeasReadFetch",
                Size = 10,
                SaveRecallType = SettingSaveRecallType.Global
            };

            // Ten slots to match m_ResultsVectors, so each result slot has a NaN counterpart at
            // the same index.
            m_InvalidResults = new SAListParameterArray<float>
            {
                Key = "MEAS/READ/FETC Invalid Results",
                Size = 10,
                SaveRecallType = SettingSaveRecallType.Global
            };
            // One SAListValue holding a single NaN is built once, and that same instance is
            // assigned to each of the ten slots, 0 through 9.
            var invalidResult = new SAListValue<float>(new float[] { Single.NaN });
            m_InvalidResults[0].Value = invalidResult;
            m_InvalidResults[1].Value = invalidResult;
            m_InvalidResults[2].Value = invalidResult;
            m_InvalidResults[3].Value = invalidResult;
            m_InvalidResults[4].Value = invalidResult;
            m_InvalidResults[5].Value = invalidResult;
            m_InvalidResults[6].Value = invalidResult;
            m_InvalidResults[7].Value = invalidResult;
            m_InvalidResults[8].Value = invalidResult;
            m_InvalidResults[9].Value = invalidResult;

            // Standalone list: it gets its key and scope here directly, whereas the slot aliases
            // below only receive a new key.
            IqRawData.Key = "ResIqRawData";
            IqRawData.SaveRecallType = SettingSaveRecallType.Global; //to fetch by remote interface
            
            // Binds m_IqMeas to slot 2 of m_ResultsVectors and gives that slot its own key. Slots
            // 3 to 9 follow the same two-step pattern.
            m_IqMeas = m_ResultsVectors[2];
            m_IqMeas.Key = "ResIqMeas";

            MERvsCarrier = m_ResultsVectors[3];
            MERvsCarrier.Key = "MERvsCarrier";

            // Spectrum takes slot 4. Its resolution bandwidth is held separately in the scalar
            // SpectrumRBW.
            Spectrum = m_ResultsVectors[4];
            Spectrum.Key = "Spectrum";
            
            AmpvsCarrier = m_ResultsVectors[5];
            AmpvsCarrier.Key = "AmpvsCarrier";
            
            PhasevsCarrier = m_ResultsVectors[6];
            PhasevsCarrier.Key = "PhasevsCarrier";
            
            GDvsCarrier = m_ResultsVectors[7];
            GDvsCarrier.Key = "GDvsCarrier";
            
            AmpvsTime = m_ResultsVectors[8];
            AmpvsTime.Key = "AmpvsTime";

            // Like IqRawData, ConstelRef is not an array slot, so its scope is set here rather
            // than inherited from m_ResultsVectors.
            ConstelRef.Key = "ConstelRef";
            ConstelRef.SaveRecallType = SettingSaveRecallType.Global; //to fetch by remote interface

            // Slot 9 is bound last, after ConstelRef. The full mapping is 2 IqMeas, 3 MER, 4
            // Spectrum, 5 Amp, 6 Phase, 7 GD, 8 AmpvsTime, 9 EVM, and changing an index moves that
            // field to a different array slot.
            EVMvsCarrier = m_ResultsVectors[9];
            EVMvsCarrier.Key = "EVMvsCarrier";

        }
    }
}
