// This class is used to construct the state for Scale 
using BriroDor.InstInterfaces; 
using Keysight.SA.Data;
using Common = BriroDor.Measurements.Common;
using System.Collections;
using BriroDor.Application;
using BriroDor.UI;

namespace BriroDor.Measurements.DDemod
{
    public partial class ScaleStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Width of the eye diagram in symbols. Initialize bounds it by the symbol count passed to
        /// the constructor and gives it its own step provider, so it behaves differently from the
        /// generic X width settings below.
        /// </summary>
        protected IDoubleParameter _displaySymbolInterval;
        //EyeDiagram  
        private IDoubleParameter _xScaleRefEyeDiagram;
        /// <summary>
        /// Each trace type has a block of X settings: reference, width, reference position, auto
        /// flag and time unit. Each also has a block of Y settings: reference, per-division step,
        /// reference position and auto flag. The declared interface types must match the type
        /// arguments that Initialize passes to CreateX and CreateY, because the concrete parameter
        /// class is chosen from them.
        /// </summary>
        private IDoubleParameter _xScaleWidthEyeDiagram;
        private IEnumParameter _xScaleRefPosEyeDiagram;
        private IBooleanParameter _xScaleAutoEyeDiagram;
        private IEnumParameter _xScaleTimeUnitEyeDiagram;

        /// <summary>
        /// The eye diagram's Y settings. Like the other constellation and I/Q time traces, both Y
        /// values are plain double parameters, so the per-division step gets the
        /// ScalePdivRpgProvider branch in CreateY.
        /// </summary>
        private IDoubleParameter _yScaleRefEyeDiagram;
        private IDoubleParameter _yScaleDivEyeDiagram;
        private IEnumParameter _yScaleRefPosEyeDiagram;
        private IBooleanParameter _yScaleAutoEyeDiagram;

        //IQMeasConstln
        private IDoubleParameter _xScaleRefIqMeasConstln;
        private IDoubleParameter _xScaleWidthIqMeasConstln;
        private IEnumParameter _xScaleRefPosIqMeasConstln;
        private IBooleanParameter _xScaleAutoIqMeasConstln;
        private IEnumParameter _xScaleTimeUnitIqMeasConstln;
         
        private IDoubleParameter _yScaleRefIqMeasConstln;
        private IDoubleParameter _yScaleDivIqMeasConstln;
        private IEnumParameter _yScaleRefPosIqMeasConstln;
        private IBooleanParameter _yScaleAutoIqMeasConstln;

        //IQRefConstln
        private IDoubleParameter _xScaleRefIqRefConstln;
        private IDoubleParameter _xScaleWidthIqRefConstln;
        private IEnumParameter _xScaleRefPosIqRefConstln;
        private IBooleanParameter _xScaleAutoIqRefConstln;
        private IEnumParameter _xScaleTimeUnitIqRefConstln;

        private IDoubleParameter _yScaleRefIqRefConstln;
        private IDoubleParameter _yScaleDivIqRefConstln;
        private IEnumParameter _yScaleRefPosIqRefConstln;
        private IBooleanParameter _yScaleAutoIqRefConstln;

        //IQMeasTime
        private IDoubleParameter _xScaleRefIqMeasTime;
        private IDoubleParameter _xScaleWidthIqMeasTime;
        private IEnumParameter _xScaleRefPosIqMeasTime;
        private IBooleanParameter _xScaleAutoIqMeasTime;
        private IEnumParameter _xScaleTimeUnitIqMeasTime;

        private IDoubleParameter _yScaleRefIqMeasTime;
        private IDoubleParameter _yScaleDivIqMeasTime;
        private IEnumParameter _yScaleRefPosIqMeasTime;
        private IBooleanParameter _yScaleAutoIqMeasTime;

        //IQRefTime
        private IDoubleParameter _xScaleRefIqRefTime;
        private IDoubleParameter _xScaleWidthIqRefTime;
        private IEnumParameter _xScaleRefPosIqRefTime;
        private IBooleanParameter _xScaleAutoIqRefTime;
        private IEnumParameter _xScaleTimeUnitIqRefTime;

        private IDoubleParameter _yScaleRefIqRefTime;
        private IDoubleParameter _yScaleDivIqRefTime;
        private IEnumParameter _yScaleRefPosIqRefTime;
        private IBooleanParameter _yScaleAutoIqRefTime;

