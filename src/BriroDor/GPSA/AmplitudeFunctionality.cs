/*
 * Gathers the amplitude-related parameters of one measurement from its data dictionary and keeps
 * the derived total-attenuation parameters in step with their inputs. The constructor first reads
 * two platform constants, the mechanical attenuator step size and the band 7 start frequency, from
 * the "PlatformDatabase" hashtable. It then fetches each parameter by key and subscribes
 * UpdateTotalAtten to changes in electrical and mechanical attenuation, and also to second-input
 * attenuation and both input-port parameters when RF input 2 is supported. UpdateTotalAtten
 * recomputes the totals inside a deferred resolve, fetching "IsHyraxBand" and "Stop Frequency"
 * lazily the first time RF2 is selected. OnAttenStepEnabledChanged pins the step-size parameter's
 * enabled state to the platform step size.
 */
using System;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Utils;
using Keysight.SA.Data;

namespace BriroDor.GPSA
{
    // Encapsulate all the main amplitude related parameters and provide a simpler api
    public class AmplitudeFunctionality
    {
        private IRelativeAmplitudeParameter _elecAttenuation;
        private IRelativeAmplitudeParameter _mechAttenuation;
        private IRelativeAmplitudeParameter _secondInputAttenuation;
        private IRelativeAmplitudeParameter _totalAttenuation;
        private IRelativeAmplitudeParameter _totalAttenMechElec;
        private IRelativeAmplitudeParameter _totalAttenuationTo50;
        private IAmplitudeParameter _refLevel;
        private IRelativeAmplitudeParameter _FeGain;
        private IEnumParameter _FeGainMode;
        private IBooleanParameter _mechAttenAuto;
        private IRelativeAmplitudeParameter _attenStepParam;
        private AttenStepEnumParam _attenStepEnum;
        private IRelativeAmplitudeParameter _mechAttenOffset;
        private IBooleanParameter _elecAttenOn;
        private PreampModeEnumParam _preampMode;
        private IAmplitudeParameter _maxMixerLevel;
        private IFrequencyParameter _preselectorAdjust;
        private IEnumParameter _maxMixerLevelRule;
        private ScaleTypeEnumParam _yScaleType;
        private IRelativeAmplitudeParameter _scalePdiv;
        private IAmplitudeParameter _refLevelUI;
        private IRelativeAmplitudeParameter _refLevelOffsetUI;
        /// <summary>
        /// Read once in the constructor and used only in the 2 dB comparison of
        /// OnAttenStepEnabledChanged.
        /// </summary>
        private double _mechAttenStep;
        /// <summary>
        /// Stays null until UpdateTotalAtten first runs with RF2 selected; from then on,
        /// stop-frequency changes also recompute the totals.
        /// </summary>
        private IFrequencyParameter _stopFrequency;
        private IDataDictionary _data;
        private bool _supportSecondAtten;  // if RF2/hyrax band supported in current instrument/option
        private IBooleanParameter _isHyraxBand;  // if current RF2 input is hyrax band
        private IMeasurement _meas;
        /// <summary>
        /// Threshold for RF2: a stop frequency above it makes total attenuation equal to the
        /// second-input attenuation alone.
        /// </summary>
        private Double _hyraxBand7StartFreq;

