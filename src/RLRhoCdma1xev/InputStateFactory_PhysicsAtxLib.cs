/*
 * Builds the input-side settings for a measurement: interval length, center frequency and its
 * step, preamp, information bandwidth, time corrections, sample rate and ADC dither. The
 * constructor creates each parameter object, Initialize gives each its key, limits and default,
 * and SetupScpiCommand then binds the remote-command paths. Limits for center frequency and
 * information bandwidth come from the platform hashtable passed in, so the same code adapts to
 * different hardware ranges. Two small classes hold the string keys used to name input and marker
 * state.
 */
using System.Collections;
using System.ComponentModel;
using BriroDor.Application;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.Instrument;
using BriroDor.Instrument.Shared;
using BriroDor.Types;
using Agilent.TMFrameworkInternal;
using BriroDor.Utils;
using BriroDor.Application.ResourceCatalog.files;
using BriroDor.Application.ResourceCatalog;


namespace BriroDor.Measurements.RLRhoCdma1xev
{
    /// <summary>
    /// Summary description for InputStateFactory.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class InputStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Each parameter is created in the constructor and configured in Initialize, so none of
        /// them is null once construction finishes.
        /// </summary>
        private IIntParameter m_MeasInterval;
        private IFrequencyParameter m_CenterFreq;
        private IFrequencyParameter m_CenterFreqStep;
        private IBooleanParameter m_CenterFreqStepState;
        private IBooleanParameter m_InternalPreamp;
        private IEnumParameter m_InternalPreampBand;
        private IFrequencyParameter m_InfoBw;
        private IEnumParameter m_TimeCorrections;
        private IDoubleParameter m_sampleRate;
        private IBooleanParameter m_adcDitherState;

        /// <summary>
        /// Lookup of hardware limits such as "FreqMax", "FreqMin", "CFDefault" and the "Bbiq"
        /// entries; each is unboxed with a double cast, so a missing key or a non-double value
        /// throws during construction.
        /// </summary>
        Hashtable m_Platform;

        #region Constructor
        /// <summary>
        /// Creates the parameters, then configures them, then attaches SCPI commands; the data
        /// dictionary argument is not read here.
        /// </summary>
        public InputStateFactory(Hashtable platform, string measNode, BriroDor.InstInterfaces.IDataDictionary data)
            : base("InputStateFactory")
        {
            m_Platform = platform;

            m_MeasInterval = new IntParameter();
            // Fields start out null, so on construction this always builds the per-input set
            // parameter from the platform table.
            if (m_CenterFreq == null)
            {
                m_CenterFreq = InputFreqSetParameter.CreateInputFreqSetParameter("[:SENSe]:FREQuency", ":CENTer", m_Platform, "Cdma1xevRho:CF");
            }
            m_adcDitherState = new BooleanParameter();
            m_CenterFreqStep = new FrequencyParameter();
            m_CenterFreqStepState = new BooleanParameter();
            m_InternalPreamp = new BooleanParameter();
            m_InternalPreampBand = new EnumParameter<PreampBand>(false);
            m_InfoBw = new FrequencyParameter();
            m_TimeCorrections = new EnumParameter<OnOffAuto>(true);
            m_TimeCorrections.Key = "Time Corrections";
            m_TimeCorrections.DefaultValue = OnOffAuto.On;
            m_TimeCorrections.Value = OnOffAuto.On;
            m_sampleRate = new DoubleParameter();

            // Must run before SetupScpiCommand, because Initialize may replace m_CenterFreq with a
            // plain frequency parameter and SCPI binding chooses its path by that type.
            Initialize();

            // Setup SCPI command
            SetupScpiCommand(measNode);
        }
        #endregion

