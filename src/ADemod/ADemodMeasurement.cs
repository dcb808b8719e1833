using System;
using System.Collections;
using BriroDor.Common;
using BriroDor.GPSA;
using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using BriroDor.MacUtilities;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.Application;
using Keysight.SA.Data;
using DataObject = Keysight.SA.Data.DataObject;
using System.Windows.Forms;
using BriroDor.InstInterfaces;
using TraceMode = BriroDor.InstInterfaces.TraceMode;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Hooks;
using BriroDor.Measurements.MeasurementOperation;
using FunctionType = BriroDor.Types.FunctionType;
using SweepType = BriroDor.Measurements.SweepType;
using BriroDor.Measurements;
using MeasurementState = BriroDor.Types.MeasurementState;
using BriroDor.Types;
using BriroDor.Utils;


namespace BriroDor.Measurements.ADemod
{
    /// <summary>  
    /// ADemodMeasurement class has the parameters for AM, FM, PM and SAM measurement.
    /// The four measurement are combined into 1 class by Demodulation Type. 
    /// </summary>
    public partial class ADemodMeasurement : BriroDor.Application.MeasurementBase, IDemodMeasInfoProvider
    {
        private volatile bool _isAborted;
        /// <summary>          
        /// AmNoiseOffset is x dB higher than original data and rest are the same. Although noise offset is being taken care of in other places of calculation, history has shown very frequently that the 45.62293 dB noise offset got inadvertently overwritten by 0 dB and it only shows when the software premakes debug, since this is shared by all measurement type which input to Swept SA. So, it is kind of protection that will hopfully avoide similar occurence in the future. However, this has risk of applying 45.62293 dB twice if this mistake occurs somewhere else at the same time.          
        /// </summary>
        public const double AM_NOISE_OFFSET = 45.62293;
        /// <summary>
        /// This is the fixed trace length, in points, used by this measurement.
        /// </summary>
        private const int Points = 1001;
        
        private DemodType _demodType;
        private AnalogDemod _macMeas;
        private AnalogDemodListen _listen;

        private IBooleanParameter _speaker;
        private AutoScale _autoScale;
        private IFrequencyParameter _afRbw;
        private IFrequencyParameter _centerFreq;
        private IFrequencyParameter _channelBw;
        private IFrequencyParameter _reqInfoBw;
        private IBooleanParameter _signalingState;
        private IFrequencyParameter _signalingToneFreq;
        private IFrequencyParameter _lpCutoffFreq;
        private IFrequencyParameter _hpCutoffFreq;
        private IFrequencyParameter _sinadCalBw;
        private IDoubleParameter _analogOutAdjFactor;
        private IDoubleParameter _carrierPowerMargin;
        private double _carrierPowerPrevious;
        private IParameter _referenceLevel2;
        private IParameter _scaleDiv2;
        private IParameter _referenceLevel3;
        private bool _continuousModeStore;

        private ADemodTraceSerializer _ademodTraceSerializer;

        private bool _settingsAlert;

        private IMessageService _messageService;
        private TriggerParamEvents _triggerParamEvents;
        private Hashtable _statusBits;
        private Hashtable _combinedStatusBits;
        private ImmediateAction _storeRefTrace;
        // The help context id of the current demodulation type, kept in the measurement's HelpContext.
        private int _helpContext { get { return HelpContext; } set { HelpContext = value; } }
        private IEnumParameter _refTraceSource;
        private IBooleanParameter _isRefTraceEmpty;

        private IBooleanParameter _calcGroupDelayState;
        private IEnumParameter _calcGroupDelayTraceSource;

        private IIntParameter _simulateData;
        private IBooleanParameter _simulateParm;
        private IDoubleParameter _simulateGroupDelayT;

        private IBooleanParameter _diagBebop;
        private IBooleanParameter _diagSpeed;
        private IBooleanParameter _disableArbSample;
        private static bool _forceArbSampleOff = false;
        private DiagAcqParamEventHandlers _diagAcqParamsEvents;