        //IQRawEnv
        private ITimeParameter _xScaleRefIqRawEnv;
        /// <summary>
        /// The envelope traces use time parameters for the X reference and width, and they are the
        /// only traces created with Second as their default time unit.
        /// </summary>
        private ITimeParameter _xScaleWidthIqRawEnv;
        private IEnumParameter _xScaleRefPosIqRawEnv;
        private IBooleanParameter _xScaleAutoIqRawEnv;
        private IEnumParameter _xScaleTimeUnitIqRawEnv;

        /// <summary>
        /// For the envelopes, the Y reference is an absolute amplitude while the per-division value
        /// is a relative amplitude. That relative type makes CreateY give the per-division
        /// parameter a YScalePerDivisionRpgProvider.
        /// </summary>
        private IAmplitudeParameter _yScaleRefIqRawEnv;
        private IRelativeAmplitudeParameter _yScaleDivIqRawEnv;
        private IEnumParameter _yScaleRefPosIqRawEnv;
        private IBooleanParameter _yScaleAutoIqRawEnv;

        //IQSearchEnv
        private ITimeParameter _xScaleRefIqSearchEnv;
        private ITimeParameter _xScaleWidthIqSearchEnv;
        private IEnumParameter _xScaleRefPosIqSearchEnv;
        private IBooleanParameter _xScaleAutoIqSearchEnv;
        private IEnumParameter _xScaleTimeUnitIqSearchEnv;

        private IAmplitudeParameter _yScaleRefIqSearchEnv;
        private IRelativeAmplitudeParameter _yScaleDivIqSearchEnv;
        private IEnumParameter _yScaleRefPosIqSearchEnv;
        private IBooleanParameter _yScaleAutoIqSearchEnv;

        //IQTime
        private ITimeParameter _xScaleRefIqTimeEnv;
        private ITimeParameter _xScaleWidthIqTimeEnv;
        private IEnumParameter _xScaleRefPosIqTimeEnv;
        private IBooleanParameter _xScaleAutoIqTimeEnv;
        private IEnumParameter _xScaleTimeUnitIqTimeEnv;

        private IAmplitudeParameter _yScaleRefIqTimeEnv;
        private IRelativeAmplitudeParameter _yScaleDivIqTimeEnv;
        private IEnumParameter _yScaleRefPosIqTimeEnv;
        private IBooleanParameter _yScaleAutoIqTimeEnv;
 
        //Spectrum
        protected IAmplitudeParameter _yScaleRefInstSpectrum;
        /// <summary>
        /// Only the instrument spectrum has an absolute amplitude reference. The measured,
        /// reference and EVM spectra take a relative amplitude reference, matching the type
        /// arguments of their CreateY calls.
        /// </summary>
        protected IRelativeAmplitudeParameter _yScaleRefIqMeasSpectrum;
        protected IRelativeAmplitudeParameter _yScaleRefIqRefSpectrum;
        protected IRelativeAmplitudeParameter _yScaleRefEvmSpectrum;

        protected IRelativeAmplitudeParameter _yScaleDivInstSpectrum;
        protected IRelativeAmplitudeParameter _yScaleDivIqMeasSpectrum;
        protected IRelativeAmplitudeParameter _yScaleDivIqRefSpectrum;
        protected IRelativeAmplitudeParameter _yScaleDivEvmSpectrum;

        protected IEnumParameter _yScaleRefPosInstSpectrum;
        protected IEnumParameter _yScaleRefPosIqMeasSpectrum;
        protected IEnumParameter _yScaleRefPosIqRefSpectrum;
        protected IEnumParameter _yScaleRefPosEvmSpectrum;
        protected IBooleanParameter _yScaleAutoInstSpectrum;
        protected IBooleanParameter _yScaleAutoIqMeasSpectrum;
        protected IBooleanParameter _yScaleAutoIqRefSpectrum;
        protected IBooleanParameter _yScaleAutoEvmSpectrum;

        /// <summary>
        /// The spectrum X reference and width are frequency parameters, yet Initialize still
        /// creates their time unit setting with Symbol as the default.
        /// </summary>
        protected IFrequencyParameter _xScaleRefInstSpectrum;
        protected IFrequencyParameter _xScaleRefIqMeasSpectrum;
        protected IFrequencyParameter _xScaleRefIqRefSpectrum;
        protected IFrequencyParameter _xScaleRefEvmSpectrum;

        protected IFrequencyParameter _xScaleWidthInstSpectrum;
        protected IFrequencyParameter _xScaleWidthIqMeasSpectrum;
        protected IFrequencyParameter _xScaleWidthIqRefSpectrum;
        protected IFrequencyParameter _xScaleWidthEvmSpectrum;

