/*
 * Defines the dependency-resolution handlers for FFT width and its auto flag, the external-mixer
 * IF path, and the per-trace settings (type, update, display, mode, math type and selected trace).
 * Each handler binds to one parameter in the shared data dictionary and declares superiors that
 * the resolver settles before it. It reacts in two places: FirstChange or ElementFirstChanged,
 * when that parameter (or one array element) is written, and Adjust, when the resolver runs it.
 * The trace handlers share the Trace Update and Trace Display arrays, Restart, the dirty-marker
 * flags and the SigID/SigIDMode pair. Overlapped SigID confines updating and display to traces 0
 * and 1, and SigID on forces all trace math off and locks trace-math editing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Common;

using Key = Common.DR.PriorityAndOrderKeys;
using BriroDor.Dsp;
using BriroDor.GpsaEngine;
using BriroDor.Graph;
using Type = System.Type;
using BriroDor.GpsaTypes;
using BriroDor.GPSA.Rules;
using BriroDor.Types;
using BriroDor.Measurements;
using BriroDor.Data;
using Keysight.SA.Data;
using System.IO;
using BriroDor.InstInterfaces;
using Common.DR;
using BriroDor.Vsa.Data;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.UI;
using static BriroDor.GpsaEngine.PmAnalysis.PmMeasState;
using static BriroDor.UI.ModeAppUtil;
using static BriroDor.Measurements.CoupledParameterMethodHandler;
using static BriroDor.Vsa.Data.FStateWrapper.FStateType;
using EmcStandard = BriroDor.Types.EmcStandard;

namespace BriroDor.GPSA.Deps
{
    /// <summary>
    /// Any control that the FFTWidth comes under the dominion of during Dependency Resolution (DR) has to be put first as 
    /// a superior to the FFTWidth.  In all cases but ZeroPan, it links FFTWidth to the StopFrequency - this way,
    /// FFTWidth should be the first node in the chain of FFTWidth nodes will "fire off" the AboutToChangeEvent when Stop
    /// changes.  This means that for Preselector Bypass, the "Bypass" event has to be adjusted before any FFTWidth, and
    /// needs to be passed as well.  Main requirements at any rate for FFTWidth to be first are SweepType family nodes (including
    /// RBW) and FFTWidthAuto.  As GateState is now a sweep type as well, that has to be passed into both GateState
    /// and FFTWidthAuto.
    /// </summary>
    public class FftWidthDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// FftWidthAuto flag; Adjust passes it to the auto-width rule, and FirstChange clears it
        /// when the written width is kept as a manual value.
        /// </summary>
        IBooleanParameter _auto;
        SweepTypeAutoRuleEnumParam _swpTypeRule;

        IFrequencyParameter _fftWidth;
        IFrequencyParameter _stopFrequency;
        IBooleanParameter _gateState;

        /// <summary>
        /// Both values are unboxed from the platform database in the constructor, so a missing key
        /// there makes construction throw.
        /// </summary>
        double _highBandFftWidth;
        double _highBandThreshold;
        Hashtable _pdb;
        /// <summary>
        /// Upper width limit computed by the last Adjust: the last FftWidths entry, lowered to
        /// FftWidthUwPreselected when the preselector is in use. FirstChange clamps to it.
        /// </summary>
        private double _softMax;

        /// <summary>
        /// These resolve before this handler, so gate, auto, sweep-type rule, stop frequency and
        /// microwave path are settled when Adjust reads them.
        /// </summary>
        private static Type[] _superiors = new Type[]
        {
            typeof(GateStateDepInfo),
            typeof(FftWidthAutoDepInfo),
            typeof(SweepTypeRuleDepInfo),
            typeof(StopDepInfo),
            typeof(MicrowavePathControlDepInfo),
        };


        public FftWidthDepInfo(IDataDictionary info)
            : base(info["FftWidth"], info, _superiors, null)
        {
            _auto = info.SafeGet<IBooleanParameter>("FftWidthAuto");
            _swpTypeRule = info.SafeGet<SweepTypeAutoRuleEnumParam>("SweepTypeRule");
            _gateState = info.SafeGet<IBooleanParameter>("GateState");
            _stopFrequency = info.SafeGet<IFrequencyParameter>("Stop Frequency");
            _fftWidth = (IFrequencyParameter)_externalObj;
            _pdb = info.SafeGet<Hashtable>("PlatformDatabase");
            _highBandFftWidth = (double)_pdb["FftWidthHi"];
            _highBandThreshold = (double)_pdb["HighBandThreshold"];
            // Hooked up only after every field is filled, so a touch event cannot reach a
            // half-built handler.
            ConnectDataTouchedEvent();
        }

        /// <summary>
        /// FirstChange
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            // When FftWidthHi is anything but -1, the written value goes through Adjust, which may
            // replace it with the auto width and apply the preselector clip, and the auto flag is
            // left untouched.
            if (_highBandFftWidth != -1)
            {
                Adjust();  // This call is necessary to make AutoFftWidth deps work.
                return;
            }
            // Otherwise the write is clamped to the limit from the last Adjust, e.g. a 40e6 write
            // with a 25e6 limit posts an advisory and stores 25e6, then auto is turned off so the
            // manual value holds.
            if (_fftWidth.Value > _softMax)
            {
                ReportSoftClip();
                _fftWidth.Value = _softMax;
            }
            _auto.Value = false;
        }

        /// <summary>
        /// Standard Adjust
        /// </summary>
        public override void Adjust()
        {
            double freq = _stopFrequency.Value;
            // All three conditions must hold; && short-circuits, so the setup and Microwave Path
            // Control lookups are skipped when stop is below the threshold.
            bool usePreselector = freq >= _highBandThreshold
                                  && MicrowavePathStateUtility.SetupUsePreselector(_data)
                                  && _data.SafeGet<IEnumParameter>("Microwave Path Control").Enabled;

            double? autoFftWidth = FftWidthAutoRule.CalcAutoFftWidth( 
                                        _auto.Value,
                                        _gateState.Value, 
                                        _swpTypeRule.Value,
                                        freq, _pdb, true, usePreselector);
            // A null result leaves the current width as it is; SetIfDifferent avoids a write when
            // the value already matches.
            if (autoFftWidth != null)
            {
                _fftWidth.SetIfDifferent((double)autoFftWidth);
            }

            double maxPreselected = _pdb.SafeGet<double>("FftWidthUwPreselected");
            // Last() throws on an empty list, so the platform database must supply at least one
            // width.
            List<double> widths = (List<double>)_pdb["FftWidths"];
            double maxAvailable = widths.Last();
            // Example: FftWidths ends at 40e6 and the preselected maximum is 25e6; with the
            // preselector in use the limit becomes 25e6 and a 40e6 width is clipped with an
            // advisory. Without it the limit stays 40e6 and nothing is clipped here.
            if (usePreselector && (maxAvailable > maxPreselected))
            {
                maxAvailable = maxPreselected;
                if (_fftWidth.Value > maxAvailable)
                {
                    ReportSoftClip();
                    _fftWidth.Value = maxAvailable;
                }
            }
            // Stored for the next FirstChange, which clamps user writes against it.
            _softMax = maxAvailable;
        }

        /// <summary>
        /// Posts the over-maximum advisory through the message service; when no service is
        /// registered the clip still happens but nothing is reported.
        /// </summary>
        private static void ReportSoftClip()
        {
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            if (messageService != null)
            {
                string advisory =
                    string.Format(ApplicationResourceHelper.GetMessage(CommonResources.FftWidthExceedsMaxAllowable));
                messageService.PostAdvisoryMsg(advisory);
            }
        }
    }

    /// <summary>
    /// Handler for the FftWidthAuto flag; it has no superiors, and FftWidthDepInfo and
    /// ExtMixIFTypeDepInfo both list it as one.
    /// </summary>
    public class FftWidthAutoDepInfo : DataObjDepInfo
    {
        private double _highBandFftWidth;
        private IBooleanParameter _auto;
        private static Type[] _superiors = new Type[] { };
        public FftWidthAutoDepInfo(IDataDictionary info)
            : base(info["FftWidthAuto"], info, _superiors, null)
        {
            Hashtable pdb = info.SafeGet<Hashtable>("PlatformDatabase");
            _highBandFftWidth = (double)pdb["FftWidthHi"];
            _auto = (IBooleanParameter)_externalObj;
        }
        public override void FirstChange()
        {
            base.FirstChange();
            // Writing the auto flag puts it back to true whenever FftWidthHi is not -1.
            if (_highBandFftWidth != -1)
                ParamSetter.SetIfDifferent(_auto, true);
        }

    }

    /// <summary>
    /// Chooses the external-mixer IF path from the sweep type and FFT width.
    /// </summary>
    public class ExtMixIFTypeDepInfo : DataObjDepInfo
    {
        #region Setup

        /// <summary>
        /// Sweep type and FFT width (with its auto flag) resolve first, so Adjust sees the final
        /// width.
        /// </summary>
        private static Type[] _superiors = new Type[]
            {
                 typeof(SweepTypeHWDepInfo),
                 typeof(FftWidthDepInfo),
                 typeof(FftWidthAutoDepInfo),
            };

        SweepTypeHWEnumParam _sweepTypeHW;
        IFrequencyParameter _fftWidth;
        IEnumParameter _extMixIFType;

        #endregion

        public ExtMixIFTypeDepInfo(IDataDictionary data)
            : base(data["ExtMixIFType"], data, _superiors, null)
        {
            _extMixIFType = _externalObj as IEnumParameter;
            _sweepTypeHW = data.SafeGet<SweepTypeHWEnumParam>("Sweep Type");
            _fftWidth = data.SafeGet<IFrequencyParameter>("FftWidth");
        }

        public override void Adjust()
        {
            base.Adjust();
            AcquisitionTech mode = _sweepTypeHW.Value;
            // Bands are inclusive at the top: up to 10e6 Std, up to 25e6 Wide2, up to 40e6 Wide1,
            // above that Wide; e.g. 25e6 gives Wide2 and 30e6 gives Wide1.
            if (mode == AcquisitionTech.FFTSweep)
            {
                if (_fftWidth.Value <= 10e6) _extMixIFType.Value = IFPathMode.Std;
                else if (_fftWidth.Value <= 25e6) _extMixIFType.Value = IFPathMode.Wide2;
                else if (_fftWidth.Value <= 40e6) _extMixIFType.Value = IFPathMode.Wide1;
                else _extMixIFType.Value = IFPathMode.Wide;
            }
            else // default value for non-FFTSweep types
            {
                // Any acquisition other than FFT sweep resets the path to Std whatever the width.
                _extMixIFType.Value = IFPathMode.Std;
            }
        }
    }



	/// <summary>
	/// Trace Type Dependency Help
	/// </summary>
	public class TraceTypeDepInfo : ParameterArrayDepInfo
	{
		#region Properties and Fields
		/// <summary>
		/// Superiors by parameter name; subclasses can replace them through overrideSups.
		/// </summary>
		protected static string[] s_sups = new string[] { "SigID", "SigIDMode" };
		protected IEnumParameterArray _traceType;
		private IBooleanParameterArray _traceUpdate;
		private IBooleanParameterArray _traceDisplay;
	    private IBooleanParameter _sigId;
	    private IEnumParameter _sigIdMode;
	    /// <summary>
	    /// Static, so every construction of any instance overwrites the one shared message.
	    /// </summary>
	    private static string s_sigIdErrorMessage;

        #endregion

        #region Constructors
		/// <summary>
		/// Lets subclasses register under their own name; a null overrideSups falls back to the
		/// SigID pair.
		/// </summary>
		protected TraceTypeDepInfo(IDataDictionary info, string name, string[] overrideSups = null)
			: base(info, "Trace Type", overrideSups ?? s_sups, name)
		{
			_traceType = (IEnumParameterArray) _externalObj;
			_traceUpdate = (IBooleanParameterArray)info["Trace Update"];
			_traceDisplay = (IBooleanParameterArray)info["Trace Display"];
		    _sigId = info.SafeGet<IBooleanParameter>("SigID");
		    _sigIdMode = info.SafeGet<IEnumParameter>("SigIDMode");
		    s_sigIdErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.TraceOperationChangedToZeroSpanFromSigId);
            ConnectDataTouchedEvent();
		}

		public TraceTypeDepInfo(IDataDictionary info)
			: this(info, typeof(TraceTypeDepInfo).Name)
		{
		}
        
        #endregion

	    /// <summary>
	    /// FirstChange
	    /// </summary>
	    public override void ElementFirstChanged(int indexThatChanged)
	    {
	        // Writing a trace type turns that trace's update and display back on.
	        base.ElementFirstChanged(indexThatChanged);
	        // reset trace enables when trace type is written
	        _traceUpdate[indexThatChanged].Value = true;
	        _traceDisplay[indexThatChanged].Value = true;
	    }

	    /// <summary>
	    /// Adjust
	    /// </summary>
	    public override void Adjust()
		{
			base.Adjust();
	        // SigID enabling of the trace-type elements is delegated to StateHelpers with the
	        // current SigID state and mode.
	        StateHelpers.TraceParmSigIDEnable(_traceType, _sigId.Value, (SigIDMode)_sigIdMode.Value, s_sigIdErrorMessage);
		}
	}

   

	/// <summary>
	/// Trace Update Dependency Help
	/// </summary>
	public class TraceUpdateDepInfo : ParameterArrayDepInfo
	{

		#region Properties and Fields
		protected static string[] s_sups = new string[] { "SigID", "SigIDMode" };
		/// <summary>
		/// Per-trace flag set when a trace stops updating; a later re-activation checks it to
		/// report the trace as dirty.
		/// </summary>
		private IBooleanParameterArray _beenActive;
		protected IBooleanParameterArray _traceUpdate;
		private IBooleanParameter _dirtyMarker;
		private IBooleanParameterArray _traceDisplay;
		/// <summary>
		/// Index of the trace that became active or visible again while no dirty marker was set.
		/// </summary>
		private IIntParameter _dirtyInactiveTrace;
		private IBooleanParameter _restart;
		private IEnumParameterArray _det;
		private IEnumParameterArray _traceType;

        private IBooleanParameter _sigId;
	    private IEnumParameter _sigIdMode;
	    private IIntParameter _selTrace;
	    private static string s_sigIdErrorMessage;
		#endregion



		#region Constructors

		public TraceUpdateDepInfo(IDataDictionary info)
			: this(info, s_sups)
		{
		}

		public TraceUpdateDepInfo(IDataDictionary info, string[] sups) 
			: base(info, "Trace Update", sups, typeof(TraceUpdateDepInfo).Name)
		{
			_traceUpdate = (IBooleanParameterArray)_externalObj;
			_beenActive = info["TraceBeenActive"] as IBooleanParameterArray;
			_dirtyMarker = info["DirtyMarker"] as IBooleanParameter;
			_traceDisplay = info["Trace Display"] as IBooleanParameterArray;
			_dirtyInactiveTrace = info["DirtyInactiveTrace"] as IIntParameter;
			_det = info.SafeGet<IEnumParameterArray>("Detector");
			// Restart and Trace Type come from the dictionary held by the base.
			_restart = _data.SafeGet<IBooleanParameter>("Restart");
			_traceType = _data.SafeGet<IEnumParameterArray>("Trace Type");
		    _sigId = info.SafeGet<IBooleanParameter>("SigID");
		    _sigIdMode = info.SafeGet<IEnumParameter>("SigIDMode");
		    s_sigIdErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.TraceOperationChangedToZeroSpanFromSigId);
            _selTrace = info.SafeGet<IIntParameter>("SelectedTrace");
        }

		#endregion


		public override void ElementFirstChanged(int indexThatChanged)
		{
			base.ElementFirstChanged(indexThatChanged);

			// The new and previous values together tell which transition happened; a write that
			// does not change the value falls through to the else-if below only when it is true.
			var newUpdateVal = (bool) _externalObj[indexThatChanged].Value;
			var oldUpdateVal = (bool)_externalObj[indexThatChanged].PreviousValue;
				
			// Turning a trace on while SigID is Active makes SigIDDepInfo turn off updating on the
			// other traces.
			if (newUpdateVal && _sigId.Value && (SigIDMode)_sigIdMode.Value == SigIDMode.Active)
			{
				SigIDDepInfo.NonSelectedUpdateOff(_data, indexThatChanged);
			}

			// On a true-to-false change the trace is marked as having been active, and the
			// remaining traces are scanned. A restart is requested only when no updating trace is
			// Power, Maxhold or Minhold, e.g. if trace 2 still updates as Maxhold, no restart.
			if ((newUpdateVal == false) && (oldUpdateVal != false))
			{
				_beenActive[indexThatChanged].Value = true;
				bool clear = true;     //No more active traces:
				for (int i = 0; i < _traceUpdate.Size; ++i)
				{
					if (_traceUpdate[i].Value)     //Update is true
					{
						TraceType traceType = (TraceType) _traceType[i].Value;
						switch (traceType)
						{
							case TraceType.Power:
							case TraceType.Maxhold:
							case TraceType.Minhold:       //Trace still active.
								clear = false;
								break;
						}
					}
				}
				if(clear)
					_restart.Value = true;
			}
			else if (newUpdateVal)
			{
				// Reactivating a trace that had been active, with no dirty marker pending, records
				// it as the dirty inactive trace.
				if (_beenActive[indexThatChanged].Value && (!_dirtyMarker.Value))
				{
					_dirtyInactiveTrace.Value = indexThatChanged;
				}
				
				if (!_traceDisplay[indexThatChanged].Value)
				{
					_traceDisplay[indexThatChanged].Value = true;
				}
				Detector det = (Detector) _det[indexThatChanged].Value;

				// An EMI detector on the reactivated trace forces the EMC standard Off before the
				// restart is requested.
				if (DetectorRule.IsEmi(det))
				{
					var emcStd = _data.SafeGet<IEnumParameter>(Names.EmcStandard);
					emcStd.Value = EmcStandard.Off;
				}
				_restart.Value = true;		//OK we have an active trace, DO restart.
			}
		}

		/// <summary>
		/// Adjust
		/// </summary>
		public override void Adjust()
		{
			base.Adjust();
            bool enable = true;
			// Overlapped SigID keeps traces 0 and 1 updating and all others stopped, with a
			// selected trace above 1 pulled back to 1. The elements are enabled before these
			// writes and then disabled by the final call, because enable is false. At least two
			// elements are required.
			if (_sigId.Value && (SigIDMode)_sigIdMode.Value == SigIDMode.Overlapped)
			{
                StateHelpers.SetArrayElementsEnabled(_traceUpdate, true, s_sigIdErrorMessage);
                _traceUpdate[0].SetIfNeeded(true);
                _traceUpdate[1].SetIfNeeded(true);
                for (int i = 2; i < _traceUpdate.Size; i++)
                {
                    _traceUpdate[i].SetIfNeeded(false);
                }
                if (_selTrace.Value > 1)
                    _selTrace.SetIfNeeded(1);
                enable = false;
			}
		    // Outside overlapped SigID the update elements are re-enabled.
		    StateHelpers.SetArrayElementsEnabled(_traceUpdate, enable, s_sigIdErrorMessage);
		}
	}



	/// <summary>
	/// Trace Display Dependency Help
	/// </summary>
	public class TraceDisplayDepInfo : ParameterArrayDepInfo
	{
		#region Properties and Fields
		/// <summary>
		/// SweepPointsDepInfo is a superior so that Adjust can tell when a sweep-points change
		/// started the resolution.
		/// </summary>
		private static string[] s_sups = new string[] { typeof(SweepPointsDepInfo).Name, "SigID", "SigIDMode" };
		private IBooleanParameterArray _traceDisplay;
		private IBooleanParameterArray _traceUpdate;
		private IIntParameter _dirtyInactiveTrace;
		private IBooleanParameter _dirtyMarker;
	    private IBooleanParameter _sigId;
	    private IEnumParameter _sigIdMode;
	    private static string s_sigIdErrorMessage;
		#endregion



		#region Constructors

		public TraceDisplayDepInfo(IDataDictionary info)
			: base(info, "Trace Display", s_sups, typeof(TraceDisplayDepInfo).Name)
		{
			_traceDisplay = (IBooleanParameterArray)_externalObj;
			_traceUpdate = (IBooleanParameterArray)info["Trace Update"];
			_dirtyInactiveTrace = (IIntParameter)info["DirtyInactiveTrace"];
			_dirtyMarker = (IBooleanParameter)info["DirtyMarker"];
		    _sigId = info.SafeGet<IBooleanParameter>("SigID");
		    _sigIdMode = info.SafeGet<IEnumParameter>("SigIDMode");
		    s_sigIdErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.TraceOperationChangedToZeroSpanFromSigId);
		}

		#endregion



		/// <summary>
		/// Marker Handling
		/// </summary>
		public override void ElementFirstChanged(int indexThatChanged)
		{
			base.ElementFirstChanged(indexThatChanged);

			var newUpdateVal = (bool)_externalObj[indexThatChanged].Value;
			var oldUpdateVal = (bool)_externalObj[indexThatChanged].PreviousValue;
			// Only traces that are not updating are handled: showing one again, with no dirty
			// marker, records its index, and hiding one clears a set dirty marker, which triggers
			// another resolution.
			if (!_traceUpdate[indexThatChanged].Value)
			{
				if (newUpdateVal && (!oldUpdateVal) && _dirtyMarker.Value == false)
				{
					_dirtyInactiveTrace.Value = indexThatChanged;		//Value only set once. Then added to active traces
				}
				else
				{
					if (newUpdateVal == false && (oldUpdateVal != false))
					{
						if (_dirtyMarker.Value)
						{
							_dirtyMarker.Value = false;						//Setting to 0 causes a DR, and Marker repeats
						}
					}
				}
			}
		}

		/// <summary>
		/// Adjust
		/// </summary>
		public override void Adjust()
		{		
			base.Adjust();
           // When a sweep-points change drove this resolution, every trace that is not updating is
           // hidden.
           if (_dependencyResolver.Instigator is SweepPointsDepInfo)
           {
                for (int index = 0; index < _traceDisplay.Size; index++)
                {
	                if (_traceUpdate[index].Value == false)
                        _traceDisplay[index].Value = false;
                }
            }

		    bool enable = true;
            // Overlapped SigID shows traces 0 and 1 and hides the rest, using the same enable,
            // write and disable order as the update array.
            if (_sigId.Value && (SigIDMode)_sigIdMode.Value == SigIDMode.Overlapped)
		    {
		        StateHelpers.SetArrayElementsEnabled(_traceDisplay, true, s_sigIdErrorMessage);
		        _traceDisplay[0].SetIfNeeded(true);
		        _traceDisplay[1].SetIfNeeded((SigIDMode)_sigIdMode.Value == SigIDMode.Overlapped);
                for (int i = 2; i < _traceDisplay.Size; i++)
                {
                    _traceDisplay[i].SetIfNeeded(false);
                }
                enable = false;
		    }
		    StateHelpers.SetArrayElementsEnabled(_traceDisplay, enable, s_sigIdErrorMessage);
		}
	}



	/// <summary>
	/// BWCC TraceMode Dependency Help
	/// </summary>
	public class BWCCTraceModeDepInfo : ParameterArrayDepInfo
	{

		#region Properties and Fields

		private static string[] s_sups = new string[] { "SigID" };

		private IEnumParameterArray _traceMode;
		private IEnumParameterArray _traceType;
		private IBooleanParameterArray _traceUpdate;
		private IBooleanParameterArray _traceDisplay;
		private IBooleanParameter _bwccAverState;
	    private IBooleanParameter _sigId;
	    private static string s_sigIdErrorMessage;
		#endregion



		#region Constructors

		public BWCCTraceModeDepInfo(IDataDictionary info)
			: base(info, "TraceMode", s_sups, typeof(BWCCTraceModeDepInfo).Name)
		{
			_traceMode = (IEnumParameterArray)_externalObj;
			_traceType = (IEnumParameterArray)info["Trace Type"];
			_traceUpdate = (IBooleanParameterArray)info["Trace Update"];
			_traceDisplay = (IBooleanParameterArray)info["Trace Display"];
			_bwccAverState = (IBooleanParameter)info["BWCCAverageState"];
		    _sigId = info.SafeGet<IBooleanParameter>("SigID");
            s_sigIdErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.TraceOperationChangedToZeroSpanFromSigId);
		}

		#endregion
		


		/// <summary>
		/// FirstChange
		/// </summary>
		public override void ElementFirstChanged(int indexThatChanged)
		{
			base.ElementFirstChanged(indexThatChanged);

			// Maps the written mode onto type, update and display for that trace; modes not listed
			// leave all three unchanged.
			var mode = (TraceMode) _traceMode[indexThatChanged].Value;

			switch (mode)
			{
				default:
					break;
				case TraceMode.Clear:				//Clear
					// With BWCC averaging on, Clear uses the Power type; otherwise it uses
					// Undefined.
					if (_bwccAverState.Value)
					{
						_traceType[indexThatChanged].Value = TraceType.Power;
					}
					else
					{
						_traceType[indexThatChanged].Value = TraceType.Undefined; //Bypass Power Meas
					}

					_traceUpdate[indexThatChanged].Value = true;
					_traceDisplay[indexThatChanged].Value = true;
					break;
				case TraceMode.Maxhold:				//Max
					_traceType[indexThatChanged].Value = TraceType.Maxhold;
					_traceUpdate[indexThatChanged].Value = true;
					_traceDisplay[indexThatChanged].Value = true;
					break;
				case TraceMode.Minhold:				//Min
					_traceType[indexThatChanged].Value = TraceType.Minhold;
					_traceUpdate[indexThatChanged].Value = true;
					_traceDisplay[indexThatChanged].Value = true;
					break;
				// View freezes the trace (no update, still shown), and Blank stops and hides it.
				case TraceMode.View:				//View
					_traceUpdate[indexThatChanged].Value = false;
					_traceDisplay[indexThatChanged].Value = true;
					break;
				case TraceMode.Blank:				//Blank
					_traceUpdate[indexThatChanged].Value = false;
					_traceDisplay[indexThatChanged].Value = false;
					break;
			}
		}



		/// <summary>
		/// Adjust
		/// </summary>
		public override void Adjust()
		{
			base.Adjust();
            // Display editing is locked while SigID is on and unlocked when it is off.
            StateHelpers.SetArrayElementsEnabled(_traceDisplay, !_sigId.Value, s_sigIdErrorMessage);
		}

	}



	/// <summary>
	/// Trace Math Type Dependency Help
	/// </summary>
	public class TraceMathTypeDepInfo : ParameterArrayDepInfo
	{
		#region Properties and Fields

		private static string[] s_sups = new string[] { "SigID" };

		private static string _normalizeErrorMessage;
	    private static string s_sigIdErrorMessage;

	    protected IEnumParameterArray _mathType;
		protected IBooleanParameterArray _traceUpdate;
		protected IBooleanParameterArray _traceDisplay;

		protected IBooleanParameter _normState;
	    protected IBooleanParameter _sigId;

	    #endregion



        #region Constructors

		/// <summary>
		/// Extra superiors from subclasses are merged with SigID.
		/// </summary>
		public TraceMathTypeDepInfo(IDataDictionary info, params string[] superiors)
			: base(info, "TraceMathType", DependencyInfo.GenerateMergedSuperiors(s_sups, superiors), typeof(TraceMathTypeDepInfo).Name)
		{
			_mathType = (IEnumParameterArray)_externalObj;
			_traceUpdate = (IBooleanParameterArray)info["Trace Update"];
			_traceDisplay = (IBooleanParameterArray)info["Trace Display"];

			_normState = (IBooleanParameter)info["NormalizeState"];
		    _sigId = info.SafeGet<IBooleanParameter>("SigID");

            // Both messages are static, so they are reloaded each time a handler is constructed.
            _normalizeErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.TraceMathTypeNormalizeManualAutoUnsupported);
            s_sigIdErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.TraceOperationChangedToZeroSpanFromSigId);
		}

		#endregion

        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);
            // Any math-type write turns that trace's update and display on before normalize is
            // re-evaluated.
            _traceUpdate[indexThatChanged].Value = true;
            _traceDisplay[indexThatChanged].Value = true;

            int size = _mathType.Size;
            bool anyMath = false;
            // Normalize is enabled only when every trace's math is Off, e.g. setting math on trace
            // 3 disables it with the unsupported message until all traces are Off again.
            for (int i = 0; i < size; ++i)
            {
                if ((TraceMathMode)_mathType[i].Value != TraceMathMode.Off)
                {
                    anyMath = true;
                    break;
                }
            }
            _normState.Enabled = !anyMath;
            _normState.DisabledErrorMessage = _normalizeErrorMessage;
        }

		public override void Adjust()
		{
			base.Adjust();
            // While SigID is on, math is forced Off on every trace and the elements are locked.
            if (_sigId.Value)
            {
                for (int i = 0; i < _mathType.Size; i++)
                {
                    _mathType[i].Value = TraceMathMode.Off;
                }
            }
            StateHelpers.SetArrayElementsEnabled(_mathType, !_sigId.Value, s_sigIdErrorMessage);
		}
	}

    /// <summary>
    /// Registers LimitTraceStorageUpdate with no superiors and no behavior beyond the base handler.
    /// </summary>
    public class LimitTraceStorageUpdateDepInfo : DataObjDepInfo
    {
        public LimitTraceStorageUpdateDepInfo(IDataDictionary data) :
            base(data["LimitTraceStorageUpdate"], data, new Type[0], null)
        {
        }
    }

    public class SelectedTraceDepInfo : DataObjDepInfo
    {
        private static string[] s_sups = new string[]{};
        private IEnumParameter _sigIdMode;
        private IBooleanParameter _sigId;
        private IBooleanParameterArray _traceUpdate;
        private IBooleanParameterArray _traceDisplay;

        /// <summary>
        /// This base constructor takes no dictionary, so _data is assigned in the body before
        /// anything uses it.
        /// </summary>
        public SelectedTraceDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IParameter>("SelectedTrace"), s_sups)
        {
            _data = dict;
            _sigId = dict.SafeGet<IBooleanParameter>("SigID");
            _sigIdMode = dict.SafeGet<IEnumParameter>("SigIDMode");
            _traceUpdate = dict.SafeGet<IBooleanParameterArray>("Trace Update");
            _traceDisplay = dict.SafeGet<IBooleanParameterArray>("Trace Display");
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // Under Active SigID, SelectedTrace is treated as 1-based (3 selects index 2). The
            // other traces' updating is turned off and the selected trace is shown.
            if (_sigId.Value && (SigIDMode)_sigIdMode.Value == SigIDMode.Active)
            {
                GpsaDataInjector injector = _data.SafeGet<GpsaDataInjector>("GpsaDataInjector");
                int traceNo = (int) _externalObj.Value - 1;
                SigIDDepInfo.NonSelectedUpdateOff(_data, -1);
                _traceDisplay[traceNo].Value = true;
            }

        }

        /// <summary>
        /// Empty override: the resolver gets no adjustment from this handler, and the base Adjust
        /// is not called.
        /// </summary>
        public override void Adjust()
        {
        }
    }
}