        private IBooleanParameter _removeTrigJitter;

        /// <summary>
        /// This is the number of limit entries handled by the limit arrays.
        /// </summary>
        private const int LIMIT_NUM = 6;

        private ADemodLimitSerializer _ademodLimitSerializer;

        private LimitsStateFactory _limitsStateFactory;
        private ADemodLimitHandler _limitHandler;

        // limit result, pull interface for some info from the core application.
        private IEnumParameterArray _limitType;
        private IBooleanParameterArray _limitDisplay;

        // It's not the measured data to be checked against the limit line, instead it's the upper line of the limit settings.
        private IListParameterArray _limitUpper;

        // It's x value of the limit line. This is one of ways to detect the change of the measurement software (such as RBW change) diff than placing a hook.
        private IListParameterArray _limitX;

        private SetupAssistant _setupAssistant;

        // Peak Power Holder supports following applications:
        // 1. Sends the value to Current<n>.AnalogDemod:AUTOALGN command
        // 1. Updates the value as measured item, named PEAK PWR, as results of Current<n>.AnalogDemod:DIAG? command
        // 1. Holds a value during measurement cycles under continuous acquisition cycles, New member variables to hold cycles
        // 1. Updates a value as result of Current<n>.AnalogDemod:IDATA command
        // Imporovements
        // - No need to update to Apex drivers and in-box drivers to align 'result' parameters with commands because they are consistent with the new variable '_peakPowerHolder'
        private IDoubleParameter _peakPowerHolder;
        
        // Gets or Sets a value for the Mechanical RF input attenuator..
        private IRelativeAmplitudeParameter _mechanicalAtten;
        
        // Controls to use "Auto coupled" during single acquisition without adding an overhead.
        private IDoubleParameter _autoCalcMechAtten;

        // Flag to electrical attenuator, returns if electrical attenuator is available.
        private IBooleanParameter _enableElectricalAtten; 
        
        // Gets or Sets a value for Electrical RF input attenuator.
        private IRelativeAmplitudeParameter _electricalAtten; 

        // Controls to use "Auto coupled" during single acquisition without adding an overhead.
        private IDoubleParameter _autoCalcElecAtten;

        //Electrical atten bypass
        private IBooleanParameter _elecAttBypass;

        //Internal Preamp
        private IBooleanParameter _internalPreamp;

        //Pre-adjust atten
        private IEnumParameter _preAdjustAtten;

        private IEnumParameter _optAttenMinClip;

        // controls to use "Auto coupled" 
        private IBooleanParameter _enforceAutoAtten;

        // Auto attenuator controls
        private IRelativeAmplitudeParameter _peakToMeanRatio; // input ratio of peak to RMS power level of the signal (dB)
        private IBooleanParameter _elecAttenAvailable;

        // Below two are not directly taken for measument use
        private IMacSyncEngine _commonIqAcq; // object used to get the IQ data
        private AutoAttenuator _autoAtten; // object to calculate the attenuation

        // settings & internal state values of AutoAttenuator
        private AutoAttenuator.AttenAndMaxPowerValueResult _attenAndMaxPower;

        private IRelativeAmplitudeParameter _feGain;
        private IEnumParameter _feGainMode;

        private bool _isAutoRangingEnabled;

        private AutoPowerRanging _autoPowerRangingMop;
        private AutoFeGain.AutoRangeResults _autoRangeResults;
        private AutoFeGain _autoFeGainMop;

        private double _estiPeakPower; // estimated peak power value to compute Gain and att
        private double _rfPowerRange; // RF Power Range value

        private IBooleanParameter _MPAdapterPreamp;

        // ExtGainXXX
        private IRelativeAmplitudeParameter _extGainPreamp;
        private IRelativeAmplitudeParameter _extGainMS;
        private IRelativeAmplitudeParameter _extGainBTS;
        private IEnumParameter _extGainValueSelection;

        // update y scale if y scale type change
        private bool _isYScaleTypeChanged;
        private bool _demodWfmWndYUnitChanged; // flags are used to server ScpI updating
        private bool _afSpecWndYUnitChanged; // "