        protected IEnumParameter _xScaleRefPosInstSpectrum;
        protected IEnumParameter _xScaleRefPosIqMeasSpectrum;
        protected IEnumParameter _xScaleRefPosIqRefSpectrum;
        protected IEnumParameter _xScaleRefPosEvmSpectrum;
        protected IBooleanParameter _xScaleAutoInstSpectrum;
        protected IBooleanParameter _xScaleAutoIqMeasSpectrum;
        protected IBooleanParameter _xScaleAutoIqRefSpectrum;
        protected IBooleanParameter _xScaleAutoEvmSpectrum;

        protected IEnumParameter _xScaleTimeUnitInstSpectrum;
        protected IEnumParameter _xScaleTimeUnitIqMeasSpectrum;
        protected IEnumParameter _xScaleTimeUnitIqRefSpectrum;
        protected IEnumParameter _xScaleTimeUnitEvmSpectrum;

        //Mag                 
        protected IDoubleParameter _yScaleDivMag;
        protected IDoubleParameter _yScaleDivPhase;
        protected IDoubleParameter _yScaleDivEvm;

        protected IDoubleParameter _yScaleRefMag;
        protected IDoubleParameter _yScaleRefPhase;
        protected IDoubleParameter _yScaleRefEvm;

        protected IEnumParameter _yScaleRefPosMag;
        protected IEnumParameter _yScaleRefPosPhase;
        protected IEnumParameter _yScaleRefPosEvm;
        protected IBooleanParameter _yScaleAutoMag;
        protected IBooleanParameter _yScaleAutoPhase;
        protected IBooleanParameter _yScaleAutoEvm;

        protected IDoubleParameter _xScaleWidthMag;
        protected IDoubleParameter _xScaleWidthPhase;
        protected IDoubleParameter _xScaleWidthEvm;

        protected IDoubleParameter _xScaleRefMag;
        protected IDoubleParameter _xScaleRefPhase;
        protected IDoubleParameter _xScaleRefEvm;

        protected IEnumParameter _xScaleRefPosMag;
        protected IEnumParameter _xScaleRefPosPhase;
        protected IEnumParameter _xScaleRefPosEvm;
        protected IBooleanParameter _xScaleAutoMag;
        protected IBooleanParameter _xScaleAutoPhase;
        protected IBooleanParameter _xScaleAutoEvm;
        protected IEnumParameter _xScaleTimeUnitMag;
        protected IEnumParameter _xScaleTimeUnitPhase;
        protected IEnumParameter _xScaleTimeUnitEvm;

        //Magnitude Errors  
        protected IRelativeAmplitudeParameter _yScaleDivAmptdVsFreq;
        protected IDoubleParameter _yScaleDivPhaseVsFreq;
        protected IDoubleParameter _yScaleDivGroupDelayVsFreq;

        protected IRelativeAmplitudeParameter _yScaleRefAmptdVsFreq;
        protected IDoubleParameter _yScaleRefPhaseVsFreq;
        protected IDoubleParameter _yScaleRefGroupDelayVsFreq;

        protected IEnumParameter _yScaleRefPosAmptdVsFreq;
        protected IEnumParameter _yScaleRefPosPhaseVsFreq;
        protected IEnumParameter _yScaleRefPosGroupDelayVsFreq;
        protected IBooleanParameter _yScaleAutoAmptdVsFreq;
        protected IBooleanParameter _yScaleAutoPhaseVsFreq;
        protected IBooleanParameter _yScaleAutoGroupDelayVsFreq;

        protected IFrequencyParameter _xScaleWidthAmptdVsFreq;
        protected IFrequencyParameter _xScaleWidthPhaseVsFreq;
        protected IFrequencyParameter _xScaleWidthGroupDelayVsFreq;

        protected IFrequencyParameter _xScaleRefAmptdVsFreq;
        protected IFrequencyParameter _xScaleRefPhaseVsFreq;
        protected IFrequencyParameter _xScaleRefGroupDelayVsFreq;

        protected IEnumParameter _xScaleRefPosAmptdVsFreq;
        protected IEnumParameter _xScaleRefPosPhaseVsFreq;
        protected IEnumParameter _xScaleRefPosGroupDelayVsFreq;
        protected IBooleanParameter _xScaleAutoAmptdVsFreq;
        protected IBooleanParameter _xScaleAutoPhaseVsFreq;
        protected IBooleanParameter _xScaleAutoGroupDelayVsFreq;
        protected IEnumParameter _xScaleTimeUnitAmptdVsFreq;
        protected IEnumParameter _xScaleTimeUnitPhaseVsFreq;
        protected IEnumParameter _xScaleTimeUnitGroupDelayVsFreq;

