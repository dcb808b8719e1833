/*
 * Builds the frequency-group parameters of a GPSA measurement from the platform database in the
 * shared state: UI and hardware start/stop frequency pairs, center/span mode, the knob step,
 * X-axis scale, presetting and signal-tracking flags, a trace-zoom center and an auto-tune action.
 * The UI start/stop pair gets step and knob providers that clamp each value against the other. The
 * hardware pair gets FreqQuantizer, which clips against attenuator and source-tracking limits. The
 * constructor configures every parameter and then calls ConnectScpi, which binds SCPI commands and
 * queries and adds the auto-tune action to the data dictionary under "m_autoTune". FrequencyGroup
 * later fetches these parameters back out of the state by the same keys.
 */
using System;
using System.Collections;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.Types;
using BriroDor.Common;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Measurements;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api;

namespace BriroDor.GPSA
{
    internal class FreqParamFactory : StateFactoryBase
    {
        private IFrequencyParameter _startHW;
        private IFrequencyParameter _startUI;
        private IFrequencyParameter _stopHW;
        private IFrequencyParameter _stopUI;
        private IBooleanParameter _centerSpanMode;
        private IFrequencyParameter _freqRpg;
        private IEnumParameter _scaleType;
        private ImmediateAction _autoTune;
        private Hashtable _platform;
        private IBooleanParameter _isBandZero;
        private IBooleanParameter _presetting;
        private IDataDictionary _data;

        private IBooleanParameter _signalTrackState;
        private IBooleanParameter _signalTrackResState;
        private IBooleanParameter _signalTrackZoomState;
        private IBooleanParameter _saapiSigTrackOff;

        private IFrequencyParameter _traceZoomCF;
        /// <summary>
        /// Set from the constructor argument before the X-scale parameter is built; it decides both
        /// whether that parameter is enabled and whether ConnectScpi binds its SCPI commands.
        /// </summary>
        private bool _xScaleEnabled = true;