        // Markers
        private ITimeFreqParameterArray _markerX;
        private IDoubleParameterArray _markerXAbs;
        private ISwitchableParameterArray _markerY;
        private IEnumParameterArray _markerMode;
        private IEnumParameterArray _markerTrace;
        private IIntParameterArray _markerRef;

        // Y Unit Amplitude
        private IEnumParameter _yScaleType;
        private IEnumParameter _yAxisUnitPM;
        private IEnumParameter _afSpectrumUnitAm;
        private IEnumParameter _afSpectrumUnitFm;
        private IEnumParameter _afSpectrumUnitPm;
        private IEnumParameter _demodWfmUnitPm;

        // marker delta flag holders (true =  delta, false = reference)
        private IBooleanParameterArray _markerXDeltaFlag;
        private IBooleanParameterArray _markerYDeltaFlag;

        private ADemodResults _results;
        private ITimeParameter _sampleInterval_PreDemod;
        private ITimeParameter _sampleInterval_PostDemod;
        private IIntParameter _numberOfSamples_PreDemod;
        private IIntParameter _numberOfSamples_PostDemod;

        // These don't get sent to GPSA
        private SAListParameter<double> _rfSpectrumX; // points to the array in results
        private SAListParameter<double> _afSpectrumX; // points to the array in results
        private SAListParameter<float> _rfSpectrumY; // points to the array in results
        private SAListParameter<float> _afSpectrumY; // points to the array in results
        private SAListParameter<double> _demodTraceX; // points to the array in results
        private SAListParameter<float> _demodTraceY; // points to the array in results
        private SAListParameter<float> _refDemodTraceY; // points to the array in results
        private SAListParameter<float> _demodMaxTraceY; // points to the array in results
        private SAListParameter<float> _demodMinTraceY; // points to the array in results
        private SAListParameter<float> _demodAvgTraceY; // points to the array in results
        private SAListParameter<float> _iqRawDataTrace; // points to the I/Q array in results
        private SAListParameter<float> _afSpectrumYInDbcPerHz;
        private SAListParameter<float> _demodRawDataTrace;
        private SAListParameter<float> _rfEnvelopeTrace;

        private SAListParameter<float> _afSpectrumYInDeg;
        private SAListParameter<float> _demodTraceYInDeg;
        private SAListParameter<float> _demodMaxTraceYInDeg;
        private SAListParameter<float> _demodMinTraceYInDeg;
        private SAListParameter<float> _demodAvgTraceYInDeg;
        // Sca Demod Only - set NAN (0x7fa00000) if measurement is not FM/FMS
        private SAListParameter<float> _monoSpectrumY; // points to the array in results
        private SAListParameter<float> _stereoSpectrumY; // points to the array in results
        private SAListParameter<float> _lSpectrumY; // points to the array in results
        private SAListParameter<float> _rSpectrumY; // points to the array in results
        private SAListParameter<float> _monoDemodTraceY; // points to the array in results
        private SAListParameter<float> _monoDemodMaxTraceY; // points to the array in results
        private SAListParameter<float> _monoDemodMinTraceY; // points to the array in results
        private SAListParameter<float> _monoDemodAvgTraceY; // points to the array in results
        private SAListParameter<float> _stereoDemodTraceY; // points to the array in results
        private SAListParameter<float> _stereoDemodMaxTraceY; // points to the array in results
        private SAListParameter<float> _stereoDemodMinTraceY; // points to the array in results
        private SAListParameter<float> _stereoDemodAvgTraceY; // points to the array in results
        private SAListParameter<float> _lDemodTraceY; // points to the array in results
        private SAListParameter<float> _lDemodMaxTraceY; // points to the array in results
        private SAListParameter<float> _lDemodMinTraceY; // points to the array in results
        private SAListParameter<float> _lDemodAvgTraceY; // points to the array in results
        private SAListParameter<float> _rDemodTraceY; // points to the array in results
        private SAListParameter<float> _rDemodMaxTraceY; // points to the array in results
        private SAListParameter<float> _rDemodMinTraceY; // points to the array in results
        private SAListParameter<float> _rDemodAvgTraceY; // points to the array in results