        /// <summary>
        /// The equalizer impulse trace pairs relative amplitude Y settings with plain double X
        /// settings, unlike the frequency-axis traces declared just above.
        /// </summary>
        protected IRelativeAmplitudeParameter _yScaleDivEqImpulse;
        protected IRelativeAmplitudeParameter _yScaleRefEqImpulse;
        protected IEnumParameter _yScaleRefPosEqImpulse;
        protected IBooleanParameter _yScaleAutoEqImpulse;

        protected IDoubleParameter _xScaleWidthEqImpulse;
        protected IDoubleParameter _xScaleRefEqImpulse;
        protected IEnumParameter _xScaleRefPosEqImpulse;
        protected IBooleanParameter _xScaleAutoEqImpulse;

        protected IEnumParameter _xScaleTimeUnitEqImpulse;

        /// <summary>
        /// Upper bound for the eye width, taken from the constructor. Initialize reads it when it
        /// sets that width's MaxValue.
        /// </summary>
        private int _maxNumberOfSymbols;

        #region Constructor
        /// <summary>
        /// Builds the whole set of scale parameters at once. The dictionary lets the Y step
        /// providers find their per-division settings, and scpiName is handed on to
        /// SetScpiCommandsWpf when initialization ends.
        /// </summary>
        public ScaleStateFactory(IDataDictionary dict, Hashtable platform, string scpiName, int maxNumberOfSymbols)
            : base("ScaleStateFactory")
        {
            // Must be stored before Initialize runs. Initialize copies this value into the eye
            // width's MaxValue, and reversing the two lines would cap the width at 0.
            _maxNumberOfSymbols = maxNumberOfSymbols;
            Initialize(dict, platform, scpiName);
        }
        #endregion