        public FreqParamFactory(GPSAMeasurement gpsaMeas, IDataDictionary state, bool xScaleEnabled = true)
            : base("FreqGroup")
        {
            _data = state;
            _platform = (Hashtable)state.SafeGet<Hashtable>("PlatformDatabase");

            // The platform database entries are unboxed straight to double, so each must be stored
            // as a boxed double; any other numeric type throws InvalidCastException here.
            double freqMin = (double)_platform["FreqMin"];
            double freqMax = (double)_platform["FreqMax"];

            double cfDefault = (double)_platform["CFDefault"];
            double stopDefault = (double)_platform["StopDefault"];

            _xScaleEnabled = xScaleEnabled;

            //Frequency Start
            _startUI = new FrequencyParameter();
            _startUI.FormatString = "{0:A13}Hz";
            _startUI.Key = "Start Frequency UI";
            _startUI.DisplayName = "Start Freq";
            _startUI.Accuracy = AccuracyFactory.Complex(12, 0);
            // Start may go no higher than 10 Hz below the top of the range, and stop no lower than
            // 10 Hz above the bottom, so a start/stop pair always leaves room for the same 10 Hz
            // minimum span that LimitStart and LimitStop enforce.
            _startUI.MaxValue = freqMax - 10.0;
            _startUI.MinValue = freqMin;
            _startUI.StepProvider = new StartStopStepProvider(state, WhichFreq.startFreq);
            _startUI.RpgProvider = new StartStopRpgProvider(state, WhichFreq.startFreq);
            // _freqRpgRate is a static field, initialized before any instance constructor runs, so
            // 48 is already in place here.
            _startUI.RpgTicksPerRevolution = _freqRpgRate;
            _startUI.DefaultValue = 1e7;
            _startUI.Value = 1e6;

            //Frequency Start Hw
            _startHW = new FrequencyParameter();
            _startHW.Key = "Start Frequency";
            _startHW.Accuracy = AccuracyFactory.Complex(12, 0);
            _startHW.MaxValue = freqMax - 10.0;
            _startHW.MinValue = freqMin;
            _startHW.DefaultValue = 1e7;
            // Hardware entries pass through FreqQuantizer, which clips them against the electrical
            // attenuator maximum and the source-tracking range; the UI parameters have no
            // quantizer and rely on their step and knob providers instead.
            _startHW.EntryQuantizer = (new FreqQuantizer(state, WhichFreq.startFreq));

            //Frequency Stop
            _stopUI = new FrequencyParameter();
            _stopUI.FormatString = "{0:A13}Hz";
            _stopUI.Key = "Stop Frequency UI";
            _stopUI.DisplayName = "Stop Freq";
            _stopUI.Accuracy = AccuracyFactory.Complex(12, 0);
            _stopUI.MaxValue = freqMax;
            _stopUI.MinValue = freqMin + 10.0;
            _stopUI.StepProvider = (new StartStopStepProvider(state, WhichFreq.stopFreq));
            _stopUI.RpgProvider = (new StartStopRpgProvider(state, WhichFreq.stopFreq));
            _stopUI.RpgTicksPerRevolution = _freqRpgRate;
            _stopUI.DefaultValue = stopDefault;
            _stopUI.Value = 1e8;

            //Frequency Stop Hw
            _stopHW = new FrequencyParameter();
            _stopHW.Key = "Stop Frequency";
            _stopHW.Accuracy = AccuracyFactory.Complex(12, 0);
            _stopHW.MaxValue = freqMax;
            _stopHW.MinValue = freqMin + 10.0;
            _stopHW.DefaultValue = stopDefault;
            _stopHW.EntryQuantizer = (new FreqQuantizer(state, WhichFreq.stopFreq));

            //Frequency Span Mode
            _centerSpanMode = new BooleanParameter();
            _centerSpanMode.DefaultValue = true;
            _centerSpanMode.Key = "CenterSpanMode";
            _centerSpanMode.Value = true;

            _freqRpg = new FrequencyParameter();
            _freqRpg.Key = "FreqRpg";

            _freqRpg.MaxValue = freqMax;
            _freqRpg.MinValue = freqMin;
            // The knob step defaults to 1/200 of the default start-to-stop width; for example, a
            // stop default of 2.01e9 with the 1e7 start default gives (2.01e9 - 1e7) / 200 = 1e7
            // Hz.
            _freqRpg.DefaultValue = (_stopUI.DefaultValue - _startUI.DefaultValue) / 200.0;

            // X Scale
            _scaleType = new EnumParameter<XAxisScale>(true);
            _scaleType.Key = "X Axis Scale";
            // default(XAxisScale) is the enum value 0, used as both the current and the default
            // value.
            _scaleType.Value = _scaleType.DefaultValue = default(XAxisScale);
            _scaleType.SaveRecallType = RecallType.Algorithm;
            _scaleType.Enabled = _xScaleEnabled;
            // Copying Enabled into DefaultEnableState makes the default enable state match the
            // constructor argument.
            _scaleType.DefaultEnableState = _scaleType.Enabled;

            _isBandZero = state["IsBandZero"] as IBooleanParameter;
            _presetting = new BooleanParameter();
            _presetting.DefaultValue = false;
            _presetting.Key = "Presetting";
            // Presetting is a runtime flag that is never saved or recalled; FrequencyGroup sets it
            // true while an application preset runs, and FreqQuantizer reads it.
            _presetting.SaveRecallType = RecallType.Never;

            //digital signal tracking
            _signalTrackState = new BooleanParameter();
            _signalTrackState.Key = "SignalTrackState";
            _signalTrackState.DefaultValue = false;
            _signalTrackState.Value = false;

            //SAAPI Digital Signal Tracking OFF;
            _saapiSigTrackOff = new BooleanParameter();
            _saapiSigTrackOff.Key = "SAAPISigTrackOff";
            _saapiSigTrackOff.DefaultValue = true;
            _saapiSigTrackOff.Value = true;

            _signalTrackResState = new BooleanParameter();
            _signalTrackResState.Key = "SignalTrackResState";
            _signalTrackResState.DefaultValue = true;
            _signalTrackResState.Value = true;
            _signalTrackResState.SaveRecallType = RecallType.Never;

            _signalTrackZoomState = new BooleanParameter();
            _signalTrackZoomState.Key = "SignalTrackZoomState";
            _signalTrackZoomState.DefaultValue = false;
            _signalTrackZoomState.Value = false;
            _signalTrackZoomState.SaveRecallType = RecallType.Never;

            _traceZoomCF = new FrequencyParameter();
            _traceZoomCF.Key = "TraceZoomCF";
            _traceZoomCF.Value = _traceZoomCF.DefaultValue = cfDefault;
            // The zoom center stays 5 Hz inside the frequency range, half of the 10 Hz minimum
            // span.
            _traceZoomCF.MinValue = freqMin + 5.0;
            _traceZoomCF.MaxValue = freqMax - 5.0;
            _traceZoomCF.FormatString = "{0:A13}Hz";
            _traceZoomCF.Accuracy = AccuracyFactory.Complex(12, 0);
            _traceZoomCF.DisplayName = "Zoom Center";
            _traceZoomCF.StepProvider = new ParamStepProvider(state, "Span", 0.1);
            _traceZoomCF.RpgProvider = new ParamStepProvider(state, "Span", 0.005);
            // The zoom center starts disabled, with a signal-ID trace zoom message attached as its
            // disabled error.
            _traceZoomCF.DefaultEnableState = false;
            _traceZoomCF.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.SignalIdTraceZoomDisableMessage);