        //! Auto attenuation of input signal
        private void AutoAtten()
        {
            // Whether to re-measure attenuation depends on electrical attenuator availability and
            // enable state, the enforce flag, the pre-adjust method, the internal preamp and auto
            // ranging.
            bool attenChangeRequired = AttenParamFactory.AutoAttenRequired(_platformDatabase,
                                                                            _elecAttenAvailable.Value,
                                                                            _enableElectricalAtten.Value,
                                                                            _enforceAutoAtten.Value,
                                                                            (PreAdjustAttenMethod)_preAdjustAtten.Value,
                                                                            _internalPreamp.Value,
                                                                            this._isAutoRangingEnabled);

            if (attenChangeRequired)
            {
                // Listening is switched off while the input attenuation is re-measured. It is
                // switched back on only after the new peak power has been stored.
                _listen.Active = false;
                AttenCombinationType attCombType = AttenParamFactory.GetAttenCombinationType(this._elecAttenAvailable.Value,
                                                                                            this._enableElectricalAtten.Value,
                                                                                            this._enforceAutoAtten.Value,
                                                                                            (PreAdjustAttenMethod)this._preAdjustAtten.Value);

                DoAutoAttenation(attCombType);
                // The enforce flag is cleared after one forced pass, so the next acquisition does
                // not repeat the auto attenuation unless the flag is set again.
                _enforceAutoAtten.Value = false;

                // The peak power found by auto attenuation is kept here for later reporting and
                // reuse across acquisition cycles.
                _peakPowerHolder.Value = _attenAndMaxPower.PeakPower;
                _listen.Active = true;
            }
        }

        private void DoAutoAttenation(AttenCombinationType attCombType)
        {
            // do the Autoatten if needed
            IFrequencyParameter rbw = base.DataDictionary.SafeGet<IFrequencyParameter>("Span");
            // The auto attenuator inputs are copied under DataObject.SyncRoot, so all settings
            // come from one consistent parameter state. Operate runs outside the lock, so the lock
            // is not held during the acquisition.
            lock (DataObject.SyncRoot)
            {
                _autoAtten.CentFreq = _centerFreq.Value;
                // IF and information bandwidth take the wider of the "Span" value and the channel
                // bandwidth. For example, a 100 kHz span with a 200 kHz channel gives 200 kHz.
                _autoAtten.IfBw = Math.Max(rbw.Value, _channelBw.Value);
                _autoAtten.MAttenInitValue = _mechanicalAtten.Value;
                _autoAtten.IfGainHigh = false;
                _autoAtten.InfoBw = Math.Max(rbw.Value, _channelBw.Value);
                _autoAtten.PeakToMeanRatio = _peakToMeanRatio.Value;
                // External gain is folded into the attenuation calculation, so the attenuation is
                // computed for the level actually reaching the input.
                _autoAtten.AmplitudeAdjustment = InputOutputUtility.GetExtGainValue(_dataDictionary, false);
                _autoAtten.AcqDataType = AcquisitionDataType.IQPairs;
                _autoAtten.PowerSearchMode = PowerSearchModeType.modePEAK;
                // The power search uses a 5 ms IQ acquisition in peak mode, with a -10 dBm mixer
                // level target and a TOI range type.
                _autoAtten.IqAcqTime = 5.0e-3;
                _autoAtten.AttenCombination = attCombType;
                _autoAtten.IsDitherOn = false;
                _autoAtten.ExtAttenValue = 0;
                _autoAtten.IsPartialCalc = false;
                _autoAtten.PeakToMeanMode = PeakToMeanType.Measured;
                _autoAtten.RangeType = AttenRangeType.TOI;
                _autoAtten.MixerInputLevel = -10.0;
            }
            _attenAndMaxPower = _autoAtten.Operate();
            lock (DataObject.SyncRoot)
            {
                // do not update auto atten values if fixed to 0 dB
                if (!_preAdjustAtten.Value.Equals(PreAdjustAttenMethod.FixedToZero) ||
                    _enforceAutoAtten.Value)
                {
                    _autoCalcElecAtten.Value = _attenAndMaxPower.EAttenValue;
                    _autoCalcMechAtten.Value = _attenAndMaxPower.MAttenValue;
                }
            }
        }

