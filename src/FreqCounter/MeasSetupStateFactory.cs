/*
 * Builds the measurement-setup parameters (tuning frequency, span, gate time, resolution bandwidth
 * and filter shape, threshold, and the auto flags) and keeps each in a private field. The
 * constructor hands the data dictionary and measNode to ConfigureComponent, which creates each
 * parameter and sets its limits, default, key and save/recall type. For most parameters it passes
 * a SCPI path built from measNode to SetScpiCommand. The span maximum comes from the
 * "PlatformDatabase" hashtable in the data dictionary.
 */
using System;
using System.Collections;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FreqCounter
{
    public class MeasSetupStateFactory : StateFactoryBase
    {
        private IFrequencyParameter _tuningFreq;
        private IBooleanParameter _tuningMode;
        private ITimeParameter _gateTime;
        private IBooleanParameter _gateTimeMode;
        private IFrequencyParameter _rbw;
        private IAmplitudeParameter _threshold;
        private IBooleanParameter _thresholdMode;
        private IFrequencyParameter _span;
        private IEnumParameter<FilterType> _rbwShape;

        /// <summary>
        /// Passes a fixed name to the base, then builds every parameter before the constructor
        /// returns.
        /// </summary>
        public MeasSetupStateFactory(IDataDictionary data, string measNode)
            : base("MeasSetupStateFactory")
        {
            ConfigureComponent(data, measNode);
        }

        /// <summary>
        /// Public, so it can be called again; each call creates new parameter objects and
        /// overwrites the fields, discarding values set on the old ones. A SCPI path is the
        /// optional [:SENSe] node, then measNode, then a suffix; for example, measNode "FCO" gives
        /// "[:SENSe]:FCO:TFRequency".
        /// </summary>
        public void ConfigureComponent(IDataDictionary data, string measNode)
        {
            #region -Tuning Frequency Setup-

            _tuningFreq = new FrequencyParameter();
            _tuningFreq.CustomerVisible = true;
            _tuningFreq.DisabledErrorMessage = "";
            _tuningFreq.DisplayName = "";
            // DefaultValue must be set before Value, because Value is then copied from
            // DefaultValue.
            _tuningFreq.DefaultValue = 1e9;
            _tuningFreq.MinValue = 100e3;
            _tuningFreq.Value = _tuningFreq.DefaultValue;
            _tuningFreq.Key = "TuningFreq";
            _tuningFreq.StepProvider = new DigitStepProvider(1);
            _tuningFreq.RpgProvider = new DigitStepProvider(3);
            _tuningFreq.SaveRecallType = SaveRecallType.RequiredForRecall;
            SetScpiCommand(_tuningFreq, "[:SENSe]:" + measNode + ":TFRequency");

            #endregion

            // The "SpanMax" entry is unboxed with a cast, so this throws if that entry is null or
            // holds a boxed type other than double.
            Hashtable platformDatabase = data.SafeGet<Hashtable>("PlatformDatabase");
            // The span's default and starting value of 100e3 come from this local named RBW. Span
            // and the filter shape are the only parameters given no SCPI command here.
            double RBW = 100e3;
            double RBW_MAX = (double)platformDatabase["SpanMax"];
            _span = new FrequencyParameter();
            _span.FormatString = "{0:A9}Hz";
            _span.Key = "Span";
            _span.MaxValue = RBW_MAX;
            _span.MinValue = 10.0;
            _span.Value = _span.DefaultValue = RBW;

            _tuningMode = new BooleanParameter();
            _tuningMode.CustomerVisible = true;
            _tuningMode.DisabledErrorMessage = "";
            _tuningMode.DisplayName = "";
            // The chained assignment stores true in both Value and DefaultValue; the other auto
            // flags follow the same pattern.
            _tuningMode.DefaultValue = _tuningMode.Value = true;
            _tuningMode.Key = "TuningFreqMode";
            _tuningMode.SaveRecallType = SaveRecallType.RequiredForRecall;
            SetScpiCommand(_tuningMode, "[:SENSe]:" + measNode + ":TAUTo");


            #region -Gate Time Setup-

            _gateTime = new TimeParameter();
            _gateTime.CustomerVisible = true;
            _gateTime.DisabledErrorMessage = "";
            _gateTime.DisplayName = "";
            _gateTime.DefaultValue = _gateTime.Value = 0.1;
            _gateTime.MinValue = 1e-6;
            _gateTime.MaxValue = 500e-3;
            _gateTime.Key = "GateTime";
            _gateTime.StepProvider = new LinearSequenceProvider(10e-3);
            _gateTime.RpgProvider = new LinearSequenceProvider(1e-3);
            _gateTime.SaveRecallType = SaveRecallType.RequiredForRecall;
            SetScpiCommand(_gateTime, "[:SENSe]:" + measNode + ":GLENgth");

            _gateTimeMode = new BooleanParameter();
            _gateTimeMode.CustomerVisible = true;
            _gateTimeMode.DisabledErrorMessage = "";
            _gateTimeMode.DisplayName = "";
            _gateTimeMode.DefaultValue = _gateTimeMode.Value = true;
            _gateTimeMode.Key = "GateTimeMode";
            _gateTimeMode.SaveRecallType = SaveRecallType.RequiredForRecall;
            SetScpiCommand(_gateTimeMode, "[:SENSe]:" + measNode + ":GAUTo");

            #endregion

            #region -Res BW-
            // Only Value is set here (Gaussian), with no DefaultValue and
            // SaveRecallType.Undefined, unlike the recall-required parameters around it.
            _rbwShape = new EnumParameter<FilterType>(true, null);
            _rbwShape.Key = "Resolution Bandwidth Shape";
            _rbwShape.Value = FilterType.Gaussian;
            _rbwShape.SaveRecallType = SaveRecallType.Undefined;

            _rbw = new FrequencyParameter();
            _rbw.CustomerVisible = true;
            _rbw.DisabledErrorMessage = "";
            _rbw.DisplayName = "";
            _rbw.DefaultValue = 1000.0;
            _rbw.MaxValue = 3e6;
            _rbw.MinValue = 1.0;
            _rbw.Value = _rbw.DefaultValue;
            _rbw.Key = "Resolution Band Width";
            // Both RBW providers are built from the data dictionary rather than from the fixed
            // number given to the other numeric parameters' providers.
            _rbw.StepProvider = new RbwStepProvider(data);
            _rbw.RpgProvider = new RbwRpgProvider(data);
            _rbw.SaveRecallType = SaveRecallType.RequiredForRecall;
            SetScpiCommand(_rbw, "[:SENSe]:" + measNode + ":RBW");
            #endregion

            #region -Threshold Setup-

            _threshold = new AmplitudeParameter();
            // Both the default and the value of the unit are dBm, matching the dBm suffix in the
            // format string. The default of -57.0 lies within the -100 to 30 limits, and NaN is
            // rejected.
            _threshold.AmplitudeUnit = new AmplitudeUnitParameter(null) { DefaultValue = AntennaAmplitudeUnit.dBm, Value = AntennaAmplitudeUnit.dBm };
            _threshold.FormatString = "{0:A6}dBm";
            _threshold.Value = _threshold.DefaultValue = -57.0;
            _threshold.MaxValue = 30;
            _threshold.MinValue = -100;
            _threshold.NanAllowed = false;
            _threshold.Accuracy = AccuracyFactory.Fixed(3);
            _threshold.RpgProvider = new LinearSequenceProvider(1.0);
            _threshold.StepProvider = new LinearSequenceProvider(10.0);
            _threshold.CustomerVisible = true;
            _threshold.DisabledErrorMessage = "";
            _threshold.Key = "Threshold";
            _threshold.SaveRecallType = SaveRecallType.RequiredForRecall;
            SetScpiCommand(_threshold, "[:SENSe]:" + measNode + ":THReshold");

            _thresholdMode = new BooleanParameter();
            _thresholdMode.CustomerVisible = true;
            _thresholdMode.DisabledErrorMessage = "";
            _thresholdMode.DisplayName = "";
            _thresholdMode.DefaultValue = _thresholdMode.Value = true;
            _thresholdMode.Key = "ThresholdMode";
            _thresholdMode.SaveRecallType = SaveRecallType.RequiredForRecall;
            // The threshold auto flag's path is the threshold path with :AUTO appended.
            SetScpiCommand(_thresholdMode, "[:SENSe]:" + measNode + ":THReshold:AUTO");
            #endregion
        }
    }
}
