/*
 * Gives a GPSA measurement typed access to the frequency parameters that FreqParamFactory placed
 * in the shared state, fetching each by the key the factory assigned, plus the auto-tune action
 * under "m_autoTune". It also keeps the shared "Presetting" flag current by handling the parent
 * application's Presetting and Presetted events: the flag is set true when a preset begins and
 * false when it ends. FreqQuantizer reads that flag to suppress its electrical-attenuation clip
 * during a preset and, together with MeasPresetState, to skip source-tracking clipping.
 */
using System;
using System.Collections;
using Keysight.Ccl.Api.UI;
using BriroDor.Data;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Common;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using Keysight.SA.Data;
using BriroDor.GPSA;

namespace BriroDor.GPSA
{
    public class FrequencyGroup
    {
        private IFrequencyParameter _startUI;
        private IFrequencyParameter _startHW;
        private IFrequencyParameter _stopUI;
        private IFrequencyParameter _stopHW;
        private IBooleanParameter _centerSpanMode;
        private IFrequencyParameter _freqRpg;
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

        public FrequencyGroup(GPSAMeasurement gpsaMeas, IDataDictionary state)
        {
            _data = state;
            _platform = (Hashtable)state.SafeGet<Hashtable>("PlatformDatabase");

            double _freqMin = (double)_platform["FreqMin"];
            double _freqMax = (double)_platform["FreqMax"];
            double _cfDefault = (double)_platform["CFDefault"];
            double _stopDefault = (double)_platform["StopDefault"];

            _startUI = _data.SafeGet<IFrequencyParameter>("Start Frequency UI");
            _startHW = _data.SafeGet<IFrequencyParameter>("Start Frequency");

            _stopUI = _data.SafeGet<IFrequencyParameter>("Stop Frequency UI");
            _stopHW = _data.SafeGet<IFrequencyParameter>("Stop Frequency");

            _centerSpanMode = _data.SafeGet<IBooleanParameter>("CenterSpanMode");
            _freqRpg = _data.SafeGet<IFrequencyParameter>("FreqRpg");


            _isBandZero = state["IsBandZero"] as IBooleanParameter;
            _presetting = _data.SafeGet<IBooleanParameter>("Presetting");

            _signalTrackState = _data.SafeGet<IBooleanParameter>("SignalTrackState");
            _saapiSigTrackOff = _data.SafeGet<IBooleanParameter>("SAAPISigTrackOff");
            _signalTrackResState = _data.SafeGet<IBooleanParameter>("SignalTrackResState");
            _signalTrackZoomState = _data.SafeGet<IBooleanParameter>("SignalTrackZoomState");

            _traceZoomCF = _data.SafeGet<IFrequencyParameter>("TraceZoomCF");
            _autoTune = _data.SafeGet<ImmediateAction>("m_autoTune");
            // The handlers write to the same Presetting parameter object that FreqQuantizer
            // fetches by key, so every quantizer sees the flag without further wiring.
            gpsaMeas.ParentApplication.Presetting += new EventHandler(OnPresetting);
            gpsaMeas.ParentApplication.Presetted += new EventHandler(OnPresetted);
        }

        /// <summary>
        /// These setters replace only this object's reference; the parameter stored in the shared
        /// state under its key is not changed.
        /// </summary>
        public IFrequencyParameter StartUI
        {
            get { return _startUI; }
            set { _startUI = value; }
        }
        public IFrequencyParameter StopUI
        {
            get { return _stopUI; }
            set { _stopUI = value; }
        }

        public IFrequencyParameter StartHW
        {
            get { return _startHW; }
            set { _startHW = value; }
        }

        public IFrequencyParameter StopHW
        {
            get { return _stopHW; }
            set { _stopHW = value; }
        }

        public IBooleanParameter CenterSpanMode { get { return _centerSpanMode; } }
        /// <summary>
        /// Returns 48, the same ticks per revolution that FreqParamFactory gives the start and stop
        /// UI parameters.
        /// </summary>
        public int FreqRpgRate { get { return _freqRpgRate; } }
        public ImmediateAction AutoTune { get { return _autoTune; } }

        private static int _freqRpgRate = 48;

        //On PRESETTING event, we set an isPresetting flag active 
        private void OnPresetting(object sender, EventArgs e)
        {
            _presetting.Value = true;
        }
        //On PRESETTED event, we set an isPresetting flag inactive 
        private void OnPresetted(object sender, EventArgs e)
        {
            _presetting.Value = false;
        }
    }
}