        #region Initialization
        /// <summary>
        /// Creates the scale settings of every trace type under the keys by which the dependency
        /// infos and DDemodScaleUtils look them up, then gives them their remote commands. The
        /// defaults are the ones WpfScaleStateFactory gives the per-window settings these feed:
        /// X reference 0, width 1, position Left, auto on, unit Symbol; Y reference 20, 10 per
        /// division, position Top. The envelope traces default to seconds, the unit their
        /// dependency infos scale them in; Y auto is on like X auto.
        /// </summary>
        private void Initialize(IDataDictionary dict, Hashtable platform, string scpiName)
        {
            // The eye diagram's width in symbols ("EyeTraceInterval", the key its width dependency
            // info and the ZigBee preset use), one less than the 501-symbol measurement interval
            // as the ZigBee preset sets them; it cannot exceed the symbols a measurement holds.
            _displaySymbolInterval = Number<DoubleParameter>("EyeTraceInterval", 500);
            // Lets the eye width range up to the constructor's symbol count. For example, a count
            // of 1000 allows widths up to 1000 symbols.
            _displaySymbolInterval.MaxValue = _maxNumberOfSymbols;
            // Steps for this setting come from XEyeLengthStepProvider, not from the default
            // stepping of a DoubleParameter.
            _displaySymbolInterval.StepProvider = new XEyeLengthStepProvider();

            // Locals that shorten the calls below. Symbol is the default time unit for every trace
            // except the three envelopes, which get Second.
            var symbol = TraceTimeUnit.Symbol;
            var second = TraceTimeUnit.Second;
            // Each trace is built by a CreateX call followed by a CreateY call. The trace name is
            // passed twice because the X settings and the time unit share one key suffix here;
            // they differ only for the error traces further down.
            CreateX<IDoubleParameter, DoubleParameter>("EyeDiagram", "EyeDiagram", symbol, out _xScaleRefEyeDiagram, out _xScaleWidthEyeDiagram, out _xScaleRefPosEyeDiagram, out _xScaleAutoEyeDiagram, out _xScaleTimeUnitEyeDiagram);
            // The dictionary is passed on so the Y reference and per-division step providers can
            // look up this trace's "YScaleDiv" setting by key.
            CreateY<IDoubleParameter, DoubleParameter, IDoubleParameter, DoubleParameter>(dict, "EyeDiagram", out _yScaleRefEyeDiagram, out _yScaleDivEyeDiagram, out _yScaleRefPosEyeDiagram, out _yScaleAutoEyeDiagram);
            CreateX<IDoubleParameter, DoubleParameter>("IqMeasConstln", "IqMeasConstln", symbol, out _xScaleRefIqMeasConstln, out _xScaleWidthIqMeasConstln, out _xScaleRefPosIqMeasConstln, out _xScaleAutoIqMeasConstln, out _xScaleTimeUnitIqMeasConstln);
            CreateY<IDoubleParameter, DoubleParameter, IDoubleParameter, DoubleParameter>(dict, "IqMeasConstln", out _yScaleRefIqMeasConstln, out _yScaleDivIqMeasConstln, out _yScaleRefPosIqMeasConstln, out _yScaleAutoIqMeasConstln);
            CreateX<IDoubleParameter, DoubleParameter>("IqRefConstln", "IqRefConstln", symbol, out _xScaleRefIqRefConstln, out _xScaleWidthIqRefConstln, out _xScaleRefPosIqRefConstln, out _xScaleAutoIqRefConstln, out _xScaleTimeUnitIqRefConstln);
            CreateY<IDoubleParameter, DoubleParameter, IDoubleParameter, DoubleParameter>(dict, "IqRefConstln", out _yScaleRefIqRefConstln, out _yScaleDivIqRefConstln, out _yScaleRefPosIqRefConstln, out _yScaleAutoIqRefConstln);
            CreateX<IDoubleParameter, DoubleParameter>("IqMeasTime", "IqMeasTime", symbol, out _xScaleRefIqMeasTime, out _xScaleWidthIqMeasTime, out _xScaleRefPosIqMeasTime, out _xScaleAutoIqMeasTime, out _xScaleTimeUnitIqMeasTime);
            CreateY<IDoubleParameter, DoubleParameter, IDoubleParameter, DoubleParameter>(dict, "IqMeasTime", out _yScaleRefIqMeasTime, out _yScaleDivIqMeasTime, out _yScaleRefPosIqMeasTime, out _yScaleAutoIqMeasTime);
            CreateX<IDoubleParameter, DoubleParameter>("IqRefTime", "IqRefTime", symbol, out _xScaleRefIqRefTime, out _xScaleWidthIqRefTime, out _xScaleRefPosIqRefTime, out _xScaleAutoIqRefTime, out _xScaleTimeUnitIqRefTime);
            CreateY<IDoubleParameter, DoubleParameter, IDoubleParameter, DoubleParameter>(dict, "IqRefTime", out _yScaleRefIqRefTime, out _yScaleDivIqRefTime, out _yScaleRefPosIqRefTime, out _yScaleAutoIqRefTime);

            // TimeParameter satisfies the DoubleParameter and ITimeParameter constraints of
            // CreateX, so the envelope X reference and width come out as time values defaulting to
            // 0 and 1.
            CreateX<ITimeParameter, TimeParameter>("IqRawEnvelope", "IqRawEnvelope", second, out _xScaleRefIqRawEnv, out _xScaleWidthIqRawEnv, out _xScaleRefPosIqRawEnv, out _xScaleAutoIqRawEnv, out _xScaleTimeUnitIqRawEnv);
            // The amplitude reference and relative amplitude per-division types make the runtime
            // check in CreateY choose YScalePerDivisionRpgProvider for this trace's per-division
            // knob.
            CreateY<IAmplitudeParameter, AmplitudeParameter, IRelativeAmplitudeParameter, RelativeAmplitudeParameter>(dict, "IqRawEnvelope", out _yScaleRefIqRawEnv, out _yScaleDivIqRawEnv, out _yScaleRefPosIqRawEnv, out _yScaleAutoIqRawEnv);
            CreateX<ITimeParameter, TimeParameter>("IqSearchTimeEnvelope", "IqSearchTimeEnvelope", second, out _xScaleRefIqSearchEnv, out _xScaleWidthIqSearchEnv, out _xScaleRefPosIqSearchEnv, out _xScaleAutoIqSearchEnv, out _xScaleTimeUnitIqSearchEnv);
            CreateY<IAmplitudeParameter, AmplitudeParameter, IRelativeAmplitudeParameter, RelativeAmplitudeParameter>(dict, "IqSearchTimeEnvelope", out _yScaleRefIqSearchEnv, out _yScaleDivIqSearchEnv, out _yScaleRefPosIqSearchEnv, out _yScaleAutoIqSearchEnv);
            CreateX<ITimeParameter, TimeParameter>("IqTimeEnvelope", "IqTimeEnvelope", second, out _xScaleRefIqTimeEnv, out _xScaleWidthIqTimeEnv, out _xScaleRefPosIqTimeEnv, out _xScaleAutoIqTimeEnv, out _xScaleTimeUnitIqTimeEnv);
            CreateY<IAmplitudeParameter, AmplitudeParameter, IRelativeAmplitudeParameter, RelativeAmplitudeParameter>(dict, "IqTimeEnvelope", out _yScaleRefIqTimeEnv, out _yScaleDivIqTimeEnv, out _yScaleRefPosIqTimeEnv, out _yScaleAutoIqTimeEnv);

            // The spectrum traces use frequency parameters for the X reference and width, still
            // with defaults of 0 and 1 set through Number.
            CreateX<IFrequencyParameter, FrequencyParameter>("InstSpectrum", "InstSpectrum", symbol, out _xScaleRefInstSpectrum, out _xScaleWidthInstSpectrum, out _xScaleRefPosInstSpectrum, out _xScaleAutoInstSpectrum, out _xScaleTimeUnitInstSpectrum);
            // The instrument spectrum is the only spectrum whose Y reference is built as an
            // AmplitudeParameter.
            CreateY<IAmplitudeParameter, AmplitudeParameter, IRelativeAmplitudeParameter, RelativeAmplitudeParameter>(dict, "InstSpectrum", out _yScaleRefInstSpectrum, out _yScaleDivInstSpectrum, out _yScaleRefPosInstSpectrum, out _yScaleAutoInstSpectrum);
            CreateX<IFrequencyParameter, FrequencyParameter>("IqMeasSpectrum", "IqMeasSpectrum", symbol, out _xScaleRefIqMeasSpectrum, out _xScaleWidthIqMeasSpectrum, out _xScaleRefPosIqMeasSpectrum, out _xScaleAutoIqMeasSpectrum, out _xScaleTimeUnitIqMeasSpectrum);
            // Here both Y type pairs are relative amplitudes, so the reference and the
            // per-division step share one parameter class.
            CreateY<IRelativeAmplitudeParameter, RelativeAmplitudeParameter, IRelativeAmplitudeParameter, RelativeAmplitudeParameter>(dict, "IqMeasSpectrum", out _yScaleRefIqMeasSpectrum, out _yScaleDivIqMeasSpectrum, out _yScaleRefPosIqMeasSpectrum, out _yScaleAutoIqMeasSpectrum);
            CreateX<IFrequencyParameter, FrequencyParameter>("IqRefSpectrum", "IqRefSpectrum", symbol, out _xScaleRefIqRefSpectrum, out _xScaleWidthIqRefSpectrum, out _xScaleRefPosIqRefSpectrum, out _xScaleAutoIqRefSpectrum, out _xScaleTimeUnitIqRefSpectrum);
            CreateY<IRelativeAmplitudeParameter, RelativeAmplitudeParameter, IRelativeAmplitudeParameter, RelativeAmplitudeParameter>(dict, "IqRefSpectrum", out _yScaleRefIqRefSpectrum, out _yScaleDivIqRefSpectrum, out _yScaleRefPosIqRefSpectrum, out _yScaleAutoIqRefSpectrum);
            CreateX<IFrequencyParameter, FrequencyParameter>("EvmSpectrum", "EvmSpectrum", symbol, out _xScaleRefEvmSpectrum, out _xScaleWidthEvmSpectrum, out _xScaleRefPosEvmSpectrum, out _xScaleAutoEvmSpectrum, out _xScaleTimeUnitEvmSpectrum);
            CreateY<IRelativeAmplitudeParameter, RelativeAmplitudeParameter, IRelativeAmplitudeParameter, RelativeAmplitudeParameter>(dict, "EvmSpectrum", out _yScaleRefEvmSpectrum, out _yScaleDivEvmSpectrum, out _yScaleRefPosEvmSpectrum, out _yScaleAutoEvmSpectrum);

            // The error traces' X keys end in "Err" (and plain "Evm"), their unit and Y keys in the
            // trace name alone.
            CreateX<IDoubleParameter, DoubleParameter>("MagErr", "Mag", symbol, out _xScaleRefMag, out _xScaleWidthMag, out _xScaleRefPosMag, out _xScaleAutoMag, out _xScaleTimeUnitMag);
            // Plain double Y settings under keys like "YScaleRefMag" and "YScaleDivMag". Their
            // per-division knob goes through ScalePdivRpgProvider.
            CreateY<IDoubleParameter, DoubleParameter, IDoubleParameter, DoubleParameter>(dict, "Mag", out _yScaleRefMag, out _yScaleDivMag, out _yScaleRefPosMag, out _yScaleAutoMag);
            CreateX<IDoubleParameter, DoubleParameter>("PhaseErr", "Phase", symbol, out _xScaleRefPhase, out _xScaleWidthPhase, out _xScaleRefPosPhase, out _xScaleAutoPhase, out _xScaleTimeUnitPhase);
            CreateY<IDoubleParameter, DoubleParameter, IDoubleParameter, DoubleParameter>(dict, "Phase", out _yScaleRefPhase, out _yScaleDivPhase, out _yScaleRefPosPhase, out _yScaleAutoPhase);
            // EVM uses "Evm" for both suffixes, so its keys ("XScaleRefEvm" and the like) stay
            // distinct from the EVM spectrum's "XScaleRefEvmSpectrum" keys.
            CreateX<IDoubleParameter, DoubleParameter>("Evm", "Evm", symbol, out _xScaleRefEvm, out _xScaleWidthEvm, out _xScaleRefPosEvm, out _xScaleAutoEvm, out _xScaleTimeUnitEvm);
            CreateY<IDoubleParameter, DoubleParameter, IDoubleParameter, DoubleParameter>(dict, "Evm", out _yScaleRefEvm, out _yScaleDivEvm, out _yScaleRefPosEvm, out _yScaleAutoEvm);

            // The X settings are frequencies, and the Y settings are relative amplitudes for both
            // the reference and the per-division step.
            CreateX<IFrequencyParameter, FrequencyParameter>("AmptdVsFreq", "AmptdVsFreq", symbol, out _xScaleRefAmptdVsFreq, out _xScaleWidthAmptdVsFreq, out _xScaleRefPosAmptdVsFreq, out _xScaleAutoAmptdVsFreq, out _xScaleTimeUnitAmptdVsFreq);
            CreateY<IRelativeAmplitudeParameter, RelativeAmplitudeParameter, IRelativeAmplitudeParameter, RelativeAmplitudeParameter>(dict, "AmptdVsFreq", out _yScaleRefAmptdVsFreq, out _yScaleDivAmptdVsFreq, out _yScaleRefPosAmptdVsFreq, out _yScaleAutoAmptdVsFreq);
            CreateX<IFrequencyParameter, FrequencyParameter>("PhaseVsFreq", "PhaseVsFreq", symbol, out _xScaleRefPhaseVsFreq, out _xScaleWidthPhaseVsFreq, out _xScaleRefPosPhaseVsFreq, out _xScaleAutoPhaseVsFreq, out _xScaleTimeUnitPhaseVsFreq);
            // Phase versus frequency keeps plain double Y values even though its X axis is in
            // frequency.
            CreateY<IDoubleParameter, DoubleParameter, IDoubleParameter, DoubleParameter>(dict, "PhaseVsFreq", out _yScaleRefPhaseVsFreq, out _yScaleDivPhaseVsFreq, out _yScaleRefPosPhaseVsFreq, out _yScaleAutoPhaseVsFreq);
            CreateX<IFrequencyParameter, FrequencyParameter>("GroupDelayVsFreq", "GroupDelayVsFreq", symbol, out _xScaleRefGroupDelayVsFreq, out _xScaleWidthGroupDelayVsFreq, out _xScaleRefPosGroupDelayVsFreq, out _xScaleAutoGroupDelayVsFreq, out _xScaleTimeUnitGroupDelayVsFreq);
            CreateY<IDoubleParameter, DoubleParameter, IDoubleParameter, DoubleParameter>(dict, "GroupDelayVsFreq", out _yScaleRefGroupDelayVsFreq, out _yScaleDivGroupDelayVsFreq, out _yScaleRefPosGroupDelayVsFreq, out _yScaleAutoGroupDelayVsFreq);
            // The equalizer impulse's X reference and width are plain doubles, not frequencies, so
            // no unit type is imposed on them.
            CreateX<IDoubleParameter, DoubleParameter>("EqImpulse", "EqImpulse", symbol, out _xScaleRefEqImpulse, out _xScaleWidthEqImpulse, out _xScaleRefPosEqImpulse, out _xScaleAutoEqImpulse, out _xScaleTimeUnitEqImpulse);
            CreateY<IRelativeAmplitudeParameter, RelativeAmplitudeParameter, IRelativeAmplitudeParameter, RelativeAmplitudeParameter>(dict, "EqImpulse", out _yScaleRefEqImpulse, out _yScaleDivEqImpulse, out _yScaleRefPosEqImpulse, out _yScaleAutoEqImpulse);

            // Called last, once every field above has been assigned. This way the remote commands
            // it sets up for the given SCPI name find each parameter already created.
            SetScpiCommandsWpf(scpiName);
        }

