/*
 * Builds the amplitude and display settings for several measurements, one factory class per
 * measurement family, each deriving from MmrAmptdStateFactoryBase. Each constructor first runs the
 * base-class setup steps and then its own AddDisplayUnitComponents override. That override creates
 * a display-unit enum parameter and a ratio-reference parameter. Both are bound to SCPI commands
 * built from the measurement node, so a node of "AUDFreq" gives ":DISPlay:AUDFreq:UNIT" and
 * ":DISPlay:AUDFreq:RREFerence". In every class the two parameters use the keys "DisplayUnit" and
 * "RatioReference", so code that finds settings by key does not depend on which factory made them.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.Types;
using BriroDor.Common;
using BriroDor.Application.ResourceCatalog;
 
namespace BriroDor.Measurements
{
    /// <summary>
    /// Factory for RF power measurements, where the ratio reference is an absolute power in dBm.
    /// </summary>
    public class MmrAmptdStateFactory : MmrAmptdStateFactoryBase
    {
        protected IEnumParameter<MmrPowerDisplayUnit> _displayRfUnit;
 
        /// <summary>
        /// The Y-axis unit is kept as a field because the ratio reference below is given this same
        /// object as its unit, so both share one unit setting.
        /// </summary>
        protected IAmplitudeUnitParameter _amplitudeUnit;
 
        protected IAmplitudeParameter _ratioRfAmptdRef;
 
        /// <summary>
        /// The steps run in order: common components, then RF input components (isPreampSettable is
        /// passed on and defaults to true), then display units, which read _data and _measNode.
        /// </summary>
        public MmrAmptdStateFactory(IDataDictionary data, string measNode, bool isPreampSettable = true)
            : base(data, measNode)
        {
            AddCommonComponents();
 
            AddRfInputCommonComponents(isPreampSettable);
 
            AddDisplayUnitComponents();
        }
 
        /// <summary>
        /// The Y-axis unit is created before the ratio reference because the reference links to
        /// _amplitudeUnit further down.
        /// </summary>
        protected override void AddDisplayUnitComponents()
        {
            //Initialize y axis units
            _amplitudeUnit = new AmplitudeUnitParameter();
            // Both the default and the current value start at dBm, so a newly built parameter is
            // already at its default.
            _amplitudeUnit.Key = "Y Axis Unit";
            _amplitudeUnit.DefaultValue = AntennaAmplitudeUnit.dBm;
            _amplitudeUnit.Value = AntennaAmplitudeUnit.dBm;
 
            _displayRfUnit = new EnumParameter<MmrPowerDisplayUnit>(true);
            // The chained assignment sets Value first and then DefaultValue to the same dBm
            // member.
            _displayRfUnit.DefaultValue = _displayRfUnit.Value = MmrPowerDisplayUnit.dBm;
            _displayRfUnit.CustomerVisible = true;
            _displayRfUnit.DisabledErrorMessage = "";
            _displayRfUnit.Key = "DisplayUnit";
            _displayRfUnit.SaveRecallType = VSA_SystemSettingType.CHANNEL_BUT_NOT_VIEW_SPECIFIC;
            // The command path is built from the node string, so a node of "PSENsor" would give
            // ":DISPlay:PSENsor:UNIT".
            SetScpiCommand(_displayRfUnit, ":DISPlay:" + _measNode + ":UNIT");
 
            // The reference is limited to -150 to 30 dBm and starts at 0 dBm. NanAllowed below
            // also lets it hold NaN.
            const double DEFAULT_RATIO_REF_MIN = -150.0;        // dBm
            const double DEFAULT_RATIO_REF_MAX = 30.0;          // dBm
            _ratioRfAmptdRef = new AmplitudeParameter();
            _ratioRfAmptdRef.DefaultValue = _ratioRfAmptdRef.Value = 0.0;
            _ratioRfAmptdRef.FormatString = "{0:A6}dBm";
            _ratioRfAmptdRef.MaxValue = DEFAULT_RATIO_REF_MAX;
            _ratioRfAmptdRef.MinValue = DEFAULT_RATIO_REF_MIN;
            _ratioRfAmptdRef.NanAllowed = true;
            _ratioRfAmptdRef.Accuracy = AccuracyFactory.Fixed(3);
            // The reference uses the shared Y-axis unit object instead of a private one, so
            // changing the Y-axis unit changes the unit the reference is shown in.
            _ratioRfAmptdRef.AmplitudeUnit = _amplitudeUnit;
            // The impedance is looked up by key in the shared data dictionary, so the power
            // reference uses the same impedance parameter as the rest of the measurement.
            _ratioRfAmptdRef.Impedance = _data.SafeGet<IImpedanceParameter>("Impedance");
            _ratioRfAmptdRef.RpgProvider = new FixedProvider(0.01, true);
            _ratioRfAmptdRef.StepProvider = new FixedProvider(1, true);
            _ratioRfAmptdRef.CustomerVisible = true;
            _ratioRfAmptdRef.DisabledErrorMessage = "";
            _ratioRfAmptdRef.DisplayNameGetMethod = SoftpanelResources.Methods.RefValue;
            _ratioRfAmptdRef.Key = "RatioReference";
            _ratioRfAmptdRef.SaveRecallType = VSA_SystemSettingType.CHANNEL_BUT_NOT_VIEW_SPECIFIC;
            SetScpiCommand(_ratioRfAmptdRef, ":DISPlay:" + _measNode + ":RREFerence");
        }
 
 
    }
 
    /// <summary>
    /// Factory for frequency-counter measurements, where the ratio reference is a frequency in
    /// hertz.
    /// </summary>
    public class MmrFreqAmptdStateFactory : MmrAmptdStateFactoryBase
    {
        protected IEnumParameter<FreqCounterDisplayUnit> _displayUnit;
 
        protected IFrequencyParameter _ratioFreqRef;
 
        /// <summary>
        /// The preamp flag is always passed as true here, unlike MmrAmptdStateFactory, where the
        /// caller chooses it.
        /// </summary>
        public MmrFreqAmptdStateFactory(IDataDictionary data, string measNode) :
            base(data, measNode)
        {
            AddCommonComponents();
 
            AddRfInputCommonComponents(true);
 
            AddDisplayUnitComponents();
        }
 
        protected override void AddDisplayUnitComponents()
        {
 
            _displayUnit = new EnumParameter<FreqCounterDisplayUnit>(true);
            _displayUnit.DefaultValue = _displayUnit.Value = FreqCounterDisplayUnit.Hertz;
            _displayUnit.CustomerVisible = true;
            _displayUnit.DisabledErrorMessage = "";
            _displayUnit.Key = "DisplayUnit";
            _displayUnit.SaveRecallType = VSA_SystemSettingType.CHANNEL_BUT_NOT_VIEW_SPECIFIC;
            SetScpiCommand(_displayUnit, ":DISPlay:" + _measNode + ":UNIT");
 
            // The product is worked out in int, and 1,000,000,000 fits below int's maximum of
            // 2,147,483,647, so the default is 1e9 Hz (1 GHz) with no overflow.
            const double DEFAULT_RATIO_REF = 1 * 1000 * 1000 * 1000;   // GHz
            const double DEFAULT_RATIO_REF_MIN = 1;                     // Hz
            _ratioFreqRef = new FrequencyParameter();
            // Only a lower limit of 1 Hz is set here. Unlike the other ratio references, no
            // MaxValue is assigned.
            _ratioFreqRef.MinValue = DEFAULT_RATIO_REF_MIN;
            _ratioFreqRef.DefaultValue = _ratioFreqRef.Value = DEFAULT_RATIO_REF;
            _ratioFreqRef.Accuracy = AccuracyFactory.Fixed(3);
            _ratioFreqRef.RpgProvider = new FixedProvider(1, true);
            // The step is 1 * 10 = 10 Hz, ten times the 1 Hz knob increment set on the line above.
            _ratioFreqRef.StepProvider = new FixedProvider(1 * 10, true);
            _ratioFreqRef.CustomerVisible = true;
            _ratioFreqRef.DisabledErrorMessage = "";
            _ratioFreqRef.DisplayNameGetMethod = SoftpanelResources.Methods.RefValue;
            _ratioFreqRef.Key = "RatioReference";
            _ratioFreqRef.SaveRecallType = VSA_SystemSettingType.CHANNEL_BUT_NOT_VIEW_SPECIFIC;
            SetScpiCommand(_ratioFreqRef, ":DISPlay:" + _measNode + ":RREFerence");
        }
    }
 
    /// <summary>
    /// Factory for audio measurements. The node string decides which kind of unit and reference is
    /// built.
    /// </summary>
    public class AudioAmptdStateFactory : MmrAmptdStateFactoryBase
    {
        private IEnumParameter<AudFreqDisplayUnit> _displayAudioFreqUnit;
        private IEnumParameter<AudioLevelUnit> _displayAudioLevelUnit;
        private IEnumParameter<AudioRatioUnit> _displayAudioSinadUnit;
        private IEnumParameter<AudioRatioUnit> _displayAudioDistUnit;
        private IAmplitudeParameter _ratioAudioAmptdRef;
        private IFrequencyParameter _ratioFreqRef;
        /// <summary>
        /// Shared by the "AUDDist" and "AUDSinad" branches. Only one branch runs for each instance,
        /// so the field holds the reference for one of them.
        /// </summary>
        private IRelativeAmplitudeParameter _ratioRef;
 
        /// <summary>
        /// Unlike the RF factories, the constructor does not call AddRfInputCommonComponents. It
        /// only adds the common components and then the node-specific display components.
        /// </summary>
        public AudioAmptdStateFactory(
            IDataDictionary data,
            string measNode) :
            base(data, measNode)
        {
            AddCommonComponents();
            AddDisplayUnitComponents();
        }
 
        /// <summary>
        /// The node is matched exactly against four strings. Any other value, including a different
        /// letter case, matches no branch, so all seven fields stay null and no SCPI command is
        /// bound.
        /// </summary>
        protected override void AddDisplayUnitComponents()
        {
            if (_measNode == "AUDFreq")
            {
                _displayAudioFreqUnit = new EnumParameter<AudFreqDisplayUnit>(true);
                _displayAudioFreqUnit.DefaultValue = _displayAudioFreqUnit.Value = AudFreqDisplayUnit.Hertz;
                _displayAudioFreqUnit.CustomerVisible = true;
                _displayAudioFreqUnit.DisabledErrorMessage = "";
                _displayAudioFreqUnit.Key = "DisplayUnit";
                _displayAudioFreqUnit.SaveRecallType = VSA_SystemSettingType.CHANNEL_BUT_NOT_VIEW_SPECIFIC;
                SetScpiCommand(_displayAudioFreqUnit, ":DISPlay:" + _measNode + ":UNIT");
 
                // Frequency reference: 400 Hz by default, limited to 20 Hz to 500 kHz, with a 1 Hz
                // knob increment and a 10 Hz step.
                const double DEFAULT_RATIO_REF = 400;      //Hz
                const double DEFAULT_RATIO_REF_MIN = 20;    //Hz
                const double DEFAULT_RATIO_REF_MAX = 500e3;  //Hz
 
                _ratioFreqRef = new FrequencyParameter();
                _ratioFreqRef.MaxValue = DEFAULT_RATIO_REF_MAX;
                _ratioFreqRef.MinValue = DEFAULT_RATIO_REF_MIN;
                _ratioFreqRef.DefaultValue = _ratioFreqRef.Value = DEFAULT_RATIO_REF;
                _ratioFreqRef.Accuracy = AccuracyFactory.Fixed(3);
                _ratioFreqRef.RpgProvider = new FixedProvider(1, true);
                _ratioFreqRef.StepProvider = new FixedProvider(1 * 10, true);
                _ratioFreqRef.CustomerVisible = true;
                _ratioFreqRef.DisabledErrorMessage = "";
                _ratioFreqRef.DisplayNameGetMethod = SoftpanelResources.Methods.RefValue;
                _ratioFreqRef.Key = "RatioReference";
                _ratioFreqRef.SaveRecallType = VSA_SystemSettingType.CHANNEL_BUT_NOT_VIEW_SPECIFIC;
                SetScpiCommand(_ratioFreqRef, ":DISPlay:" + _measNode + ":RREFerence");
 
            }
            else if (_measNode == "AUDLevel")
            {
                _displayAudioLevelUnit = new EnumParameter<AudioLevelUnit>(true);
                _displayAudioLevelUnit.DefaultValue = _displayAudioLevelUnit.Value = AudioLevelUnit.V;
                _displayAudioLevelUnit.CustomerVisible = true;
                _displayAudioLevelUnit.DisabledErrorMessage = "";
                _displayAudioLevelUnit.Key = "DisplayUnit";
                _displayAudioLevelUnit.SaveRecallType = VSA_SystemSettingType.CHANNEL_BUT_NOT_VIEW_SPECIFIC;
                SetScpiCommand(_displayAudioLevelUnit, ":DISPlay:" + _measNode + ":UNIT");
 
                // Level reference: 100 mV (100e-3 Vrms) by default, limited to 1 mV to 20 V, with
                // a 1 mV knob increment and a 10 mV step.
                const double DEFAULT_RATIO_REF = 100e-3;      //Vrms
                const double DEFAULT_RATIO_REF_MIN = 1e-3;    //Vrms
                const double DEFAULT_RATIO_REF_MAX = 20;      //Vrms
 
                _ratioAudioAmptdRef = new AmplitudeParameter();
                _ratioAudioAmptdRef.DefaultValue = _ratioAudioAmptdRef.Value = DEFAULT_RATIO_REF;
                _ratioAudioAmptdRef.MaxValue = DEFAULT_RATIO_REF_MAX;
                _ratioAudioAmptdRef.MinValue = DEFAULT_RATIO_REF_MIN;
 
                // The internal unit is volts, so the default and the limits above are read as
                // volts and not as dBm.
                _ratioAudioAmptdRef.InternalUnit = AntennaAmplitudeUnit.V;
                // A private unit parameter fixed at volts is created here, so this reference does
                // not follow any Y-axis unit the way the RF power reference does.
                _ratioAudioAmptdRef.AmplitudeUnit = new AmplitudeUnitParameter()
                {
                    DefaultValue = AntennaAmplitudeUnit.V,
                    Value = AntennaAmplitudeUnit.V
                };
 
                _ratioAudioAmptdRef.RpgProvider = new FixedProvider(1e-3, true);
                _ratioAudioAmptdRef.StepProvider = new FixedProvider(10e-3, true);
                _ratioAudioAmptdRef.CustomerVisible = true;
                _ratioAudioAmptdRef.DisabledErrorMessage = "";
                _ratioAudioAmptdRef.DisplayNameGetMethod = SoftpanelResources.Methods.RefValue;
                _ratioAudioAmptdRef.Key = "RatioReference";
                _ratioAudioAmptdRef.SaveRecallType = VSA_SystemSettingType.CHANNEL_BUT_NOT_VIEW_SPECIFIC;
                SetScpiCommand(_ratioAudioAmptdRef, ":DISPlay:" + _measNode + ":RREFerence");
            }
            else if (_measNode == "AUDDist")
            {
                // Distortion is shown in percent by default, and its reference is a relative
                // amplitude with no absolute unit.
                _displayAudioDistUnit = new EnumParameter<AudioRatioUnit>(true);
                _displayAudioDistUnit.DefaultValue = _displayAudioDistUnit.Value = AudioRatioUnit.Percentage;
                _displayAudioDistUnit.CustomerVisible = true;
                _displayAudioDistUnit.DisabledErrorMessage = "";
                _displayAudioDistUnit.Key = "DisplayUnit";
                _displayAudioDistUnit.SaveRecallType = VSA_SystemSettingType.CHANNEL_BUT_NOT_VIEW_SPECIFIC;
                SetScpiCommand(_displayAudioDistUnit, ":DISPlay:" + _measNode + ":UNIT");
 
                // Distortion reference: 100 percent by default, limited to 0.01 to 500 percent,
                // with a 0.1 knob increment and a step of 1.
                const double DEFAULT_RATIO_REF = 100;    //percent
                const double DEFAULT_RATIO_REF_MIN = 0.01; //percent
                const double DEFAULT_RATIO_REF_MAX = 500;    //percent
 
                _ratioRef = new RelativeAmplitudeParameter();
                _ratioRef.DefaultValue = _ratioRef.Value = DEFAULT_RATIO_REF;
                _ratioRef.MaxValue = DEFAULT_RATIO_REF_MAX;
                _ratioRef.MinValue = DEFAULT_RATIO_REF_MIN;
                // NaN is rejected here, while the RF power reference allows it.
                _ratioRef.NanAllowed = false;
                _ratioRef.Accuracy = AccuracyFactory.Fixed(2);
                _ratioRef.RpgProvider = new FixedProvider(1e-1, true);
                _ratioRef.StepProvider = new FixedProvider(1, true);
                _ratioRef.CustomerVisible = true;
                _ratioRef.DisabledErrorMessage = "";
                _ratioRef.DisplayNameGetMethod = SoftpanelResources.Methods.RefValue;
                _ratioRef.Key = "RatioReference";
                _ratioRef.SaveRecallType = VSA_SystemSettingType.CHANNEL_BUT_NOT_VIEW_SPECIFIC;
                SetScpiCommand(_ratioRef, ":DISPlay:" + _measNode + ":RREFerence");
            }
            else if (_measNode == "AUDSinad")
            {
                // SINAD uses the same ratio-unit enum as distortion but defaults to dBc.
                _displayAudioSinadUnit = new EnumParameter<AudioRatioUnit>(true);
                _displayAudioSinadUnit.DefaultValue = _displayAudioSinadUnit.Value = AudioRatioUnit.dBc;
                _displayAudioSinadUnit.CustomerVisible = true;
                _displayAudioSinadUnit.DisabledErrorMessage = "";
                _displayAudioSinadUnit.Key = "DisplayUnit";
                _displayAudioSinadUnit.SaveRecallType = VSA_SystemSettingType.CHANNEL_BUT_NOT_VIEW_SPECIFIC;
                SetScpiCommand(_displayAudioSinadUnit, ":DISPlay:" + _measNode + ":UNIT");
 
                // SINAD reference: 0 dB by default, limited to 0 to 200 dB. The default sits at
                // the lower limit, and the knob increment is 0.01 dB here compared with 0.1 for
                // distortion.
                const double DEFAULT_RATIO_REF = 0;    //dB
                const double DEFAULT_RATIO_REF_MIN = 0;//dB
                const double DEFAULT_RATIO_REF_MAX = 200;//dB
 
                _ratioRef = new RelativeAmplitudeParameter();
                _ratioRef.DefaultValue = _ratioRef.Value = DEFAULT_RATIO_REF;
                _ratioRef.MaxValue = DEFAULT_RATIO_REF_MAX;
                _ratioRef.MinValue = DEFAULT_RATIO_REF_MIN;
                _ratioRef.NanAllowed = false;
                _ratioRef.Accuracy = AccuracyFactory.Fixed(2);
                _ratioRef.RpgProvider = new FixedProvider(1e-2, true);
                _ratioRef.StepProvider = new FixedProvider(1, true);
                _ratioRef.CustomerVisible = true;
                _ratioRef.DisabledErrorMessage = "";
                _ratioRef.DisplayNameGetMethod = SoftpanelResources.Methods.RefValue;
                _ratioRef.Key = "RatioReference";
                _ratioRef.SaveRecallType = VSA_SystemSettingType.CHANNEL_BUT_NOT_VIEW_SPECIFIC;
                SetScpiCommand(_ratioRef, ":DISPlay:" + _measNode + ":RREFerence");
            }
 
        }
    }
 
}