        ///<summary>
        /// Performs the Auto Power Ranging using AutoPowerRanging class.
        ///</summary> 
        private void AutoPowerRanging()
        {
            Hashtable platformDb = base.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            IEnumParameter preAdjustAtten = base.DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            IBooleanParameter enforceAutoAtten = base.DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");

            // Ranging runs only when the platform, enforce flag, pre-adjust method and
            // auto-ranging state call for it.
            bool autoPowerRangingRequired = AttenParamFactory.AutoPowerRangingRequired(platformDb,
                                                                                        enforceAutoAtten.Value,
                                                                                        (PreAdjustAttenMethod)preAdjustAtten.Value,
                                                                                        this._isAutoRangingEnabled);
            if (autoPowerRangingRequired)
            {
                _peakPowerHolder.Value = DoPowerRanging();
                // The enforce flag is cleared after one forced ranging pass, in the same way as in
                // AutoAtten.
                enforceAutoAtten.Value = false;
            }

        }

        /// <summary>
        /// Auto Power Ranging computation
        /// </summary>
        private double DoPowerRanging()
        {
            IFrequencyParameter rbw = base.DataDictionary.SafeGet<IFrequencyParameter>("Span");
            lock (DataObject.SyncRoot)
            {
                // The ranging bandwidth uses the same rule as auto attenuation: the wider of the
                // "Span" value and the channel bandwidth.
                _autoPowerRangingMop.GeneralSetup(MeasMode.AnalogDemod, _centerFreq.Value, false, Math.Max(rbw.Value, _channelBw.Value));
                _autoPowerRangingMop.AcquisitionTime = 1.0e-3;
                // The current "RangeInDbm" value is the starting peak power for the ranging
                // search.
                _autoPowerRangingMop.PeakPower = base.DataDictionary.SafeGetValue<double>("RangeInDbm");
            }
            AutoPowerRanging.AutoRangeResults result = _autoPowerRangingMop.Operate();

            IDoubleParameter autoCalcRFInputPowerRange = base.DataDictionary.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange");
            // The ranged peak power is published as the auto-calculated RF input power range and
            // is also returned to the caller.
            autoCalcRFInputPowerRange.Value = result.PeakPower;

            return result.PeakPower;
        }

        /// <summary>
        /// Auto Gain Computation.
        /// </summary>
        private void AutoFeGain()
        {
            _rfPowerRange = base.DataDictionary.SafeGet<IAmplitudeParameter>("RangeInDbm").Value;
            double preAmp = GetExtGainValue();

            // estimated peak power = RF power range - preamp gain value(if need)
            _estiPeakPower = _rfPowerRange - preAmp;
            // Without the front-end gain calculator, nothing is updated and the method only
            // asserts in debug builds.
            if (_autoFeGainMop == null)
            {
                AssertUtil.DebugAssert("Unable to create _autoFeGainMop in the ComplexSpectrumMeas.", _autoFeGainMop != null);
                return;
            }

            lock (DataObject.SyncRoot)
            {
                _autoFeGainMop.CentFreq = this._centerFreq.Value;
                _autoRangeResults = _autoFeGainMop.CalcFeGain(_estiPeakPower);
            }

            // Front-end gain, MPA preamp state and peak power are written together from a single
            // calculation result.
            _feGain.Value = _autoRangeResults.FeGain;
            _MPAdapterPreamp.Value = _autoRangeResults.MpaPreAmpState;
            _peakPowerHolder.Value = _autoRangeResults.PeakPower;
        }
        private void GetReferenceOfExtGains()
        {
            // these parameters should exist in all Swift app compatible measurement
            // if not, there is nothing more we can do, if this happens, it means either
            // the measurement does not scale its result with ExtGain OY
            // Or the measurement's implentation not compatible with Swift App

            _extGainPreamp = _dataDictionary["ExtGainPreampDb"] as IRelativeAmplitudeParameter;
            // The "as" casts leave a field null when the entry is missing or has another type.
            // GetExtGainValue then treats that gain as 0 dB.
            _extGainMS = _dataDictionary["ExtGainMsDb"] as IRelativeAmplitudeParameter;
            _extGainBTS = _dataDictionary["ExtGainBtsDb"] as IRelativeAmplitudeParameter;
            _extGainValueSelection = _dataDictionary["ExternalGainValueSelection"] as IEnumParameter;
        }