        public IAmplitudeParameter RefLevel { get { return _refLevel; } }
        public IRelativeAmplitudeParameter FeGain { get { return _FeGain; } }
        public IEnumParameter FeGainMode { get { return _FeGainMode; } }
        public IRelativeAmplitudeParameter ElecAttenuation { get { return _elecAttenuation; } }
        public IRelativeAmplitudeParameter MechAttenuation { get { return _mechAttenuation; } }
        public IRelativeAmplitudeParameter TotalAttenuation { get { return _totalAttenuation; } } //read only
        public IBooleanParameter MechAttenAuto { get { return _mechAttenAuto; } }
        public IRelativeAmplitudeParameter AttenStep { get { return _attenStepParam; } } // default mode
        public AttenStepEnumParam AttenStepEnum { get { return _attenStepEnum; } } // default mode
        public IRelativeAmplitudeParameter MechAttenOffset { get { return _mechAttenOffset; } } // default mode
        public IBooleanParameter ElecAttenOn { get { return _elecAttenOn; } }
        public PreampModeEnumParam PreampMode { get { return _preampMode; } }
        public IAmplitudeParameter MaxMixerLevel { get { return _maxMixerLevel; } }
        public IEnumParameter MaxMixerLevelRule { get { return _maxMixerLevelRule; } }
        public ScaleTypeEnumParam YScaleType { get { return _yScaleType; } }
        /// <summary>
        /// The only property with a setter, so callers may replace the parameter found in the
        /// dictionary.
        /// </summary>
        public IFrequencyParameter PreselectorAdjust { get { return _preselectorAdjust; } set { _preselectorAdjust = value; } }
        public IAmplitudeParameter RefLevelUI { get { return _refLevelUI; } }
        public IRelativeAmplitudeParameter ScalePdiv { get { return _scalePdiv; } }
        public IRelativeAmplitudeParameter RefLevelOffsetUI { get { return _refLevelOffsetUI; } } // default mode
        

        /// <summary>
        ///  Constructor for amplitude functionality object.  Initialize parameters from the given measurement data dictionary
        /// </summary>
        public AmplitudeFunctionality(IDataDictionary data, IMeasurement meas)
        {
            _data = data;
            _meas = meas;
            var platDbHashtable = data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            // The platform entries are unboxed with a (Double) cast, so each must be a boxed
            // double; a missing key yields null and a boxed int or float throws
            // InvalidCastException.
            _mechAttenStep = (Double)platDbHashtable["MechAttenStepSize"];
            _hyraxBand7StartFreq = (Double)platDbHashtable["HyraxBand7StartFreq"];
            // Reference Level
            _refLevel = data.SafeGet<IAmplitudeParameter>("ReferenceLevel");
            
            _FeGain = data.SafeGet<IRelativeAmplitudeParameter>("FrontEnd Gain");
            _FeGainMode = data.SafeGet<IEnumParameter>("FrontEnd Gain Mode");            
            _elecAttenuation = data.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten");
            _mechAttenuation = data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            _secondInputAttenuation = data.SafeGet<IRelativeAmplitudeParameter>("SecondInputAtten");
            _totalAttenuation = data.SafeGet<IRelativeAmplitudeParameter>("TotalAtten");
            _totalAttenMechElec = data.SafeGet<IRelativeAmplitudeParameter>("TotalAttenMechElec");
            _totalAttenuationTo50 = data.SafeGet<IRelativeAmplitudeParameter>("TotalAttenTo50");
            _mechAttenAuto = data.SafeGet<IBooleanParameter>("Mechanical Atten Auto");
            _attenStepParam = data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten Step Size");
            _attenStepEnum = data.SafeGet<AttenStepEnumParam>("MechanicalAttenStepEnum");            
            _mechAttenOffset = data.SafeGet<IRelativeAmplitudeParameter>("LegacyAttOffset");
            _elecAttenOn = data.SafeGet<IBooleanParameter>("Electrical Atten State");
            _preampMode = data.SafeGet<PreampModeEnumParam>("Internal Preamp Mode");
            _maxMixerLevel = data.SafeGet<IAmplitudeParameter>("Max Mixer Level");
            _maxMixerLevelRule = data.SafeGet<IEnumParameter>("Max Mixer Level Rule");
            _yScaleType = data.SafeGet<ScaleTypeEnumParam>("Y Scale Type");
            // Uses the indexer with 'as', so an entry that is not an IFrequencyParameter leaves
            // this field null.
            _preselectorAdjust = data["Preselector Adjust"] as IFrequencyParameter;
	        _scalePdiv = data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
	        _refLevelUI = data.SafeGet<IAmplitudeParameter>("YRefValue");
	        _refLevelOffsetUI = data.SafeGetIfExists<IRelativeAmplitudeParameter>("ReferenceLevelOffsetUI"); 

            // Update atten setting when there is any atten change
            _elecAttenuation.ValueChanged += UpdateTotalAtten;
            // With both handlers attached, a change to either attenuator recomputes all totals.
            _mechAttenuation.ValueChanged += UpdateTotalAtten;

            _supportSecondAtten = InputOutputUtility.IsRfInput2AvailableSupportedByMeas(data);

            // Without RF2 support, changes to second-input attenuation and to port selection never
            // trigger a recompute.
            if (_supportSecondAtten)
            {
                _secondInputAttenuation.ValueChanged += UpdateTotalAtten;
                IoUtils.RFInputPort.ValueChanged += UpdateTotalAtten;
                IoUtils.InputPort.ValueChanged += UpdateTotalAtten;
            }
            // Whenever anything toggles the step-size parameter's Enabled, the handler forces it
            // back to the platform-determined state.
            _attenStepParam.EnabledChanged += OnAttenStepEnabledChanged;
        }

