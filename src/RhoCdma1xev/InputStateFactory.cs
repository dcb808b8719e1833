/*
 * Builds and configures the input-side parameters of an EV-DO Rho measurement: measure interval,
 * center frequency and its step, internal preamp and band, info bandwidth, time corrections,
 * sample rate and ADC dither. The constructor creates every parameter object, then Initialize
 * fills in keys, limits and defaults (some taken from the platform Hashtable), and
 * SetupScpiCommand binds a subset of them to SCPI paths through the StateFactoryBase helpers. The
 * center frequency comes either as a per-input set (RF and BBIQ) or as a single plain frequency
 * parameter. Both later steps pick the branch with the same type test, so they always agree. Two
 * constant classes hold the string keys for input and marker state.
 */
using System.Collections;

using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;

using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Utils;

using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;

namespace BriroDor.Measurements.RhoCdma1xev
{
    [System.ComponentModel.DesignerCategory("")]
    public class InputStateFactory : BriroDor.Application.StateFactoryBase
    {
        /// <summary>
        /// Measure interval in chips. Limits and default are set in Initialize, and its SCPI path
        /// is built from the measurement node.
        /// </summary>
        private Keysight.SA.Data.IIntParameter m_MeasInterval;
        private Keysight.SA.Data.IFrequencyParameter m_CenterFreq;
        private Keysight.SA.Data.IFrequencyParameter m_CenterFreqStep;
        private Keysight.SA.Data.IBooleanParameter m_CenterFreqStepState;
        private Keysight.SA.Data.IBooleanParameter m_InternalPreamp;
        private Keysight.SA.Data.IEnumParameter m_InternalPreampBand;
        private Keysight.SA.Data.IFrequencyParameter m_InfoBw;
        private Keysight.SA.Data.IEnumParameter m_TimeCorrections;
        private Keysight.SA.Data.IDoubleParameter m_sampleRate;
        private Keysight.SA.Data.IBooleanParameter m_adcDitherState;
        /// <summary>
        /// Platform capability table. Initialize unboxes entries such as "FreqMax", "FreqMin",
        /// "CFDefault" and the Bbiq keys as double, so they must be present and boxed doubles or
        /// the casts throw.
        /// </summary>
        private Hashtable m_Platform;

        #region Public Constructor

        public InputStateFactory(Hashtable platform, string measNode, IDataDictionary data)
            : base("InputStateFactory")
        {
            // Stored before any other step because Initialize reads limits and defaults from it
            // and also passes it when the center frequency set is created.
            m_Platform = platform;
            m_MeasInterval = new IntParameter();
            if (m_CenterFreq == null)
            {
                m_CenterFreq = Keysight.SA.Data.InputFreqSetParameter.CreateInputFreqSetParameter("[:SENSe]:FREQuency", ":CENTer", m_Platform, "Cdma1xevRho:CF");
            }
            m_adcDitherState = new BooleanParameter();
            m_CenterFreqStep = new FrequencyParameter();
            m_CenterFreqStepState = new BooleanParameter();
            
            m_InternalPreamp = new BooleanParameter();
            m_InternalPreampBand = new EnumParameter<PreampBand>(false, null);
            m_InfoBw = new FrequencyParameter();
            m_TimeCorrections = new EnumParameter<OnOffAuto>(true, null);
            m_TimeCorrections.Key = "Time Corrections";
            m_TimeCorrections.DefaultValue = OnOffAuto.Auto;
            m_TimeCorrections.Value = OnOffAuto.Auto;
            m_sampleRate = new DoubleParameter();

            // Initialize must run after every field is constructed, since it dereferences them
            // all. It must also run before SetupScpiCommand, because it may replace m_CenterFreq,
            // and that decides which SCPI branch is taken.
            Initialize();
            SetupScpiCommand(measNode);
        }

