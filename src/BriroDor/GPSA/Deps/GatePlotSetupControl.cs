/*
 * Keeps sweep-time parameters and their related flags consistent with other entries in a shared
 * data dictionary. Each class wraps one dictionary entry as its external object and names its
 * superiors, either as types or as type names. FirstChange sets the starting auto or default
 * state, and Adjust recomputes the value from the other entries. SweepTimeFftDepInfo estimates the
 * FFT sweep time, either with a static estimator or through an FftDirective; Init must be called
 * after the data is filled, and the directive is released by Dispose. The annotation info chooses
 * Normal or Estimated, and the displayed-time info then shows the matching time value.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Agilent.Physics;
using BriroDor.Application;
using BriroDor.Common;
using BriroDor.Data;
using BriroDor.GPSA;
using BriroDor.GPSA.Rules;
using BriroDor.Hooks;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Physics;
using BriroDor.Types;
using Common;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using FreqRange = BriroDor.PlatformDatabase.FreqRange;

namespace BriroDor.GPSA.Deps
{
	/// <summary>
	/// Wraps "Sweep Time Auto" and passes an empty superiors array, so it depends on no other info.
	/// Its only behaviour is on first change.
	/// </summary>
	public class SweepTimeAutoDepInfo : DataObjDepInfo
	{
		private IBooleanParameter _sweepTimeAuto;

		public SweepTimeAutoDepInfo(IDataDictionary info) : base(info["Sweep Time Auto"], info, new Type[0])
		{
			_sweepTimeAuto = (IBooleanParameter)_externalObj;
		}

		public override void FirstChange()
		{
			var zeroSpan = _data.SafeGet<IBooleanParameter>("ZeroSpanBoolean");
			// In zero span the auto flag is forced on at first change. Otherwise it is left as it
			// is.
			if (zeroSpan.Value.Equals(true))
			{
				_sweepTimeAuto.Value = true;
			}
		}
	}


	/// <summary>
	/// Wraps "Sweep Time Auto Rule". Source tracking decides whether the Normal and Fast choices
	/// are offered at all.
	/// </summary>
	public class SweepTimeAutoRuleDepInfo : DataObjDepInfo
	{
		private readonly IBooleanParameter _escTrackingEnabled;
		public SweepTimeAutoRuleDepInfo(IDataDictionary info) : base(info["Sweep Time Auto Rule"], info, _superiors)
		{
			_escTrackingEnabled = _data["SourceTrackingEnabled"] as IBooleanParameter;
			ConnectDataTouchedEvent();
		}

		// do the initial auto adjustment.
		public override void FirstChange()
		{
			// Clearing the auto flag means the else-branch of Adjust will not force Normal until
			// this flag is set true again.
			var swpTimeAutoRuleAutoDataDObject = _data.SafeGet<IBooleanParameter>("SwpTimeAutoRuleAuto");
			swpTimeAutoRuleAutoDataDObject.Value = false;
		}

		// do the actual setup.
		public override void Adjust()
		{
			// The enum member infos for Normal and Fast are fetched so that their Enabled state
			// and disabled messages can be switched below.
			var manualOption = ((IEnumParameter)_externalObj).GetEnumMemberInfo(SwpTimeAutoRule.Normal);
			var fastOption = ((IEnumParameter)_externalObj).GetEnumMemberInfo(SwpTimeAutoRule.Fast);
			// With tracking on, both the value and the default are pinned to Coupled, and Normal
			// and Fast become unselectable.
			if (_escTrackingEnabled.Value)
			{
				_externalObj.Value = SwpTimeAutoRule.Coupled;
				_externalObj.DefaultValue = SwpTimeAutoRule.Coupled;
				manualOption.Enabled = false;
				fastOption.Enabled = false;

				// using same message as normal and fast swp time auto rule
				manualOption.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.SweepTimeAutoRuleNotAvailableMessage);
				fastOption.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.SweepTimeAutoRuleNotAvailableMessage);
			}
			else
			{
				// With tracking off, the default stays Coupled and both options are re-enabled.
				// The value changes to Normal only when SwpTimeAutoRuleAuto is true; otherwise the
				// current selection is kept, including a Coupled value left over from tracking.
				_externalObj.DefaultValue = SwpTimeAutoRule.Coupled;
				manualOption.Enabled = true;
				fastOption.Enabled= true;
				
				var swpTimeAutoRuleAutoDataDObject = _data.SafeGet<IBooleanParameter>("SwpTimeAutoRuleAuto");
				if (swpTimeAutoRuleAutoDataDObject.Value)
				{
					_externalObj.Value = SwpTimeAutoRule.Normal;
				}
			}
		}

		/// <summary>
		/// Both superiors are read in Adjust: the auto flag and the tracking-enabled entry.
		/// </summary>
		private static Type[] _superiors = new Type[]
		{
			typeof(SweepTimeAutoRuleAutoDepInfo),
			typeof(EscTrackingEnabledDepInfo),
		};
	}


	/// <summary>
	/// Holds the SwpTimeAutoRuleAuto flag. It has no superiors and adds no behaviour to the base
	/// class.
	/// </summary>
	public class SweepTimeAutoRuleAutoDepInfo : DataObjDepInfo
	{
		public SweepTimeAutoRuleAutoDepInfo(IDataDictionary info) : base(info["SwpTimeAutoRuleAuto"], info, _superiors)
		{
		}

		private static Type[] _superiors = new Type[] { };
	}
	/// <summary>
	/// Estimates the FFT sweep time, either directly or through an FFT directive.
	/// </summary>
	public class SweepTimeFftDepInfo : DataObjDepInfo
	{
		#region Private Member Variables

		private ITimeParameter _st;
		private IFrequencyParameter _span;
		private IFrequencyParameter _cf;
		private IIntParameter _chunks;
		private IFrequencyParameter _rbw;
		private IFrequencyParameter _vbw;
		private SweepTypeHWEnumParam _type;
		private IIntParameter _phNoiseOpt;
		private IFrequencyParameter _stopFreq;
		private IBooleanParameter _gateView;
		private IDoubleParameter _fftWidth;
		private IIntParameter _points;
		private LOTechnology _loTech;
		/// <summary>
		/// Read from the platform database. When it is true, Init builds nothing and Adjust returns
		/// at once because HandleAsSwept reports true.
		/// </summary>
		private bool _fftSweepByPhysics;

		private FftDirective _directive;	// only valid when we don't use PhysEngine
		private SweepParms _parms;
		/// <summary>
		/// These are the entries whose values feed the FFT estimate in Adjust.
		/// </summary>
		private static Type[] _superiors = new Type[]
										   {
											   typeof(SweepTypeHWDepInfo),
											   typeof(FftPerSpanDepInfo),
											   typeof(StopUIDepInfo),
											   typeof(SpanDepInfo),
											   typeof(RbwXDepInfo),
											   typeof(VbwDepInfo),
											   typeof(PhaseNoiseOptDepInfo)
										   };

		#endregion Private Member Variables

		#region Construction / Destruction

		public SweepTimeFftDepInfo(IDataDictionary info)
								: base(info["SweepTimeFft"], info, _superiors)
		{
			_st = (ITimeParameter)_externalObj;
			_span = _data.SafeGet<IFrequencyParameter>( "Span" );
			_chunks = _data.SafeGet<IIntParameter>( "FftPerSpan" );
			_fftWidth = _data.SafeGet<IDoubleParameter>( "FftWidth" );
			_rbw = _data.SafeGet<IFrequencyParameter>( "Gaussian3dBRbw" );
			_vbw = _data.SafeGet<IFrequencyParameter>( "Video Bandwidth" );
			// This is a direct cast, so a "Sweep Type" entry of another type throws
			// InvalidCastException at construction.
			_type = (SweepTypeHWEnumParam)_data["Sweep Type"];
			_phNoiseOpt = _data.SafeGet<IIntParameter>( "Phase Noise Opt" );
			_stopFreq = _data.SafeGet<IFrequencyParameter>( "Stop Frequency UI" );
			_cf = _data.SafeGet<IFrequencyParameter>( "Center Frequency UI" );
			_gateView = _data.SafeGet<IBooleanParameter>( "GateView" );
			_points = _data.SafeGet<IIntParameter>("Sweep Points");
			// The platform database hashtable supplies the LO technology and the physics-engine
			// flag, both of which are fixed for the life of this object.
			Hashtable pdbTable = _data.SafeGet<Hashtable>("PlatformDatabase");
			_loTech = pdbTable.SafeGet<LOTechnology>( "LOTechnology" );
			_fftSweepByPhysics = pdbTable.SafeGet<bool>("PhysicsFftSweepEngine");
		}
		#endregion Construction / Destruction
		#region Public methods
		/// <summary>
		/// This must be called after the _data has been filled.
		/// </summary>
		/// <param name="fact"></param>
		/// <param name="pdb"> Only used when PhysEngine not in use.
		/// can be null, provided the factory does not need it.
		/// </param>
		public void Init(PhysicsRequestFactory fact, Hashtable pdb)
		{
			if (_fftSweepByPhysics) { return; }	// the rule will use Physics Directly, not this.
			
			// The directive is built as a parameter-adjust estimator. _parms is created once here
			// and is overwritten in place on every Adjust call.
			_directive = new FftDirective(fact, pdb, null, FftConfigType.ParamAdjEstimator, AcquisitionTech.Fft, false);
			_parms = new SweepParms();
			_parms.AcquisitionTech = AcquisitionTech.Fft;
		}
		/// <summary>
		/// Once Dispose has run, _directive is null, so any later Adjust falls back to the static
		/// estimator overload.
		/// </summary>
		public void Dispose()
		{
			if ( _directive != null )
			{
				_directive.Dispose();
				_directive = null;
			}
			// don't need to release _parms, since it is just simple data.
			_parms = null;
		}

		#endregion Public methods
		// do the actual setup.
		public override void Adjust()
		{
			// Sweep time is left untouched for swept or physics-driven sweeps, in gate view, and
			// when span is zero.
			if (HandleAsSwept() || _gateView.Value || _span.Value == 0) return;
			double dEst;
			// _directive is null when Init was never called or after Dispose. That path uses the
			// stop frequency, whereas the directive path uses the center frequency.
			if (_directive == null)
				dEst	= SweepTimeRule.EstimateFftSweepTime(_chunks.Value, _span.Value,
			                                                     _stopFreq.Value,
			                                                     _rbw.Value, _vbw.Value,
			                                                     (PhaseNoiseOpt) _phNoiseOpt.Value,
			                                                     _loTech);
			else
			{
				// The current parameter values are copied into the reused _parms on each call.
				// DataAmount comes from the sweep point count.
				_parms.FftWidth 		= _fftWidth.Value;
				_parms.FftPerSpan		= _chunks.Value;
				_parms.CenterFrequency	= _cf.Value;
				_parms.Span				= _span.Value;
				_parms.ResolutionBW		= _rbw.Value;
				_parms.VideoBW1			= _vbw.Value;
				_parms.PhaseNoiseOpt	= (PhaseNoiseOpt) _phNoiseOpt.Value;
				_parms.DataAmount		= _points.Value;
			
				dEst	= SweepTimeRule.EstimateFftSweepTime(_directive, _parms, _loTech);
			}
			// The estimate in seconds is written to the SweepTimeFft entry.
			ParamSetter.SetIfDifferent(_st, dEst);
		}
		/// <summary>
		/// Returns true for swept acquisition, or when the physics engine computes the FFT sweep
		/// time itself.
		/// </summary>
		private bool HandleAsSwept()
		{
			if (_type.Value == AcquisitionTech.Swept) return true;
			return _fftSweepByPhysics;
		}
	}
	/// <summary>
	/// Recomputes the IF dithering flag from the RBW, its shape and the start frequency through
	/// InfoBwUtils.
	/// </summary>
	public class IfDitheringDepInfo : DataObjDepInfo
	{

		// interesting DIPEs:
		private IFrequencyParameter _rbw;
		private IEnumParameter _rbwShape;

		// our data holders:
		private IBooleanParameter _ifDithering;
		private IFrequencyParameter _startF;
		private static Type[] _superiors = new Type[] { typeof(RbwDepInfo), typeof(RbwShapeDepInfo), };

		public IfDitheringDepInfo(IDataDictionary info)
			: base(info.SafeGet<IBooleanParameter>("IF Dithering"), 
			info, 
			_superiors)
		{
			_ifDithering = (IBooleanParameter)_externalObj;
			_rbw = _data.SafeGet<IFrequencyParameter>("Resolution Band Width");
			_rbwShape = _data.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");
			_startF = _data.SafeGet<IFrequencyParameter>("Start Frequency");
		}

		// do the actual setup.
		public override void Adjust()
		{
			InfoBwUtils.AdjustIfDithering(_rbw, (RbwShape)_rbwShape.Value, _ifDithering, _startF.Value);
		}
	}
	/// <summary>
	/// let the regular state machine manage this.  Mostly deals with automixer.
	/// </summary>
	public class ImageProtectionDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Uses the single-argument base constructor, so it has no dictionary or superiors and
		/// overrides nothing.
		/// </summary>
		public ImageProtectionDepInfo(IDataDictionary info) : base(info.SafeGet<IBooleanParameter>("Image Protection"))
		{
		}
	}


	#region Adjusters
	/// <summary>
	/// Quantizes a wide zero-span entry by passing the current center frequency, RBW, point count
	/// and trigger source to WideZSpanCalc.
	/// </summary>
	public class WideZSpanEntryQuantizer : INumericQuantizationProvider, INumericQuantizationProvider<double>
	{
		private readonly WideZSpanCalc _calc;
		private readonly IDoubleParameter _rbw;
		private readonly IDoubleParameter _cf;
		private readonly IIntParameter _points;
		private readonly IEnumParameter _triggerSource;

		public WideZSpanEntryQuantizer(WideZSpanCalc calc, IDataDictionary data)
		{
			_calc = calc;
			_rbw = data.SafeGet<IDoubleParameter>("Resolution Band Width");
			_cf = data.SafeGet<IDoubleParameter>("Center Frequency");
			_points = data.SafeGet<IIntParameter>("Sweep Points");
			_triggerSource = data.SafeGet<IEnumParameter>("TriggerSource");
		}

		public double AdjustValue(double currentValue) 
		{
			// The entered value is the third argument. The constant .05 is passed through
			// unchanged to Quantize.
			return _calc.Quantize(_cf.Value, _rbw.Value, currentValue, _points.Value, (TriggerSource)_triggerSource.Value, 
				.05);
		}
	}
	#endregion

	#region Deinfos
	/// <summary>
	/// Holds the annotation auto flag and uses an empty name-based superiors list.
	/// </summary>
	public class SweepTimeAnnotAutoDepInfo : DataObjDepInfo
	{
		public SweepTimeAnnotAutoDepInfo(IDataDictionary dict)
			: base(dict["SweepTimeAnnotAuto"], s_sups)
		{
		}

		private static string[] s_sups = new string[0];
	}

	public class SweepTimeAnnotDepInfo : DataObjDepInfo
	{
		private IBooleanParameter _auto;
		private IEnumParameter _annot;
		public SweepTimeAnnotDepInfo(IDataDictionary dict)
			: base(dict["SweepTimeAnnot"], s_sups)
		{
			_auto = dict.SafeGet<IBooleanParameter>("SweepTimeAnnotAuto");
			// The dictionary is not passed to this base constructor, so _data is set here for
			// Adjust to read.
			_data = dict;
			_annot = (IEnumParameter)_externalObj;
		}


		/// <summary>
		/// Turning auto off at first change makes Adjust a no-op until something sets
		/// SweepTimeAnnotAuto true.
		/// </summary>
		public override void FirstChange()
		{
			base.FirstChange();
			_auto.Value = false;
		}

		public override void Adjust()
		{
			if (!_auto.Value) return;
			// The entry is unboxed directly, so a value that is not a bool throws. For example,
			// true gives Estimated and false gives Normal.
			var estSafe = (bool)_data["SweepTimeEstimatedUseful"];

			NormalEstimated desired = estSafe ? NormalEstimated.Estimated : NormalEstimated.Normal;
			ParamSetter.SetIfDifferent(
				_annot, desired);
		}
		/// <summary>
		/// Superiors are given by type name and include SweepTimeDepInfo, whose result the
		/// estimate-usefulness check follows.
		/// </summary>
		private static string[] s_sups = new string[]
		{
			typeof(SweepTimeAnnotAutoDepInfo).Name,
			typeof(SweepTimeDepInfo).Name
		};
	}

	/// <summary>
	/// Mirrors either the estimated or the actual sweep time into SweepTimeDisplayed, depending on
	/// the annotation.
	/// </summary>
	public class SweepTimeDisplayedDepInfo : DataObjDepInfo
	{
		private ITimeParameter _sweepTimeEst;
		private ITimeParameter _sweepTime;
		private ITimeParameter _sweepTimeDisplayed;
		private IEnumParameter _sweepTimeAnnot;

		public SweepTimeDisplayedDepInfo(IDataDictionary dict)
			: base(dict["SweepTimeDisplayed"], s_sups)
		{
			_data = dict;
			_sweepTime = dict.SafeGet<ITimeParameter>("Sweep Time");
			_sweepTimeEst = dict.SafeGet<ITimeParameter>("SweepTimeEstimated");
			_sweepTimeAnnot = dict.SafeGet<IEnumParameter>("SweepTimeAnnot");
			_sweepTimeDisplayed = (ITimeParameter)_externalObj;

		}

		public override void Adjust()
		{
			// For example, with the annotation at Estimated, SweepTimeEstimated is shown; for any
			// other annotation value, "Sweep Time" is shown.
			double newValue = ((NormalEstimated)_sweepTimeAnnot.Value == NormalEstimated.Estimated) ?
				_sweepTimeEst.Value : _sweepTime.Value;

			ParamSetter.SetIfDifferent(
				_sweepTimeDisplayed, newValue);
		}

		/// <summary>
		/// The annotation is a superior because Adjust branches on its value.
		/// </summary>
		private static string[] s_sups = new string[]
		{
			typeof(SweepTimeDepInfo).Name,
			typeof(SweepTimeAnnotDepInfo).Name
		};
	}
	#endregion

}
