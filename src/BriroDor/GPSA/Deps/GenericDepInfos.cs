/*
 * Each class here ties one parameter from a data dictionary into a dependency framework: the
 * constructor hands the base class that parameter, the dictionary or a name, and in some cases a
 * list of other dep-info types (as types or type names). FirstChange runs the class's own reaction
 * when its parameter changes, and Adjust recomputes the parameter's value, range or enable state
 * from the other parameters it caches. The signal-ID pair share static helpers that restore the
 * display trace and turn off update on every trace except the selected one. Several classes only
 * register a parameter or override both hooks with empty bodies.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Graph.DrawEngine;
using Common.DR;
using Agilent.Vsa.Trace.Interop;
using BriroDor.Types;
using BriroDor.Measurements;
using System.Collections;
using BriroDor.Application.ResourceCatalog.files.Common;
using static BriroDor.Application.ApplicationResourceHelper;

namespace BriroDor.GPSA.Deps
{
    /// <summary>
    /// Keeps display lines and the peak threshold shifted by changes in the effective reference
    /// level offset, which the UI parameter holds as the offset when the state is on and 0 when it
    /// is off.
    /// </summary>
    public class RefLevelOffsetDepInfo : DataObjDepInfo
    {
        private IRelativeAmplitudeParameter _refLevelOffset;
 
        private IAmplitudeParameterArray _displayLineValue;
        private IAmplitudeParameter _pkThreshold;
        private IBooleanParameter _refLevelOffsetState;
        private IRelativeAmplitudeParameter _refLevelOffsetUI;

        public RefLevelOffsetDepInfo(IDataDictionary info) :
            base((IParameter)info["ReferenceLevelOffset"], info, _superiors)
        {
            _refLevelOffset = _externalObj as IRelativeAmplitudeParameter;
            _displayLineValue = info.SafeGet<IAmplitudeParameterArray>("Defined Line Array");
			_pkThreshold = info.SafeGet<IAmplitudeParameter>("PeakThreshold");
            _refLevelOffsetState = info.SafeGet<IBooleanParameter>("ReferenceLevelOffsetState");
            // This lookup may leave the field null; AdjustDLandPkT then returns before touching
            // anything, so no line or threshold is shifted.
            _refLevelOffsetUI = info.SafeGetIfExists<IRelativeAmplitudeParameter>("ReferenceLevelOffsetUI");
        }
 
        public override void FirstChange()
        {
 
            // A nonzero offset turns the state on, but a zero offset leaves the state as it was
            // rather than turning it off.
            if (_refLevelOffset.Value != 0)
            {
                _refLevelOffsetState.Value = true;
            }
 
            AdjustDLandPkT();
        }
 
        private void AdjustDLandPkT()
        {
            if (_refLevelOffsetUI == null)
                return;

            // Each line and the threshold move by the new UI value minus its PreviousValue. For
            // example, UI at 0, offset 5 with the state on: UI becomes 5 and each line rises by 5;
            // turning the state off sets UI to 0 and each line drops by 5.
            _refLevelOffsetUI.Value = _refLevelOffsetState.Value ? _refLevelOffset.Value : 0;
 
            #region DisplayLine
            for (int i = 0; i < _displayLineValue.Size; i++)
            {
                double val = _displayLineValue[i].Value;
                _displayLineValue[i].Value = val + _refLevelOffsetUI.Value - _refLevelOffsetUI.PreviousValue;
            }
            #endregion
            #region Peak Threshold
			double val2 = _pkThreshold.Value;
				_pkThreshold.Value = val2 + _refLevelOffsetUI.Value - _refLevelOffsetUI.PreviousValue;
            #endregion
 
        }
 
        public override void Adjust()
        {
            AdjustDLandPkT();
        }

        static string[] _superiors = new string[] { typeof(RefLevelOffsetStateDepInfo).Name };
    }

	/// <summary>
	/// Sets the heat-limited maximum reference level from the platform database, based on the
	/// selected RF input port.
	/// </summary>
	public class HeatLimitedMaxRefLevelDepInfo : DataObjDepInfo
	{
		private IAmplitudeParameter _heatLimitedMaxRefLevel;
		private IEnumParameter _rfInputPort;
		private Hashtable _pdb;
		
		public HeatLimitedMaxRefLevelDepInfo(IDataDictionary data) :
			base(data["MaxRefLevel_HeatLimited"], data, _superiors)
		{
			_heatLimitedMaxRefLevel = _externalObj as IAmplitudeParameter;
			_rfInputPort = data.SafeGet<IEnumParameter>("RF Input Port");
			_pdb = data.SafeGet<Hashtable>("PlatformDatabase");
		}

		public override void Adjust()
		{
			base.Adjust();
			
			// If either database entry is missing, nothing more is done and the value stays as
			// base.Adjust left it. The casts below need each stored entry to be a boxed double.
			if (_pdb["MaxRefLevel_ExtRFIinput"] == null ||
				_pdb["MaxRefLevel_ExtRFIO"] == null)
				return;
			
			RfInputPort port = (RfInputPort)_rfInputPort.Value;

			// ExternalRF and RF1 use the external RF input entry; every other port uses the RF I/O
			// entry.
			if (port == RfInputPort.ExternalRF ||
				port == RfInputPort.RF1)
				_heatLimitedMaxRefLevel.Value = (double)_pdb["MaxRefLevel_ExtRFIinput"];
			else
				_heatLimitedMaxRefLevel.Value = (double)_pdb["MaxRefLevel_ExtRFIO"];
		}
		
		private static Type[] _superiors = new Type[] {
			typeof (RFInputPortDepInfo)
		};
	}

    /// <summary>
    /// Registers the Bandlock parameter with no superiors and no overrides, so only base behaviour
    /// applies; the five classes below follow the same pattern for their own parameters.
    /// </summary>
    public class BandlockDepInfo : DataObjDepInfo
	{
		public BandlockDepInfo(IDataDictionary info)
			: base(info["Bandlock"], info)
		{
		}
	}

	public class LoBandlockDepInfo : DataObjDepInfo
	{
		public LoBandlockDepInfo(IDataDictionary info)
			: base(info["LoBandlock"], info)
		{
		}
	}
	
	public class TgBandlockDepInfo : DataObjDepInfo
	{
		public TgBandlockDepInfo(IDataDictionary info)
			: base(info["TgBandLock"], info)
		{
		}
	}


	public class ParkLOModeDepInfo : DataObjDepInfo
	{
		public ParkLOModeDepInfo(IDataDictionary info)
			: base(info["ParkLOMode"], info)
		{
		}
	}
	
	public class ParkLOFrequencyDepInfo : DataObjDepInfo
	{
		public ParkLOFrequencyDepInfo(IDataDictionary info)
			: base(info["ParkLOFrequency"], info)
		{
		}
	}
	
	public class ParkYTFDepInfo : DataObjDepInfo
	{
		public ParkYTFDepInfo(IDataDictionary info)
			: base(info["ParkYTF"], info)
		{
		}
	}
	
    /// <summary>
    /// Governs the signal-ID on/off parameter: its enable state follows the input port and sweep
    /// type, and switching it changes which traces update and which one is displayed.
    /// </summary>
    public class SigIDDepInfo : DataObjDepInfo
    {
		IEnumParameter _inputPort;
		IEnumParameter _sigIdMode;
		IBooleanParameter _swpAuto;
		IBooleanParameter _sweptSaActive;
        IEnumParameter _swpType;
        /// <summary>
        /// Disable reasons are resolved once here and reused on every Adjust.
        /// </summary>
        string _disableReasonManFft;
        string _disableReasonInput;
        string _disableReasonRealTime;

        static string[] s_sups =
            {
                typeof (SignalInputDepInfo).Name,
                typeof(InputPortDepInfo).Name,
				typeof(SweptSaActiveDepInfo).Name,
				typeof(SweepTypeUIDepInfo).Name,
				typeof(ImageProtectDepInfo).Name,
				typeof(ImageProtectStateDepInfo).Name
            };
		public SigIDDepInfo(IDataDictionary dict)
			: base(dict.SafeGet<IParameter>("SigID"), s_sups, "SigID")
		{
			_data = dict;
			_inputPort = dict.SafeGet<IEnumParameter>("Input Port");
			_swpAuto = dict.SafeGet<IBooleanParameter>("SweepTypeMode");
			_swpType = dict.SafeGet<IEnumParameter>("Sweep Type");
			_sweptSaActive = dict.SafeGet<IBooleanParameter>("SweptSAActive");
			_sigIdMode = dict.SafeGet<IEnumParameter>("SigIDMode");
            _disableReasonManFft = GetMessage(CommonResources.SIGID_MANUAL_FFT_AVG);
            _disableReasonInput = GetMessage(CommonResources.SIGID_INVALID_INPUT);
            _disableReasonRealTime = GetMessage(CommonResources.RT_SIGID_DISABLED);
        }

        public override void FirstChange()
        {
            base.FirstChange();
            
            // Turning signal ID on in NARROW mode stops update on every trace but the selected
            // one. Turning it off copies the last selected trace back into the display-only trace.
            bool enabled = (bool)_externalObj.Value;
			if (enabled)
			{
				if ((SigIDMode)_sigIdMode.Value == SigIDMode.NARROW)
				{
					NonSelectedUpdateOff(_data);
				}
			}
			else
			{
				UpdateSelectedDisplayTrace(_data);
			}
        }
        // User will get back their previous selected Trace for Display only 
        public static void UpdateSelectedDisplayTrace(IDataDictionary dict)
        {
            // Get Selected Trace (Last Selection)
            IIntParameter lastSelTrace = dict.SafeGet<IIntParameter>("SelectedTrace");

            // Trace number for Display only parameter
            IIntParameter dispTrace = dict.SafeGet<IIntParameter>("SelectedTraceDisplayOnly");

            // Port last selected Trace back 3.0 Style
            dispTrace.Value = lastSelTrace.Value;
        }

        // To define non-selected traces 
        public static void NonSelectedUpdateOff(IDataDictionary dict, int customSelectedTrace = -1)
        {
            // SelectedTrace is 1-based and becomes a 0-based index, so SelectedTrace 3 gives index
            // 2. A caller-supplied index is used as given, and -1 means none was supplied.
            int selectTrace = (customSelectedTrace != -1) ? customSelectedTrace : dict.SafeGetValue<int>("SelectedTrace") - 1;

            IBooleanParameterArray traceUpdate = dict.SafeGet<IBooleanParameterArray>("Trace Update");
            GpsaDataInjector gpsaDataInjector = dict.SafeGet<GpsaDataInjector>("GpsaDataInjector");
            int endTrace = gpsaDataInjector.GetEndTraceIndex(dict);
            int startTrace = gpsaDataInjector.GetStartTraceIndex(dict);

            // when Narrow mode this function will be called by enableLimit(), in the then the 
            //trace Update factoryobject will disable when result like spgram, so set parameter will fail.
            //need to enable it before and then back
            for (int i = startTrace; i <= endTrace; i++)    
            {
                // Only traces whose update value must change are touched. Enabled is forced on
                // just for the write and then restored, so each trace keeps its original enable
                // state.
                bool oldEnabled = traceUpdate[i].Enabled;
                bool changeVal = i == selectTrace;
                if (traceUpdate[i].Value != changeVal)
                {
                    traceUpdate[i].Enabled = true;
                    traceUpdate[i].Value = i == selectTrace;
                    traceUpdate[i].Enabled = oldEnabled;
                }
            }
        }
		
		// Called when an independent object affects us
		public override void Adjust()
		{
			// While swept SA is inactive, the enable state is left exactly as it was.
			base.Adjust();

			// Do not need the adjust when sweptSA not active
			if (!_sweptSaActive.Value)
				return;

			//Enable / Disable RF input path
			bool enable = ((SignalInput)_inputPort.Value == SignalInput.RF) ? true : false;

			// Any input other than RF disables signal ID with the invalid-input reason and skips
			// the sweep-type check.
			StateHelpers.SetEnableIfNeeded(_externalObj, enable, _disableReasonInput);


			if (!enable)
				return;

			//Enable / Disable SigID
			enable = _externalObj.DefaultEnableState && 
					(_swpAuto.Value || (AcquisitionTech)_swpType.Value == AcquisitionTech.Standard);
            if ((AcquisitionTech)_swpType.Value == AcquisitionTech.RealTimeFFT)
                StateHelpers.SetEnableIfNeeded(_externalObj, enable, _disableReasonRealTime);
            else
                StateHelpers.SetEnableIfNeeded(_externalObj, enable, _disableReasonManFft);
        }
    }
	
	/// <summary>
	/// Reacts to the signal-ID mode; it has an empty superiors list and no Adjust override.
	/// </summary>
	public class SigIDModeDepInfo : DataObjDepInfo
	{

		static string[] s_sups =
		{

		};
		private IBooleanParameter _sigId;

		public SigIDModeDepInfo(IDataDictionary dict)
			: base(dict.SafeGet<IParameter>("SigIDMode"), s_sups, "SigIDMode")       
		{
			_data = dict;
			_sigId = dict.SafeGet<IBooleanParameter>("SigID");
		}
		
		public override void FirstChange()
		{
            base.FirstChange();
            // Switching to NARROW while signal ID is on restores the display trace and turns off
            // update on the non-selected traces. It then turns off display of the trace at index
            // 1, using the same enable toggle so the write succeeds.
            bool sigIdModeNarrow = (SigIDMode)_externalObj.Value == SigIDMode.NARROW;
			if (sigIdModeNarrow && _sigId.Value)
			{
				SigIDDepInfo.UpdateSelectedDisplayTrace(_data);
				SigIDDepInfo.NonSelectedUpdateOff(_data);
				IBooleanParameterArray arr = _data.SafeGet<IBooleanParameterArray>("Trace Display");
				bool enabled = arr[1].Enabled;
				arr[1].Enabled = true;
				arr[1].Value = false;
				arr[1].Enabled = enabled;
	
			}
		}
	}

    /// <summary>
    /// Both hooks are overridden with empty bodies, so no work is done here when CalSourState
    /// changes.
    /// </summary>
    public class SignalInputDepInfo : DataObjDepInfo
    {
 
        public SignalInputDepInfo(IDataDictionary info)
            : base(info["RF Signal Input"], info, new Type[] { typeof(CalSourStateDepInfo) })
        {
        }
 
        public override void Adjust() 
        {
        }
  
    }
 
    public class InputPortDepInfo : DataObjDepInfo
    {
 
        public InputPortDepInfo(IDataDictionary info)
            : base(info["Input Port"], info, new Type[] { typeof(CalSourStateDepInfo) })
            {
            }
 
 
        public override void FirstChange()
        {
            
        }
 
        public override void Adjust()
        {
        }
    }
 
    /// <summary>
    /// Declares CalSourState and Input Port as superiors but does no work in either hook.
    /// </summary>
    public class InputArefDepInfo : DataObjDepInfo
    {
 
        public InputArefDepInfo(IDataDictionary info)
            : base(info["Input Aref"], info, new Type[] { typeof(CalSourStateDepInfo), typeof(InputPortDepInfo)})
        {
        }
 
        public override void FirstChange()
        {
            
        }

        public override void Adjust()
        {
            
        }
    }
 

 
    public class CalSourStateDepInfo : DataObjDepInfo
    {
 
        public CalSourStateDepInfo(IDataDictionary info)
            : base(info["AmpRefAlias"], info)
        { }
 
        public override void FirstChange()
        {
            
        }
 
        public override void Adjust()
        {
 
        }
 
    }

    /// <summary>
    /// Controls signal tracking: it may be enabled only when several conflicting features are off,
    /// and turning it on locks out continuous peak.
    /// </summary>
    public class SigTrackStateDepInfo : DataObjDepInfo
    {
        static Type[] _sups =
            {
              typeof(MarkerModeDepInfo),
              typeof(ContinuousPeakDepInfo),
              typeof(ZeroSpanDepInfo),
              typeof(TraceUpdateDepInfo),
              typeof(MarkerTraceDepInfo),
              typeof(EscTrackingEnabledDepInfo),
              typeof(SpectrogramViewDepInfo),
              typeof(SpectrogramResultDepInfo)
            };

        private IBooleanParameter _sigTrackState;
        private IEnumParameter _mark1Mode;
        private IBooleanParameter _zeroSpanState;
        private IBooleanParameterArray _contPeakStates;
        private IIntParameterArray _markerTrace;
        private IIntParameter _selectMarker;
        private IBooleanParameterArray _traceUpdate;
        private IBooleanParameter _autoZoomState;
        private IBooleanParameter _escTrackingEnabled;
        private IBooleanParameter _spectrogramOn;

        public SigTrackStateDepInfo(IDataDictionary info) :
            base(info["SignalTrackState"], info, _sups)
        {
            _sigTrackState = (IBooleanParameter)_externalObj;
            _contPeakStates = (IBooleanParameterArray)info["ContinuousPeak"];
            IEnumParameterArray MarkerMode = (IEnumParameterArray)info["MarkerMode"];
            _mark1Mode = MarkerMode[0];
            _zeroSpanState = (IBooleanParameter)info["ZeroSpanBoolean"];
            _markerTrace = (IIntParameterArray)info["MarkerTraceNum"];
            _selectMarker = _data.SafeGet<IIntParameter>("SelectedMarker");
            _traceUpdate = (IBooleanParameterArray)info["Trace Update"];
            _autoZoomState = (IBooleanParameter)info["SignalTrackZoomState"];
            _escTrackingEnabled = (IBooleanParameter)info["SourceTrackingEnabled"];
            _spectrogramOn = (IBooleanParameter)info["SpectrogramResultState"];

        }

        public override void FirstChange()
        {
            // Turning tracking on disables every continuous-peak entry with a reason. Turning it
            // off re-enables them and clears auto zoom.
            if (_sigTrackState.Value)
            {
                for (int i = 0; i < _contPeakStates.Size; i++)
                {
                    _contPeakStates[i].Enabled = false;
                    _contPeakStates[i].DisabledErrorMessage = 
                        GetMessage(CommonResources.SIGTRACK_CONTPEAKDISABLED);
                }
            }
            else
            {
                for (int i = 0; i < _contPeakStates.Size; i++)
                {
                    _contPeakStates[i].Enabled = true;
                }
                _autoZoomState.Value = false;
            }
        }

        /// <summary>
        /// Returns true as soon as any continuous-peak entry is on, and false for an empty array.
        /// </summary>
        private bool IsContPeakOn()
        {
            bool isOn = false;
            for (int i = 0; i < _contPeakStates.Size; i++)
            {
                if (_contPeakStates[i].Value)
                {
                    isOn = true;
                    break;
                }
            }
            return isOn;
        }

        private bool IsTraceUpdate()
        {
            // The marker-1 trace number is 1-based, so MarkerTraceNum[0] = 1 reads Trace
            // Update[0]. A value of 0 would give index -1.
            int index = _markerTrace[0].Value - 1;
            return _traceUpdate[index].Value;
        }

        public override void Adjust()
        {
            // Tracking is allowed only when no continuous peak is on, marker 1's trace is
            // updating, and zero span, source tracking and spectrogram are all off.
            bool enable = !IsContPeakOn() &&
                          IsTraceUpdate() && 
                          !_zeroSpanState.Value &&
                          !_escTrackingEnabled.Value &&
                          !_spectrogramOn.Value;

            // The value is cleared before Enabled goes false, so a disabled parameter never stays
            // on.
            if (!enable && _sigTrackState.Value)// if disabled reason changed and sig track state still true
                _sigTrackState.Value = false;
            _sigTrackState.Enabled = enable;

            if (!_sigTrackState.Enabled)
            {
                // Only the first failing condition, in this order, sets the reason. Zero span and
                // spectrogram share one message.
                if (IsContPeakOn())
                    _sigTrackState.DisabledErrorMessage = GetMessage(CommonResources.ERR_CONT_PEAK_IS_ON);
                else if (!IsTraceUpdate())
                    _sigTrackState.DisabledErrorMessage = GetMessage(CommonResources.ERR_PROG_CANT_SET_TRACE1_TO_NOT_UPDATE);
                else if (_zeroSpanState.Value || _spectrogramOn.Value)
                    _sigTrackState.DisabledErrorMessage = GetMessage(CommonResources.SIGTRACK_ZEROSPAN_SPECTOGRAM);
                else if (_escTrackingEnabled.Value)
                    _sigTrackState.DisabledErrorMessage = GetMessage(CommonResources.SIGTRACK_SOURCETRACK_ON);
            }

            MarkerMode mode = (MarkerMode)_mark1Mode.Value;
            // POSITION or NOISE mode on marker 1 turns tracking off but leaves it enabled.
            if (mode == MarkerMode.POSITION || mode == MarkerMode.NOISE)
            {
                if (_sigTrackState.Value)
                    _sigTrackState.Value = false;
            }
            if (!_sigTrackState.Value) // if track state false, the reason (zerospan/markermode/trace update) toggles back , it needs to adjust auto zoom as well
                _autoZoomState.Value = false;


        }

    }

    /// <summary>
    /// Keeps the smoothing-points maximum in step with the sweep-point count.
    /// </summary>
    public class SmoothPointsDepInfo : DataObjDepInfo
    {
        static Type[] _sups = { typeof(SweepPointsDepInfo) };

        IIntParameter _sweepPoints = null;
        public SmoothPointsDepInfo(IDataDictionary info)
            : base((IIntParameter)info["SmoothPoints"], info, _sups)
        {
            _sweepPoints = (IIntParameter)info["Sweep Points"];
        }


        public override void Adjust()
        {
            base.Adjust();
            int sweePoints = _sweepPoints.Value;
            IIntParameter smoothPoints = _externalObj as IIntParameter;
            
            //Quantize this factory's max based on sweep points
            if (sweePoints > smoothPoints.MinValue)//means sweep points have been changed
            {
                UserTraceParamFactory.SmoothPointsQuantizer q =
                        new UserTraceParamFactory.SmoothPointsQuantizer();
                // For example, if AdjustValue returned 1001 for 1000 sweep points, the result
                // exceeds the count and becomes 999. A result equal to or below the count is used
                // unchanged.
                double adjusted = q.AdjustValue(sweePoints);

                // If the value got rounded up, subtract one full smoothing increment.
                if (adjusted > sweePoints)
                    adjusted -= 2;
                smoothPoints.MaxValue = (int)adjusted;
            }
            
        }
    }

}