        private void Initialize()
        {
            // Set meas interval
            m_MeasInterval.DisabledErrorMessage = "";
            m_MeasInterval.EntryQuantizer = null;
            m_MeasInterval.FormatString = "{0:D}";
            m_MeasInterval.FormattedValue = "0";
            m_MeasInterval.Key = NameStringInput.MeasInterval;
            // Allowed range is 128 to 5120 chips, default 2048. Front-panel steps move by 1 and
            // the knob moves by 10.
            m_MeasInterval.MaxValue = 5120;
            m_MeasInterval.MinValue = 128;
            m_MeasInterval.DefaultValue = 2048;
            m_MeasInterval.Value = m_MeasInterval.DefaultValue;
            m_MeasInterval.StepProvider = new ConstantStepProvider(1.0);
            m_MeasInterval.RpgProvider = new ConstantStepProvider(10.0);
            m_MeasInterval.DisplayName = "Meas Interval";
            m_MeasInterval.FormattedValueSuffix = "chips";


            // Set center frequency
            m_CenterFreq.Accuracy = AccuracyFactory.Complex(11, 0);
            m_CenterFreq.FormatString = "{0:A11}Hz";
            m_CenterFreq.Key = "Center Frequency";
            m_CenterFreq.DisplayName = SoftpanelResources.CenterFreq;

            // A null result means the factory returned some other parameter type. In that case the
            // else branch swaps in a single plain frequency parameter.
            Keysight.SA.Data.InputFreqSetParameter freqSetparam = m_CenterFreq as Keysight.SA.Data.InputFreqSetParameter;
            if (freqSetparam != null)
            {
                // Each signal input keeps its own center frequency. RF defaults to 1 GHz within
                // the platform's FreqMin..FreqMax, and BBIQ uses its own platform default and
                // limits.
                IFrequencyParameter freqRf = freqSetparam.GetFreqParm(SignalInput.Rf);
                freqRf.DefaultValue = 1000000000.0; // 1 GHz
                freqRf.Value = freqRf.DefaultValue;
                freqRf.MaxValue = (double)m_Platform["FreqMax"];
                freqRf.MinValue = (double)m_Platform["FreqMin"];

                IFrequencyParameter freqBbiq = freqSetparam.GetFreqParm(SignalInput.Bbiq);
                freqBbiq.DefaultValue = (double)m_Platform["BbiqCFDefault"];
                freqBbiq.Value = freqBbiq.DefaultValue;
                freqBbiq.MinValue = (double)m_Platform["BbiqFreqMin"];
                freqBbiq.MaxValue = (double)m_Platform["BbiqFreqMax"];
            }
            else
            {
                // For BBIQ only instruments
                m_CenterFreq = new FrequencyParameter();
                m_CenterFreq.Accuracy = AccuracyFactory.Complex(11, 0);
                m_CenterFreq.Key = "Center Frequency"; // Use the same key so it can recall an old state file
                m_CenterFreq.FormatString = "{0:A11}Hz";
                m_CenterFreq.FormattedValue = "10.000000000 GHz";
                m_CenterFreq.MaxValue = (double)m_Platform["FreqMax"];
                m_CenterFreq.MinValue = (double)m_Platform["FreqMin"];
                m_CenterFreq.DefaultValue = (double)m_Platform["CFDefault"];
                m_CenterFreq.Value = m_CenterFreq.DefaultValue;
                // Kept with SaveRecallType.Equal so a recalled state is applied unchanged.
                m_CenterFreq.SaveRecallType = SaveRecallType.Equal;
                m_CenterFreq.DisplayName = SoftpanelResources.CenterFreq;
            }
            
            // Set the measurement object with default ADC dither state
            m_adcDitherState.Key = "EVDO Rho AdcDitherState";
            m_adcDitherState.DefaultValue = true;
            m_adcDitherState.Value = m_adcDitherState.DefaultValue;

            // Set Center Freq Step
            m_CenterFreqStep.Key = "Center Frequency Step";
            m_CenterFreqStep.Accuracy = new ComplexAccuracy(11, 0);
            m_CenterFreqStep.FormatString = "{0:A11}Hz";
            m_CenterFreqStep.FormattedValue = "10.000 MHz";
            // The step may range from 0 to 10 GHz and defaults to 1.25 MHz.
            m_CenterFreqStep.MaxValue = 10000000000.0;
            m_CenterFreqStep.MinValue = 0.0;
            m_CenterFreqStep.DefaultValue = 1.25e+6;
            m_CenterFreqStep.Value = m_CenterFreqStep.DefaultValue;
            m_CenterFreqStep.DisplayName = "CF Step";
            // Assigned after the ComplexAccuracy above, so FixedAccuracy(0) is the accuracy left
            // in effect.
            m_CenterFreqStep.Accuracy = new FixedAccuracy(0);

            // Set Center Freq Step State
            m_CenterFreqStepState.Key = "Center Frequency Step State";
            m_CenterFreqStepState.FormattedValue = "On";
            // Step state starts on.
            m_CenterFreqStepState.DefaultValue = true;
            m_CenterFreqStepState.Value = true;

            // Set Internal Preamp
            m_InternalPreamp.Key = "Internal Preamp";
            m_InternalPreamp.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.Capabilities_InternalPreamp);
            m_InternalPreamp.DefaultValue = false;
            m_InternalPreamp.Value = false;

            // Set InfoBw
            m_InfoBw.Key = "InfoBw";
            m_InfoBw.FormatString = "{0:A5}Hz";
            // The upper limit comes from InfoBwUtils for this platform, and the lower limit is 1
            // kHz. The default is 1.5 MHz, and entries are quantized with
            // FixedAccuracyQuantizer(0).
            m_InfoBw.MaxValue = InfoBwUtils.GetMaxInfoBW(m_Platform);
            m_InfoBw.MinValue = 1000.0;
            m_InfoBw.DefaultValue = 1500000.0;
            m_InfoBw.Value = m_InfoBw.DefaultValue;
            m_InfoBw.Accuracy = AccuracyFactory.Fixed(0);
            m_InfoBw.DisplayName = SoftpanelResources.InfoBw;
            m_InfoBw.EntryQuantizer = new FixedAccuracyQuantizer(0);