        #region Member Functions
        /// <summary>
        /// Sets up the keys, limits and defaults of the input parameters.
        /// Called once from the constructor, before the SCPI commands are set up.
        /// </summary>
        private void Initialize()
        {
            m_MeasInterval.DisabledErrorMessage = "";
            m_MeasInterval.EntryQuantizer = null;
            m_MeasInterval.FormatString = "{0:D}";
            m_MeasInterval.FormattedValue = "0";
            m_MeasInterval.Key = NameStringInput.MeasInterval;
            // Interval is counted in chips and limited to 128 through 5120, with a default of
            // 2048; the step is 1 and the RPG step is 10.
            m_MeasInterval.MaxValue = 5120;
            m_MeasInterval.MinValue = 128;
            m_MeasInterval.DefaultValue = 2048;
            m_MeasInterval.Value = 2048;
            m_MeasInterval.StepProvider = new ConstantStepProvider(1.0);
            m_MeasInterval.RpgProvider = new ConstantStepProvider(10);
            m_MeasInterval.DisplayName = "Meas Interval";
            m_MeasInterval.FormattedValueSuffix = "chips";

            m_CenterFreq.Accuracy = AccuracyFactory.Complex(11, 0);
            m_CenterFreq.FormatString = "{0:A11}Hz";
            m_CenterFreq.Key = "Center Frequency";
            m_CenterFreq.DisplayName = SoftpanelResources.CenterFreq;
            // When the center frequency is a per-input set, each input gets its own default and
            // range; otherwise a single plain parameter is built instead.
            InputFreqSetParameter cset = m_CenterFreq as InputFreqSetParameter;
            if (cset != null)
            {
                // The Port1 entry defaults to 1e9 Hz and takes its range from FreqMin and FreqMax.
                IFrequencyParameter parm = (IFrequencyParameter)cset.GetFreqParm(SignalInput.Port1);
                parm.DefaultValue = 1e9;
                parm.Value = parm.DefaultValue;
                parm.MaxValue = (double)m_Platform["FreqMax"];
                parm.MinValue = (double)m_Platform["FreqMin"];

                // The Diff5 entry uses the separate baseband IQ limits and default from the
                // platform table, not the RF ones.
                IFrequencyParameter parm2 = (IFrequencyParameter)cset.GetFreqParm(SignalInput.Diff5);
                parm2.DefaultValue = (double)m_Platform["BbiqCFDefault"];
                parm2.Value = parm2.DefaultValue;
                parm2.MinValue = (double)m_Platform["BbiqFreqMin"];
                parm2.MaxValue = (double)m_Platform["BbiqFreqMax"];
            }
            else
            {
                // This replaces the set parameter, so the formatting set a few lines above is
                // applied again here to the new object.
                m_CenterFreq = new FrequencyParameter();
                m_CenterFreq.Accuracy = AccuracyFactory.Complex(11, 0);
                m_CenterFreq.Key = "Center Frequency";
                m_CenterFreq.FormatString = "{0:A11}Hz";
                m_CenterFreq.FormattedValue = "10.000000000 GHz";
                m_CenterFreq.MaxValue = (double)m_Platform["FreqMax"];
                m_CenterFreq.MinValue = (double)m_Platform["FreqMin"];
                m_CenterFreq.DefaultValue = (double)m_Platform["CFDefault"];
                m_CenterFreq.Value = m_CenterFreq.DefaultValue;
                
                // Saved and recalled as continuous state, as is the sample rate below.
                m_CenterFreq.SaveRecallType = StateType.Continuous;
                m_CenterFreq.DisplayName = SoftpanelResources.CenterFreq;
            }

            m_adcDitherState.Key = NameStringInput.AdcDitherState;
            m_adcDitherState.DefaultValue = true;
            m_adcDitherState.Value = m_adcDitherState.DefaultValue;

            m_CenterFreqStep.Key = "Center Frequency Step";
            // Accuracy is assigned again at the end of this block; that later fixed accuracy of 0
            // is the one that stays in effect.
            m_CenterFreqStep.Accuracy = new ComplexAccuracy(11, 0);
            m_CenterFreqStep.FormatString = "{0:A11}Hz";
            m_CenterFreqStep.FormattedValue = "10.000 MHz";
            m_CenterFreqStep.MaxValue = 10000000000.000000;
            m_CenterFreqStep.MinValue = 0.000000;
            // The default step is 1.25e6 Hz and may be set anywhere from 0 up to 1e10 Hz.
            m_CenterFreqStep.DefaultValue = 1.25e6;
            m_CenterFreqStep.Value = m_CenterFreqStep.DefaultValue;
            m_CenterFreqStep.DisplayName = "CF Step";
            m_CenterFreqStep.Accuracy = new FixedAccuracy(0);


            m_CenterFreqStepState.Key = "Center Frequency Step State";
            m_CenterFreqStepState.FormattedValue = "On";
            m_CenterFreqStepState.DefaultValue = true;
            m_CenterFreqStepState.Value = true;
           
            m_InternalPreamp.Key = "Internal Preamp";
            // Message shown when the preamp setting is disabled, read from the shared resource
            // catalog.
            m_InternalPreamp.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.MsgInternalPreampNotAvailable);
            m_InternalPreamp.DefaultValue = false;
            m_InternalPreamp.Value = false;

            m_InfoBw.Key = NameStringInput.InfoBw;
            m_InfoBw.FormatString = "{0:A5}Hz";
            // The upper bound depends on the platform; the lower bound is fixed at 1 kHz and the
            // default is 1.5 MHz.
            m_InfoBw.MaxValue = InfoBwUtils.GetMaxInfoBW(m_Platform);
            m_InfoBw.MinValue = 1e3;
            m_InfoBw.DefaultValue = 1.5e6;
            m_InfoBw.Value = m_InfoBw.DefaultValue;
            m_InfoBw.Accuracy = AccuracyFactory.Fixed(0);
            m_InfoBw.DisplayName = SoftpanelResources.InfoBw;
            // Entries are quantized with a fixed accuracy of 0, matching the display accuracy just
            // above.
            m_InfoBw.EntryQuantizer = new FixedAccuracyQuantizer(0);