        /// <summary>
        /// The new() constraint lets the helper construct any DoubleParameter subclass by its type
        /// argument, such as TimeParameter or FrequencyParameter. Setting both DefaultValue and
        /// Value makes the starting value equal the default.
        /// </summary>
        private static T Number<T>(string key, double value) where T : DoubleParameter, new()
        {
            // The key is set in the initializer so the parameter is named before its value is
            // touched.
            var p = new T { Key = key };
            p.DefaultValue = value;
            p.Value = value;
            return p;
        }

        /// <summary>
        /// T is inferred from the value passed in. For example, XRefPosition.Left yields an
        /// EnumParameter&lt;XRefPosition&gt;, which callers receive as IEnumParameter through their
        /// out parameters.
        /// </summary>
        private static EnumParameter<T> Choice<T>(string key, T value)
        {
            // The constructor argument is passed through unchanged for every enum setting built
            // here.
            var p = new EnumParameter<T>(true) { Key = key };
            p.DefaultValue = value;
            p.Value = value;
            return p;
        }

        /// <summary>
        /// Booleans follow the same pattern, used here for the X and Y auto flags, which start
        /// true.
        /// </summary>
        private static BooleanParameter Flag(string key, bool value)
        {
            var p = new BooleanParameter { Key = key };
            p.DefaultValue = value;
            p.Value = value;
            return p;
        }