            // Set Internal PreampBand - LOW or FULL
            m_InternalPreampBand.Key = "Internal Preamp Band";
            // Only Low and Full are registered as members, with Low as the default.
            m_InternalPreampBand.Members.Add(new EnumMemberInfo(PreampBand.Low, "Low", "LOW", 1, true, true));
            m_InternalPreampBand.Members.Add(new EnumMemberInfo(PreampBand.Full, "Full", "FULL", 2, true, true));
            m_InternalPreampBand.DefaultValue = PreampBand.Low;
            m_InternalPreampBand.Value = m_InternalPreampBand.DefaultValue;

            // Set TimeCorr
            m_TimeCorrections.Key = "Time Corrections";
            m_TimeCorrections.DefaultValue = OnOffAuto.Auto;

            // Set Sample Rate
            m_sampleRate.Key = "SampleRate";
            // NaN is an accepted value here. The default is 7.5e6 and recall is set to Equal.
            m_sampleRate.NanAllowed = true;
            m_sampleRate.DefaultValue = 7.5e+06;
            m_sampleRate.Value = m_sampleRate.DefaultValue;
            m_sampleRate.SaveRecallType = SaveRecallType.Equal;
        }

        private void SetupScpiCommand(string node)
        {
            // Root for measurement-specific commands. For example, a node of "RHO" gives
            // "[:SENSe]:RHO:SWEep:POINts" for the measure interval.
            var meas = "[:SENSe]:" + node;
            
            SetScpiCommand(m_MeasInterval, meas + ":SWEep:POINts");
            // CF step and its auto state use fixed frequency-subsystem paths that do not depend on
            // the node.
            SetScpiCommand(m_CenterFreqStep, "[:SENSe]:FREQuency:CENTer:STEP[:INCRement]");
            SetScpiCommand(m_CenterFreqStepState, "[:SENSe]:FREQuency:CENTer:STEP:AUTO");
                       
            // The preamp state and band get SCPI bindings only when IoUtils reports an internal
            // preamp. Their defaults are still set in Initialize either way.
            if (IoUtils.InternalPreampAvailable)
            {
                SetScpiCommand(m_InternalPreamp, ScpiStrings.SensPowRfGainStat);
                SetScpiCommand(m_InternalPreampBand, ScpiStrings.SensPowRfGainBand);
            }
       

            // Same type test as in Initialize, so the branch taken here matches the parameter that
            // Initialize left in place.
            Keysight.SA.Data.InputFreqSetParameter freqSetparam = m_CenterFreq as Keysight.SA.Data.InputFreqSetParameter;
            if (freqSetparam != null)
            {
                // The frequency set registers its own per-input SCPI commands through the base
                // class's extender.
                freqSetparam.CreateScpi(_scpiExtender);
            }
            else
            {
                // For BBIQ only instruments
                SetScpiCommand(m_CenterFreq, "[:SENSe]:FREQuency:CENTer", true, true);
            }
        }

       
        #endregion


    }

    [System.ComponentModel.DesignerCategory("")]
    public class NameStringInput
    {
        /// <summary>
        /// The MeasInterval key is the one Initialize uses for the measure interval parameter.
        /// </summary>
        public const string MeasInterval = "MeasInterval";
        public const string IfGainLowHigh = "IfGainLowHigh";
        public const string InfoBw = "InfoBw";
        /// <summary>
        /// These three values are the same text as the keys assigned to time corrections, sample
        /// rate and ADC dither in InputStateFactory.Initialize.
        /// </summary>
        public const string TimeCorrections = "Time Corrections";
        public const string SampleRate = "SampleRate";
        public const string AdcDitherState = "EVDO Rho AdcDitherState";
    }

    [System.ComponentModel.DesignerCategory("")]
    public class NameStringMarker
    {
        /// <summary>
        /// String constants for marker state keys and graph identifiers. Only their literal values
        /// are defined here.
        /// </summary>
        public const string IsMarkerFctnOn = "RhoWcdmaIsMarkerFctnOn";
        public const string FakeCenterFreq = "RhoWcdmaFakeCenterFreq";
        public const string FakeSpan = "RhoWcdmaFakeSpan";
        public const string FakeMarkerTrace = "FakeMarkerTrace";

        public const string GraphIqMeasuredPolar = "GraphIqMeasuredPolar";
        public const string GraphCompositeMagError = "GraphCompositeMagError";
        public const string GraphCompositePhaseError = "GraphCompositePhaseError";
        public const string GraphCompostieEvm = "GraphCompostieEvm";
        public const string GraphCodeDomainPower = "GraphCodeDomainPower";
        public const string GraphIQWaveform = "GraphIQWaveform";
        public const string GraphChipPower = "GraphChipPower";

    }
}