            m_InternalPreampBand.Key = "Internal Preamp Band";
            m_InternalPreampBand.Members.Add(new EnumMemberInfo(PreampBand.Low, "Low", "LOW", 1, true, true));
            m_InternalPreampBand.Members.Add(new EnumMemberInfo(PreampBand.Full, "Full", "FULL", 2, true, true));
            // Of the two registered bands, Low is both the default and the starting value.
            m_InternalPreampBand.DefaultValue = PreampBand.Low;
            m_InternalPreampBand.Value = PreampBand.Low;

            // The key is set again here to the shared constant, which holds the same "Time
            // Corrections" text used in the constructor.
            m_TimeCorrections.Key = NameStringInput.TimeCorrections;
            m_TimeCorrections.DefaultValue = OnOffAuto.On;
            m_sampleRate.Key = NameStringInput.SampleRate;
            // NaN is accepted as a value for this parameter; the default is 7.5e6.
            m_sampleRate.NanAllowed = true;
            m_sampleRate.DefaultValue = 7.5e6;
            m_sampleRate.Value = m_sampleRate.DefaultValue;
            m_sampleRate.SaveRecallType = StateType.Continuous;
        }

        /// <summary>
        /// Only some parameters get a command path here: info bandwidth, time corrections, sample
        /// rate and ADC dither are configured in Initialize but not bound in this method.
        /// </summary>
        private void SetupScpiCommand(string node)
        {
            // For example, a node of "RHO" gives "[:SENSe]:RHO", so the interval binds to
            // "[:SENSe]:RHO:SWEep:POINts"; the other paths are fixed strings.
            string measNode = "[:SENSe]:" + node;

            SetScpiCommand(m_MeasInterval, measNode + ":SWEep:POINts");
            SetScpiCommand(m_CenterFreqStep, "[:SENSe]:FREQuency:CENTer:STEP[:INCRement]");
            SetScpiCommand(m_CenterFreqStepState, "[:SENSe]:FREQuency:CENTer:STEP:AUTO");
            // Preamp commands are registered only when the instrument reports an internal preamp,
            // so on other hardware those SCPI paths do not exist.
            if (IoUtils.InternalPreampAvailable)
            {
                SetScpiCommand(m_InternalPreamp, ScpiStrings.SensPowRfGainStat);
                SetScpiCommand(m_InternalPreampBand, ScpiStrings.SensPowRfGainBand);
            }
            InputFreqSetParameter cset = m_CenterFreq as InputFreqSetParameter;
            if (cset != null)
            {
                // The set parameter builds its own command tree through the base class's SCPI
                // extender, in place of a single binding.
                cset.CreateScpi(_scpiExtender);
            }
            else
            {
                SetScpiCommand(m_CenterFreq, "[:SENSe]:FREQuency:CENTer", true, true);
            }
        }
        #endregion
    }

    /// <summary>
    /// Summary description for NameStringInput.
    /// </summary>
    [DesignerCategory("")]
    public class NameStringInput
    {
        /// <summary>
        /// Constant keys that name input parameters and stored state; MeasInterval, InfoBw,
        /// TimeCorrections, SampleRate and AdcDitherState are used as parameter keys in the factory
        /// above.
        /// </summary>
        public const string MeasInterval = "MeasInterval"; 
        public const string IfGainLowHigh = "IfGainLowHigh";
        public const string InfoBw = "InfoBw";
        public const string TimeCorrections = "Time Corrections";
        public const string SampleRate = "SampleRate";
        public const string AdcDitherState = "EVDO Rho AdcDitherState";

        public NameStringInput()
        {
        }
    }

    /// <summary>
    /// Summary description for NameStringMarker.
    /// </summary>
    [DesignerCategory("")]
    public class NameStringMarker
    {
        /// <summary>
        /// A const is copied into any code that uses it when that code is compiled, while the
        /// static readonly fields below are read when the code runs.
        /// </summary>
        public const string FakeMarkerTrace = "FakeMarkerTrace";

        public static readonly string IsMarkerFctnOn = "RhoWcdmaIsMarkerFctnOn";
        public static readonly string FakeCenterFreq = "RhoWcdmaFakeCenterFreq";
        public static readonly string FakeSpan = "RhoWcdmaFakeSpan";

        public static readonly string GraphIqMeasuredPolar = "GraphIqMeasuredPolar";
        public static readonly string GraphCompositeMagError = "GraphCompositeMagError";
        public static readonly string GraphCompositePhaseError = "GraphCompositePhaseError";
        public static readonly string GraphCompostieEvm = "GraphCompostieEvm";
        public static readonly string GraphCodeDomainPower = "GraphCodeDomainPower";
        public static readonly string GraphIQWaveform = "GraphIQWaveform";
        public static readonly string GraphChipPower = "GraphChipPower";

        public NameStringMarker()
        {
        }
    }
}