        // The X reference, width, reference position, auto flag and time unit of one trace type.
        private static void CreateX<T, TC>(string trace, string unitTrace, TraceTimeUnit unit, out T reference, out T width,
            out IEnumParameter refPos, out IBooleanParameter auto, out IEnumParameter timeUnit) where TC : DoubleParameter, T, new()
        {
            // Keys join a fixed prefix to the trace name. For example, "EyeDiagram" gives
            // "XScaleRefEyeDiagram" with value 0 and "XScaleWidthEyeDiagram" with value 1. The
            // constraint TC : DoubleParameter, T lets the result be assigned to the out T without
            // a cast.
            reference = Number<TC>("XScaleRef" + trace, 0);
            width = Number<TC>("XScaleWidth" + trace, 1);
            refPos = Choice("XScaleRefPos" + trace, XRefPosition.Left);
            auto = Flag("XScaleAuto" + trace, true);
            // Only the time unit key uses unitTrace. This is how the error traces keep
            // "XScaleTimeUnitMag" while their other X keys end in "MagErr".
            timeUnit = Choice("XScaleTimeUnit" + unitTrace, unit);
        }

        // The Y reference, per-division step, reference position and auto flag of one trace type.
        // The reference steps by one division per key and a tenth of one per knob tick; the
        // per-division knob steps like the Spectrum Analysis one on the dB scales and by tenths
        // of its value on the others.
        private static void CreateY<TR, TRC, TD, TDC>(IDataDictionary dict, string trace, out TR reference, out TD perDiv,
            out IEnumParameter refPos, out IBooleanParameter auto)
            where TRC : DoubleParameter, TR, new() where TDC : DoubleParameter, TD, new()
        {
            // Both step providers receive this trace's "YScaleDiv" key, not a fixed step, so
            // reference steps follow the current per-division value. With the default 10 per
            // division, factors 1 and 0.1 give steps of 10 and 1, for example moving the reference
            // from 20 to 30 or to 21.
            var r = Number<TRC>("YScaleRef" + trace, 20);
            // A factor of 1 is used for the ordinary step.
            r.StepProvider = new ReferenceLevelStepProvider(dict, "YScaleDiv" + trace, 1);
            // A factor of 0.1 is used for the knob provider, giving finer moves than the step
            // above.
            r.RpgProvider = new ReferenceLevelStepProvider(dict, "YScaleDiv" + trace, 0.1);
            // The per-division value defaults to 10, and the reference step providers read it back
            // through the dictionary under this key.
            var d = Number<TDC>("YScaleDiv" + trace, 10);
            // Keeps the scale per division strictly positive, as the per-window setting does.
            d.MinValue = 1e-12;
            // The test is on the runtime object, so it depends on TDC. RelativeAmplitudeParameter
            // takes the first branch, and DoubleParameter takes the second branch, which needs the
            // dictionary. Only the knob provider is replaced here; StepProvider is left as the
            // parameter class sets it.
            if (d is IRelativeAmplitudeParameter)
                d.RpgProvider = new YScalePerDivisionRpgProvider();
            else
                d.RpgProvider = new ScalePdivRpgProvider(dict);
            // Every out parameter has to be assigned before the method returns. The constraints
            // TRC : TR and TDC : TD let the concrete objects convert to the caller's interface
            // types implicitly.
            reference = r;
            perDiv = d;
            // The reference position starts at Top and the auto flag at true, the same for every
            // trace type created here.
            refPos = Choice("YScaleRefPos" + trace, BriroDor.Types.YRefPosition.Top);
            auto = Flag("YScaleAuto" + trace, true);
        }
        #endregion
   }
}