            _autoTune = new ImmediateAction();

            ConnectScpi(gpsaMeas.ScpiName);
        }

        private void ConnectScpi(string measName)
        {
            // Plain commands and queries go through the _scpiExtender. The trace-zoom center and
            // the X scale instead use the base class's SetScpiCommand overload with two extra
            // flags.
            var scpi  = _scpiExtender;
            scpi.SetScpiCommand(_startUI, "[:SENSe]:FREQuency:STARt");
            scpi.SetScpiQuery(_startUI, "[:SENSe]:FREQuency:STARt");

            scpi.SetScpiCommand(_stopUI, "[:SENSe]:FREQuency:STOP");
            scpi.SetScpiQuery(_stopUI, "[:SENSe]:FREQuency:STOP");

            string trackingCommand = "CALCulate:MARKer<>:TRCKing[:STATe]";
            scpi.SetScpiCommand(_signalTrackState, trackingCommand);
            scpi.SetScpiQuery(_signalTrackState, trackingCommand);

            scpi.SetScpiCommand(_saapiSigTrackOff, "DIAGnostic:SAPi:STOFf");

            scpi.SetScpiQuery(_saapiSigTrackOff, "DIAGnostic:SAPi:STOFf");

            SetScpiCommand(_traceZoomCF, "[:SENSe]:FREQuency:TZOom:CENTer", true, true);

            // The X scale gets its display spacing command and a sweep spacing alias only when it
            // is enabled.
            if (_xScaleEnabled)
            {
                SetScpiCommand(_scaleType, "DISPlay:WINDow:TRACe:X[:SCALe]:SPACing", true, true);
                SetScpiCommandAlias(_scaleType, "[:SENSe]:SWEep:SPACing");
            }

            // The auto-tune action is added for every measurement, so FrequencyGroup can look it
            // up. Only a measurement whose SCPI name is exactly "SA" gets the tune command bound
            // to it.
            DataDictionary.Add("m_autoTune", _autoTune);
            if (measName == "SA")
            {
                scpi.SetImmediateActionCommand(_autoTune, "[:SENSe]:FREQuency:TUNE:IMMediate");
            }
        }

        private static int _freqRpgRate = 48;
    }
}