        /// <summary>
        /// Returns the gain of the selected external device. The value is 0 dB when no selection
        /// parameter exists or the selected gain parameter is missing.
        /// </summary>
        private double GetExtGainValue()
        {
            if (_extGainValueSelection != null)
            {
                // "External" maps to the preamp gain, BTS maps to the BTS gain, and every other
                // selection falls through to the MS gain.
                if ((ExtGain)_extGainValueSelection.Value == ExtGain.External)
                {
                    return _extGainPreamp == null ? 0.0 : _extGainPreamp.Value;
                }
                else if ((ExtGain)_extGainValueSelection.Value == ExtGain.BTS)
                {
                    return _extGainBTS == null ? 0.0 : _extGainBTS.Value;
                }
                else
                {
                    return _extGainMS == null ? 0.0 : _extGainMS.Value;
                }
            }
            else
            {
                return 0.0;
            }
        }

        /// <summary>
        /// Builds the result list returned by the MEAS/READ/FETCH queries for the given result index.
        /// </summary>
        private ListValue UpdateMeasReadFetchData(int index)
        {
            int count;
            // _stateLock is taken before _macMeas. Other code that takes both locks must use the
            // same order, or two threads can deadlock.
            lock (_stateLock)
            {
                lock (_macMeas)
                {
                    // Index 0 to 13 selects the result block. Any other index returns null, so the
                    // caller must treat null as "no data for this index".
                    switch (index)
                    {
                        case 0:
                            // RF spectrum as x/y pairs
                            count = _results.RFSpectrumX.Length;
                            // XYTrace is shared by every x/y case and is resized only when its
                            // length differs from twice the point count. For 1001 points it holds
                            // 2002 values: x0, y0, x1, y1, and so on.
                            if (_results.XYTrace.Length != count * 2)
                            {
                                _results.XYTrace.Resize(count * 2);
                            }
                            // An even position holds the x value and the following odd position
                            // holds the y value. Both come from point pos / 2, so pos 6 and 7
                            // carry point 3.
                            for (int pos = 0; pos < _results.XYTrace.Length; pos += 2)
                            {
                                _results.XYTrace[pos] = _results.RFSpectrumX[pos / 2];
                                _results.XYTrace[pos + 1] = _results.RFSpectrumY[pos / 2];
                            }
                            return ListValueUtil.GetSAListValue<double>(_results.XYTrace);

                        case 1:
                            // scalar metrics
                            double[] metrics = new double[16];
                            metrics[0] = _results.Metrics.CenterFrequency;
                            metrics[1] = _results.Metrics.CarrierPower;
                            metrics[2] = _results.Metrics.CarrierFreqError;
                            metrics[3] = _results.Metrics.ModulationRate;
                            metrics[4] = _results.Metrics.SINAD;
                            metrics[5] = _results.Metrics.DistortionOverTotalPower;
                            metrics[6] = _results.Metrics.THD;
                            metrics[7] = _results.Metrics.PosPeak;
                            metrics[8] = _results.Metrics.NegPeak;
                            metrics[9] = _results.Metrics.MidPeak;
                            metrics[10] = _results.Metrics.RMS;
                            metrics[11] = _results.Metrics.PosPeakMaxhold;
                            metrics[12] = _results.Metrics.NegPeakMaxhold;
                            metrics[13] = _results.Metrics.MidPeakMaxhold;
                            metrics[14] = _results.Metrics.RMSMaxhold;
                            metrics[15] = _results.Metrics.SNR;
                            return new SAListValue<double>(metrics);

                        case 2:
                            count = _results.DemodTraceX.Length;
                            if (_results.XYTrace.Length != count * 2)
                            {
                                _results.XYTrace.Resize(count * 2);
                            }
                            // With averaging on, this case returns the per-point DemodMinTraceY
                            // trace. With averaging off, every y is the single MaxTraceValue, so
                            // the returned length stays the same.
                            if (_results.AverageState)
                            {
                                for (int pos = 0; pos < _results.XYTrace.Length; pos += 2)
                                {
                                    _results.XYTrace[pos] = _results.DemodTraceX[pos / 2];
                                    _results.XYTrace[pos + 1] = _results.DemodMinTraceY[pos / 2];
                                }
                            }
                            else
                            {
                                for (int pos = 0; pos < _results.XYTrace.Length; pos += 2)
                                {
                                    _results.XYTrace[pos] = _results.DemodTraceX[pos / 2];
                                    _results.XYTrace[pos + 1] = _results.MaxTraceValue;
                                }
                            }
                            return ListValueUtil.GetSAListValue<double>(_results.XYTrace);

                        case 3:
                            count = _results.DemodTraceX.Length;
                            if (_results.XYTrace.Length != count * 2)
                            {
                                _results.XYTrace.Resize(count * 2);
                            }
                            // With averaging on, this case returns the per-point DemodMaxTraceY
                            // trace. With averaging off, every y is the single MinTraceValue.
                            if (_results.AverageState)
                            {
                                for (int pos = 0; pos < _results.XYTrace.Length; pos += 2)
                                {
                                    _results.XYTrace[pos] = _results.DemodTraceX[pos / 2];
                                    _results.XYTrace[pos + 1] = _results.DemodMaxTraceY[pos / 2];
                                }
                            }
                            else
                            {
                                for (int pos = 0; pos < _results.XYTrace.Length; pos += 2)
                                {
                                    _results.XYTrace[pos] = _results.DemodTraceX[pos / 2];
                                    _results.XYTrace[pos + 1] = _results.MinTraceValue;
                                }
                            }
                            return ListValueUtil.GetSAListValue<double>(_results.XYTrace);

                        case 4:
                            // demodulated waveform as x/y pairs
                            count = _results.DemodTraceX.Length;
                            if (_results.XYTrace.Length != count * 2)
                            {
                                _results.XYTrace.Resize(count * 2);
                            }
                            for (int pos = 0; pos < _results.XYTrace.Length; pos += 2)
                            {
                                _results.XYTrace[pos] = _results.DemodTraceX[pos / 2];
                                _results.XYTrace[pos + 1] = _results.DemodTraceY[pos / 2];
                            }
                            return ListValueUtil.GetSAListValue<double>(_results.XYTrace);

                        case 5:
                            count = _results.DemodTraceX.Length;
                            if (_results.XYTrace.Length != count * 2)
                            {
                                _results.XYTrace.Resize(count * 2);
                            }
                            // With averaging on, this case returns the averaged trace. With
                            // averaging off, it falls back to the single MinTraceValue repeated
                            // for every x.
                            if (_results.AverageState)
                            {
                                for (int pos = 0; pos < _results.XYTrace.Length; pos += 2)
                                {
                                    _results.XYTrace[pos] = _results.DemodTraceX[pos / 2];
                                    _results.XYTrace[pos + 1] = _results.DemodAvgTraceY[pos / 2];
                                }
                            }
                            else
                            {
                                for (int pos = 0; pos < _results.XYTrace.Length; pos += 2)
                                {
                                    _results.XYTrace[pos] = _results.DemodTraceX[pos / 2];
                                    _results.XYTrace[pos + 1] = _results.MinTraceValue;
                                }
                            }
                            return ListValueUtil.GetSAListValue<double>(_results.XYTrace);

                        case 6:
                            // AF spectrum as x/y pairs
                            count = _results.AFSpectrumX.Length;
                            if (_results.XYTrace.Length != count * 2)
                            {
                                _results.XYTrace.Resize(count * 2);
                            }
                            for (int pos = 0; pos < _results.XYTrace.Length; pos += 2)
                            {
                                _results.XYTrace[pos] = _results.AFSpectrumX[pos / 2];
                                _results.XYTrace[pos + 1] = _results.AFSpectrumY[pos / 2];
                            }
                            return ListValueUtil.GetSAListValue<double>(_results.XYTrace);

                        case 7:
                            // Order is RMS, RMS ratio, then RMS reference.
                            double[] rmsValues = new double[3];
                            rmsValues[0] = _results.Metrics.RMS;
                            rmsValues[1] = _results.Metrics.RMSRatio;
                            rmsValues[2] = _results.Metrics.RMSRef;
                            return new SAListValue<double>(rmsValues);

                        case 8:
                            // Raw demodulated samples need the AFP license. Without it the query
                            // still answers, returning _invalidArrayFloat.
                            if (LicenseUtils.IsOptionAFPLicensed)
                            {
                                return _dataDictionary.SafeGet<SAListParameter<float>>("DemodRawDataTrace").Value;
                            }
                            return new SAListValue<float>(_invalidArrayFloat);

                        case 9:
                            // The RF envelope is returned only for FM with the AFP license. Every
                            // other demod type gets _invalidArrayFloat.
                            if (LicenseUtils.IsOptionAFPLicensed && _demodType == DemodType.FM)
                            {
                                return _dataDictionary.SafeGet<SAListParameter<float>>("RfEnvelopeTrace").Value;
                            }
                            return new SAListValue<float>(_invalidArrayFloat);

                        case 10:
                            // The post-demod interval and sample count also need the AFP license.
                            // Without it both entries are -999.0, so the reply always has two
                            // values.
                            if (LicenseUtils.IsOptionAFPLicensed)
                            {
                                double[] postDemodInfo = new double[] { _sampleInterval_PostDemod.Value, _numberOfSamples_PostDemod.Value };
                                return new SAListValue<double>(postDemodInfo);
                            }
                            return new SAListValue<double>(new double[] { -999.0, -999.0 });

                        case 11:
                            return _dataDictionary.SafeGet<SAListParameter<float>>("IqRawDataTrace").Value;

                        case 12:
                            // The pre-demod interval and sample count are returned without a
                            // license check, unlike case 10.
                            double[] preDemodInfo = new double[] { _sampleInterval_PreDemod.Value, _numberOfSamples_PreDemod.Value };
                            return new SAListValue<double>(preDemodInfo);

                        case 13:
                            // reference demodulated trace, -999 when no reference is stored
                            count = _results.DemodTraceX.Length;
                            if (_results.XYTrace.Length != count * 2)
                            {
                                _results.XYTrace.Resize(count * 2);
                            }
                            // Stored reference values are returned only when their point count
                            // matches the current demod trace. Otherwise every y is -999.0, so a
                            // reference taken at a different point count is never paired with the
                            // wrong x values.
                            if (_results.RefDemodTraceY.Length == count)
                            {
                                for (int pos = 0; pos < _results.XYTrace.Length; pos += 2)
                                {
                                    _results.XYTrace[pos] = _results.DemodTraceX[pos / 2];
                                    _results.XYTrace[pos + 1] = _results.RefDemodTraceY[pos / 2];
                                }
                            }
                            else
                            {
                                for (int pos = 0; pos < _results.XYTrace.Length; pos += 2)
                                {
                                    _results.XYTrace[pos] = _results.DemodTraceX[pos / 2];
                                    _results.XYTrace[pos + 1] = -999.0;
                                }
                            }
                            return ListValueUtil.GetSAListValue<double>(_results.XYTrace);

                        default:
                            return null;
                    }
                }
            }
        }
    }
}