        private void OnAttenStepEnabledChanged(object sender, System.EventArgs e)
        {
            // Flatten logic - attenStep can only be enabled when the mechanical atten step size is 2 dB
            bool shouldBeEnabled = (_mechAttenStep == 2d);
            // Assigning only when the states differ means that if the assignment raises
            // EnabledChanged again, the re-entered handler finds them equal and stops.
            if (_attenStepParam.Enabled != shouldBeEnabled)
            {
                _attenStepParam.Enabled = shouldBeEnabled;  // flatten the state
            }
        }

        private void UpdateTotalAtten(object sender, EventArgs e)
        {
            // Records whether this call started the defer, so only that call resolves; a defer
            // already in progress is left for its owner to resolve.
            bool deferred = false;

            // To avoid any partial resolve, do a 'defer' first;
            if (!_meas.IsDeferResolve())
            {
                _meas.DeferResolve();
                deferred = true;
            }

            // update the total attenuation
            _totalAttenuation.Value = _elecAttenuation.Value + _mechAttenuation.Value;            
            // All three totals start as electrical plus mechanical; for example, 6 dB electrical
            // and 10 dB mechanical give 16 dB each before any RF2 adjustment.
            _totalAttenuationTo50.Value = _elecAttenuation.Value + _mechAttenuation.Value;
            _totalAttenMechElec.Value = _elecAttenuation.Value + _mechAttenuation.Value;

            if (_supportSecondAtten && IoUtils.RF2Selected)
            {
                // RF2 port atten
                if (_isHyraxBand == null)
                {
                    _isHyraxBand = _data.SafeGet<IBooleanParameter>("IsHyraxBand");
                }

                // Cleared on each RF2 pass and set true only in the above-threshold branch, so a
                // stale true from an earlier stop frequency does not persist.
                _isHyraxBand.Value = false;

                // On RF2 the to-50 total always adds the second attenuator: 16 dB plus 20 dB
                // second-input attenuation gives 36 dB.
                _totalAttenuationTo50.Value += _secondInputAttenuation.Value;

                if (_stopFrequency == null)
                {
                    _stopFrequency = _data.SafeGet<IFrequencyParameter>("Stop Frequency");
                    // The null check above makes this subscription happen only once, on the first
                    // RF2 update.
                    _stopFrequency.ValueChanged += UpdateTotalAtten;
                }

                // With the example values, a stop frequency above the band 7 start makes
                // TotalAtten 20 dB, otherwise 36 dB; TotalAttenMechElec stays at 16 dB either way.
                if (_stopFrequency != null && _stopFrequency.Value > _hyraxBand7StartFreq)
                {
                    //KS1800 uses the second atten for R50 to RF2 port
                    _isHyraxBand.Value = true;
                    _totalAttenuation.Value = _secondInputAttenuation.Value;
                }
                else
                {
                    _totalAttenuation.Value += _secondInputAttenuation.Value;
                }
            }
            else if (_isHyraxBand != null && _isHyraxBand.Value)
            {
                // only in this extreme case that Hyrax choice exists and Hyrax is true will need to reset this parameter
                _isHyraxBand.Value = false;
            }

            if (deferred)
            {
                // Resolving only when this call deferred applies all three total updates together.
                _meas.Resolve();
            }
        }
    }
}
