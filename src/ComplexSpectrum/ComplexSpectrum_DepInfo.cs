/*
 * Defines dependency-info classes for the complex-spectrum measurement. Each class wraps one
 * data-dictionary parameter, fetched by key, and passes the base class a list of superior
 * dependency types whose changes lead to FirstChange or Adjust. Many classes only register a
 * parameter. Others enforce couplings: center frequency against span and the external IF output,
 * trigger source and trigger period against hardware averaging, dBFS state and value against dBFS
 * availability, and FFT window length against the combined acquisition manager. DirtyMarkerDepInfo
 * and ComplexSpectrumRestartDepInfo listen to long superior lists. They mark results dirty or
 * abort and restart the measurement, and each subscribes to application preset events.
 */
using System;

using Common.DR;

using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Graph.DrawEngine;
using BriroDor.GpsaEngine;
using BriroDor.GpsaTypes;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Misc;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ComplexSpectrum
{
    // AdjCenterFrequency
	public class CenterFrequencyDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// All four objects are fetched once in the constructor, so span and center frequency can
		/// be adjusted against each other and against the active IF database.
		/// </summary>
		IFrequencyParameter _span;
		IFrequencyParameter _centerFrequency;
		ActiveIFDatabase _activeIFDB;
		IBooleanParameter _extIfOut;

		/// <summary>
		/// The external object is passed with no superiors list, so this class reacts to
		/// center-frequency changes and to its own ExtIFOut subscription.
		/// </summary>
		public CenterFrequencyDepInfo(IDataDictionary data)
			: base(data.SafeGet<IFrequencyParameter>("Center Frequency"), data)
		{
			_centerFrequency = data.SafeGet<IFrequencyParameter>("Center Frequency"); 
			_span = data.SafeGet<IFrequencyParameter>("SPEC_Span");
			_activeIFDB = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
			_extIfOut = data.SafeGet<IBooleanParameter>("ExtIFOut");
			// The ExtIFOut handler is hooked here, so the default and the floor on center
			// frequency follow the external IF output as soon as it toggles, not only during
			// Adjust.
			_extIfOut.ValueChanged += new EventHandler(OnExtIfOut_ValueChanged);
			_centerFrequency.ValueChanged += new EventHandler(_centerFrequency_ValueChanged);
		}

		void _centerFrequency_ValueChanged(object sender, EventArgs e)
		{
			System.Console.WriteLine(_centerFrequency.Value);
			System.Console.WriteLine(_centerFrequency.DefaultValue);
		}


		/// <summary>
		/// With external IF out on and the external path available and ready, the default becomes
		/// 50e9 and a lower value is raised to it. For example, 10e9 becomes 50e9, while 60e9 is
		/// left alone. In every other case the default reverts to 1e9 and the current value is not
		/// touched.
		/// </summary>
		void OnExtIfOut_ValueChanged(object sender, EventArgs e)
		{
			if (_extIfOut.Value == true && IFPathStateHelpers.IsExtDifAvailableAndReady(_data))
			{
				_centerFrequency.DefaultValue = 50e9;
				if (_centerFrequency.Value < 50e9)
					_centerFrequency.Value = 50e9;
			}
			else
			{
				 _centerFrequency.DefaultValue = 1e9; 
			}
		}

        /// <summary>
        /// On the first change the span is corrected to fit the new center frequency and the active
        /// IF database.
        /// </summary>
        public override void FirstChange()
		{
			base.FirstChange(); // call the base class implementation

			FreqAdjUtilities.AdjustSpan(_span, _centerFrequency, _activeIFDB);
		}

		/// <summary>
		/// Center frequency is corrected against span first. Only then is the ExtIFOut rule
		/// applied, so the order decides which value stands.
		/// </summary>
		public override void Adjust()
		{
			base.Adjust(); // call the base class implementation

			FreqAdjUtilities.AdjustCenterFreq(_centerFrequency, _span, _activeIFDB);

			// The handler is called directly with an empty event, so the 50e9 floor is applied
			// after AdjustCenterFreq. Any value that adjustment left below 50e9 is raised again
			// while external IF out is active and ready.
			OnExtIfOut_ValueChanged(this, EventArgs.Empty);
		} // Adjust()

	} // class CenterFrequencyDepInfo

	// AdjMinPointsPerResBw
	public class MinPointsPerResBwDepInfo : DataObjDepInfo
	{
		// Constructor
		public MinPointsPerResBwDepInfo(IDataDictionary data)
			: base(data.SafeGet<IDoubleParameter>("SPEC_MinPnts/Rbw"), data)
		{
		} // Constructor

	} // MinPointsPerResBwDepInfo 

	//   UsedCaptureTime
	public class UsedCaptureTimeDepInfo : DataObjDepInfo
	{
		// Constructor
		public UsedCaptureTimeDepInfo(IDataDictionary data)
			: base(data.SafeGet<ITimeParameter>("SPEC_Used_SweepTime"), data)
		{
		} // Constructor

	} // UsedCaptureTimeDepInfo

	//   DeltaFreq
	public class DeltaFreqDepInfo : DataObjDepInfo
	{
		// Constructor
		public DeltaFreqDepInfo(IDataDictionary data)
			: base(data.SafeGet<IDoubleParameter>("SPEC_Used_DeltaFreq"), data)
		{
		} // Constructor

	} // DeltaFreqDepInfo

	//   DeltaTime
	public class DeltaTimeDepInfo : DataObjDepInfo
	{
		// Constructor
		public DeltaTimeDepInfo(IDataDictionary data)
			: base(data.SafeGet<IDoubleParameter>("SPEC_Used_DeltaTime"), data)
		{
		} // Constructor

	} // DeltaTimeDepInfo

	//input coupling
	public class InputCouplingDepInfo : DataObjDepInfo
	{
		// Constructor
		public InputCouplingDepInfo(IDataDictionary data)
			: base(data.SafeGet<IEnumParameter>("Input Coupling"), data)
		{
		} // Constructor

	} // InputCouplingDepInfo

    // SPEC LowBandSwitchBypass
    public class LowBandSwitchBypassComplexSpectrumDepInfo : LowBandSwitchBypassDepInfo
    {
        /// <summary>
        /// These types are given to the base class as superiors of the low-band switch bypass:
        /// preamp band, preamp on/off, center frequency and span.
        /// </summary>
        private static Type[] _superiors = new Type[]
        {
            typeof(InternalPreampBandDepInfo),
            typeof(InternalPreampOnOffDepInfo),
            typeof(CenterFrequencyDepInfo),
            typeof(SpanDepInfo)
        };

        public LowBandSwitchBypassComplexSpectrumDepInfo(IDataDictionary dataDictionary)
            : base(dataDictionary, _superiors)
        {
            // Runs after the base constructor has finished, so the override reads _data from a
            // fully built base.
            InitializeCustomDataObjects(dataDictionary);
        }

        protected override void InitializeCustomDataObjects(IDataDictionary dataDictionary)
        {
            CenterFrequencyHw = _data.SafeGet<IFrequencyParameter>("Center Frequency");
            // If the platform database has no UWStopFreqMin key, StopUwMin is set to -1.
            StopUwMin = PlatformDatabase.ContainsKey("UWStopFreqMin") ? (double)PlatformDatabase["UWStopFreqMin"] : -1;
        }

    } // SPEC LowBandSwitchBypassComplexSpectrumDepInfo

    // AdjSpecTriggerSource
	public class SpecTriggerSourceDepInfo : DataObjDepInfo
	{
		// data objects required by this code
		TriggerSourceSetParameter _TrigSource;
		IIntParameter _HwAvg;
		IBooleanParameter _HwAvgAuto;
		/// <summary>
		/// Captured once from the parameter's default at construction. It is used to restore that
		/// default on preset and is passed to every EnableTrigSource call.
		/// </summary>
		private readonly TriggerSource _defaultTrigSrc;


		/// <summary>
		/// Hardware averaging, its auto flag and the IF path selection are the settings whose
		/// changes reach Adjust here.
		/// </summary>
		static Type[] _superiors = new Type[]
												{
												typeof(HwAveragingDepInfo),
												typeof(HwAveragingAutoDepInfo),
												typeof(IFPathSelectionDepInfo)
												};

		// Constructor
		public SpecTriggerSourceDepInfo(IDataDictionary data)
			: base(data.SafeGet<TriggerSourceSetParameter>("TriggerSource"), data, _superiors)
		{
			_TrigSource = _externalObj as TriggerSourceSetParameter;
			_defaultTrigSrc = _TrigSource.DefaultValue;
			_HwAvg = data.SafeGet<IIntParameter>("HwAveraging");
			_HwAvgAuto = data.SafeGet<IBooleanParameter>("HwAveragingAuto");
			// Hooking the data dictionary's Presetting event lets a changed default trigger source
			// be restored before a preset applies defaults.
			data.Presetting += new EventHandler(OnData_Presetting);
		} // Constructor

		/// <summary>
		/// Acts only when the current default differs from the one captured at construction. The
		/// original source is re-enabled first and then made the default again, so the default
		/// names an enabled member.
		/// </summary>
		void OnData_Presetting(object sender, EventArgs e)
		{
			if (_TrigSource.DefaultValue != _defaultTrigSrc)
			{
				TriggerUtils.EnableTrigSource(_TrigSource, _defaultTrigSrc);
				_TrigSource.DefaultValue = _defaultTrigSrc;
			}
		}

		public override void FirstChange()
		{
			base.FirstChange();

			// On the first change, the set of enabled trigger sources is refreshed using the
			// captured default.
			SpecStateHelpers.EnableTrigSource(_data, _defaultTrigSrc);
		}

		// This func is called when our external object gets updated.
		public override void Adjust()
		{
			// We always want to call the base class implementation first
			base.Adjust();

			// call this only if a child called us
			if (_dependencyResolver.Instigator != null)
			{
				// Only the two hardware-averaging instigators can change the trigger value. An IF
				// path selection change skips to the enable refresh below.
				string instigatorName = _dependencyResolver.Instigator.Name;
				// do SpecTriggerSourceDepInfo enabling
				if (instigatorName == typeof(HwAveragingDepInfo).Name || instigatorName == typeof(HwAveragingAutoDepInfo).Name)
				{
					// Case traced: averaging on, auto on, source Video, and BaseBandSync enabled,
					// so the source becomes BaseBandSync. If the source is already BaseBandSync,
					// or that member is disabled, the value is left alone.
					bool isHwAvgOn = HwAvgUtilities.IsHwAvgOn(_data);
					if (isHwAvgOn)
					{
						if (_HwAvgAuto.Value && _TrigSource.Value != TriggerSource.BaseBandSync && _TrigSource.Members[TriggerSource.BaseBandSync].Enabled)
						{
							// automatically change to BB Sync, when HwAveragingAuto is on
							_TrigSource.Value = TriggerSource.BaseBandSync;
						}
					}
					else
					{
						// return trigger source to value when HWAveragingAuto was enabled.
						if (instigatorName == typeof(HwAveragingDepInfo).Name && _HwAvgAuto.Value &&
							_TrigSource.Value == TriggerSource.BaseBandSync)
						{
							// Taken only when averaging was switched off through HwAveraging, not
							// through the auto flag, with auto still on and the source at
							// BaseBandSync. The source then goes back to the parameter's
							// PreviousValue.
							_TrigSource.Value = _TrigSource.PreviousValue;
						}
					}
				}

				// Runs for every non-null instigator, after any value change above, so
				// trigger-source enabling reflects the final value.
				SpecStateHelpers.EnableTrigSource(_data, _defaultTrigSrc);
			}
		} // Adjust()

	} // SpecTriggerSourceDepInfo

	// AdjSpecPeriodicTriggerPeriod
	public class SpecPeriodicTriggerPeriodDepInfo : DataObjDepInfo
	{
		// data objects required by this code
		ITimeParameter _TrigPeriod;
		IIntParameter _HwAvg;
		IBooleanParameter _HwAvgAuto;
		ITimeParameter _CaptureTime;

		/// <summary>
		/// Hardware averaging, its auto flag and the window length in time are the superiors that
		/// reach Adjust.
		/// </summary>
		static Type[] _superiors = new Type[]
												{
												typeof(HwAveragingDepInfo),
												typeof(HwAveragingAutoDepInfo),
												typeof(WindowLengthInTimeDepInfo)
												};

		// Constructor
		public SpecPeriodicTriggerPeriodDepInfo(IDataDictionary data)
			: base(data.SafeGet<ITimeParameter>("Periodic Timer Period"), data, _superiors)
		{
			_TrigPeriod = _externalObj as ITimeParameter;
			_HwAvg = data.SafeGet<IIntParameter>("HwAveraging");
			_HwAvgAuto = data.SafeGet<IBooleanParameter>("HwAveragingAuto");
			_CaptureTime = data.SafeGet<ITimeParameter>("SPEC_SweepTime");
		} // Constructor

		/// <summary>
		/// The two methods couple in opposite directions. FirstChange copies the trigger period
		/// into the capture time, while Adjust copies the capture time into the trigger period.
		/// Both act only while hardware averaging is on and its auto flag is true.
		/// </summary>
		public override void FirstChange()
		{
			base.FirstChange();

			if (HwAvgUtilities.IsHwAvgOn(_data))
			{
				if (_HwAvgAuto.Value == true)
				{
					// For example, a trigger period of 1e-3 s sets SPEC_SweepTime to 1e-3 s. With
					// averaging off or auto off, nothing is copied.
					_CaptureTime.Value = _TrigPeriod.Value;
				}
			}
		}


		// This func is called when our external object gets updated.
		public override void Adjust()
		{
			// We always want to call the base class implementation first
			base.Adjust();

			if (HwAvgUtilities.IsHwAvgOn(_data))
			{
				if (_HwAvgAuto.Value == true)
				{
					// AUTO set HWAveragingAuto to ON(by presetting or by *RST), there are a issue about display result.
					//    For fix this issue, Trigger Period is adjusted based on capture time in case HWAveragingAuto is on
					_TrigPeriod.Value = _CaptureTime.Value;
				}
			}
		} // Adjust()

	} // SpecPeriodicTriggerPeriodDepInfo

	// AdjResultsUpdated
	public class ResultsUpdatedDepInfo : DataObjDepInfo
	{
		// Constructor
		public ResultsUpdatedDepInfo(IDataDictionary data)
			: base(data.SafeGet<IBooleanParameter>("SPEC_ResultsUpdated"), data)
		{
		} // Constructor

	} // ResultsUpdatedDepInfo

	// AdjRestartHook
	public class RestartHookDepInfo : DataObjDepInfo
	{
		// Constructor
		public RestartHookDepInfo(IDataDictionary data)
			: base(data.SafeGet<IBooleanParameter>("RestartHook"), data)
		{
		} // Constructor

	} // RestartHookDepInfo

	// AdjDirtyMarker
	public class DirtyMarkerDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Any change to these settings can reach Adjust, where it sets the dirty flag. The filters
		/// in Adjust decide whether it actually does.
		/// </summary>
		static Type[] _superiors = new Type[]
												{
												typeof(AvgTypeDepInfo),
												typeof(AvgModeDepInfo),
												typeof(AvgStateDepInfo),
												typeof(AvgNumberDepInfo),
												typeof(CenterFrequencyDepInfo),
												typeof(SpanDepInfo),
												typeof(IFGainDepInfo),
												typeof(WindowShapeDepInfo),
												typeof(WindowLengthInPointsDepInfo),
												typeof(WindowLengthInTimeDepInfo),
												typeof(FftLengthInPointsDepInfo),
												typeof(IFBWTypeDepInfo),
												typeof(IFBwDepInfo),
												typeof(IFPathSelectionDepInfo),
												typeof(ResBwDepInfo),
												typeof(FeGainDepInfo),
												typeof(FeGainModeDepInfo),
												typeof(TriggerRestartDepInfo),
												typeof(InputCouplingDepInfo),
												typeof(SignalInputDepInfo),
												typeof(SignalInputPortDepInfo),
												typeof(SystemRFInputPortDepInfo),
												typeof(RFInputPortDepInfo),
												typeof(ImpedanceDepInfo),
												typeof(ExtFreqRefDepInfo),
												typeof(RefOscDepInfo),
												typeof(BbiqIRangeDepInfo),
												typeof(BbiqQRangeDepInfo),
												typeof(ChannelFilterBwDepInfo),
												typeof(ChannelFilterBwAutoDepInfo),
												typeof(ChannelFilterBwRatioDepInfo),
												typeof(AdcDitherStateDepInfo),
												typeof(LoDitherDepInfo),
												typeof(LoMixingMode)
												};

		IBooleanParameter _IsDirty;
		IBooleanParameter _AvgState;
		IBooleanParameter _IsSettingUp;
		/// <summary>
		/// The measurement is kept so Adjust can check its name and the constructor can subscribe
		/// to its parent application's events.
		/// </summary>
		readonly MeasurementBase _theMeasurement;
		IMessageService _MessageService;

		// Constructor
		public DirtyMarkerDepInfo(IDataDictionary data, MeasurementBase theMeasurement)
			: base(data.SafeGet<IBooleanParameter>("DirtyMarker"), data, _superiors)
		{
			_IsDirty = data.SafeGet<IBooleanParameter>("DirtyMarker");
			_AvgState = data.SafeGet<IBooleanParameter>("Average State");
			_IsSettingUp = data.SafeGet<IBooleanParameter>("SPEC_IsSettingUp");
			_theMeasurement = theMeasurement;
			// The message service is looked up once and reused in FirstChange to clear a status
			// bit.
			_MessageService = InstrumentServiceProvider.GetService<IMessageService>();

			// A preset and a measurement swap use the same handler, so both set the dirty flag
			// unconditionally.
			_theMeasurement.ParentApplication.Presetting += new EventHandler(app_Presetting);
			_theMeasurement.ParentApplication.MeasurementSwappedEvent += new EventHandler(app_Presetting);
		} // Constructor

		/// <summary>
		/// If results are already marked dirty when the first change arrives, the InvalidData bit
		/// of the questionable-integrity status is cleared.
		/// </summary>
		public override void FirstChange()
		{
			base.FirstChange();

			if (_IsDirty.Value)
			{
				_MessageService.ClearStatusBit(StatusQuestionableIntegrity.InvalidData);
			}
		}

		// This func is called when our external object gets updated.
		public override void Adjust()
		{
			// We always want to call the base class implementation first
			base.Adjust();

			// For any measurement not named SPEC, the flag is left unchanged.
			if (_theMeasurement.Name != "SPEC")
				return;

			// With no instigator, the averaging filter is skipped and the flag can still be set
			// below.
			if (_dependencyResolver.Instigator != null)
			{
				// For example, a change to AvgNumber while Average State is false returns without
				// marking dirty. The same change with averaging on falls through to the setting-up
				// check.
				string instigatorName = _dependencyResolver.Instigator.Name;
				// averaging settings only matter while averaging is on
				if (instigatorName == typeof(AvgNumberDepInfo).Name || instigatorName == typeof(AvgTypeDepInfo).Name)
				{
					if (!_AvgState.Value)
						return;
				}
			}

			// While SPEC_IsSettingUp is true, no change marks results dirty.
			if (_IsSettingUp.Value)
				return;

			_IsDirty.Value = true;
		} // Adjust()

		protected void app_Presetting(object sender, EventArgs e)
		{
			_IsDirty.Value = true;
		}

	} // DirtyMarkerDepInfo

	// AdjRestartHook
	public class ComplexSpectrumRestartDepInfo : DependencyInfo
	{
		/// <summary>
		/// Any of these settings can lead to an abort and restart, subject to the early returns in
		/// Adjust. RestartHookDepInfo appears here so that toggling the RestartHook flag also
		/// restarts.
		/// </summary>
		private static Type[] _superiors = new Type[]
												{
												typeof(AvgTypeRestartDepInfo),
												typeof(AvgModeDepInfo),
												typeof(AvgStateDepInfo),
												typeof(AvgNumberDepInfo),
												typeof(CenterFrequencyDepInfo), 
												typeof(SpanDepInfo),
												typeof(IFBwDepInfo),
												typeof(PreAdcFilterBwDepInfo),
												typeof(PreAdcFilterOnOffDepInfo),
												typeof(IFBWTypeDepInfo),
												typeof(WindowLengthInPointsDepInfo),
												typeof(FftLengthInPointsDepInfo),
												typeof(WindowShapeDepInfo),
                                                typeof(MagPhsDeltaEnableDepInfo),
												typeof(ResBwDepInfo),
												typeof(InternalPreampOnOffDepInfo),
												typeof(InternalPreampBandDepInfo),
												typeof(RangeDepInfoForFeGain),
												typeof(IFGainDepInfo),
                                                typeof(AdcDitherStateDepInfo),
                                                typeof(MicrowavePathControlDepInfo),
                                                typeof(ExtGainPreampDepInfo),
                                                typeof(ExtGainValueSelectionDepInfo),
                                                typeof(TriggerRestartDepInfo),
                                                typeof(IFPathModeDepInfo),
                                                typeof(HwAveragingDepInfo),
                                                typeof(IFGainOffsetDepInfo),
                                                typeof(ChannelFilterAlphaDepInfo),
                                                typeof(ChannelFilterBwDepInfo),
                                                typeof(ChannelFilterBwAutoDepInfo),
                                                typeof(ChannelFilterBwRatioDepInfo),
                                                typeof(LoModeDepInfo),
                                                typeof(PhaseNoiseOptIQDepInfo),
                                                typeof(LoDitherDepInfo),
                                                typeof(LoMixingMode),
                                                typeof(ImpedanceDepInfo),
                                                typeof(PeakToMeanRatioDepInfo),
                                                typeof(SystemRFInputPortDepInfo),
                                                typeof(RFInputPortDepInfo),
                                                typeof(RestartHookDepInfo)
												};

		/// <summary>
		/// True from the application's Presetting event until its Presetted event. In that window
		/// Adjust returns at once, so a preset does not cause restarts.
		/// </summary>
		private bool _IsPresettingFlag = false;
		IBooleanParameter _DeferRestart;
		IEnumParameter _ExtGainValueSelection;
		readonly MeasurementBase _theMeasurement;

		public ComplexSpectrumRestartDepInfo(MeasurementBase aMeasurement)
			: base(_superiors)
		{
			_theMeasurement = aMeasurement;

			// SPEC_DeferRestart acts as a one-shot skip: the first window-length, RBW or span
			// change that finds it true clears it instead of restarting.
			_DeferRestart = (IBooleanParameter)_theMeasurement.DataDictionary["SPEC_DeferRestart"];
			_ExtGainValueSelection = (IEnumParameter)_theMeasurement.DataDictionary["ExternalGainValueSelection"];

			// Both preset events are subscribed, so the flag brackets the whole preset.
			_theMeasurement.ParentApplication.Presetting += new EventHandler(app_Presetting);
			_theMeasurement.ParentApplication.Presetted += new EventHandler(app_Presetted);
		}

		/// <summary>
		/// The checks are an ordered chain of early returns. A restart needs no active preset, a
		/// SPEC measurement and a named instigator that passes every filter.
		/// </summary>
		public override void Adjust()
		{
			if (_IsPresettingFlag)
				return;

			if (_theMeasurement.Name != "SPEC")
				return;
			if (_dependencyResolver.Instigator == null)
				return;

			string instigatorName = _dependencyResolver.Instigator.Name;
			// Sample-rate and RF input power range substitute changes never restart.
			if (instigatorName == typeof(SampleRateDepInfo).Name)
				return;
			
			if (instigatorName == typeof(RFInputPowerRangeSubstituteDepInfo).Name)
				return;
			// Traced: a span change with DeferRestart true clears the flag and returns. A second
			// span change then finds it false and reaches the restart check.
			if (instigatorName == typeof(WindowLengthInPointsDepInfo).Name && _DeferRestart.Value)
			{
				_DeferRestart.Value = false;
				return;
			}
			if (instigatorName == typeof(ResBwDepInfo).Name && _DeferRestart.Value)
			{
				_DeferRestart.Value = false;
				return;
			}
			if (instigatorName == typeof(SpanDepInfo).Name && _DeferRestart.Value)
			{
				_DeferRestart.Value = false;
				return;
			}
			// An external gain preamp change restarts only when the gain value selection is
			// ExternalGainValue. If the selection parameter is null, nothing restarts.
			if (instigatorName == typeof(ExtGainPreampDepInfo).Name)
			{
				if (_ExtGainValueSelection == null)
					return;
				if ((ExtGain)_ExtGainValueSelection.Value != ExtGain.ExternalGainValue)
					return;
			}

			// The restart happens only when the application's current measurement has this
			// measurement's name. Otherwise the change is absorbed without an abort.
			if (_theMeasurement != null && _theMeasurement.ParentApplication.CurrentMeasurement != null
				&& _theMeasurement.ParentApplication.CurrentMeasurement.Name == _theMeasurement.Name)
				_theMeasurement.AbortAndRestart();
		}

		protected void app_Presetting(object sender, EventArgs e)
		{
			_IsPresettingFlag = true;
		}

		protected void app_Presetted(object sender, EventArgs e)
		{
			_IsPresettingFlag = false;
		}
	} // ComplexSpectrumRestartDepInfo

	// AdjDbFsAvailable
	public class DbFsAvailableDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Availability is recomputed when the IF path selection or the signal input port changes.
		/// </summary>
		static Type[] _superiors = new Type[]
												{
                                                typeof(IFPathSelectionDepInfo),
                                                typeof(SignalInputPortDepInfo)
												};

		IBooleanParameter _DbFsAvailable;
		ActiveIFDatabase _ActiveDB;

		//constructor
		public DbFsAvailableDepInfo(IDataDictionary data)
			:
			base(data.SafeGet<IBooleanParameter>("DBFSAvailable"), data, _superiors)
		{
			// Both references are kept for Adjust, which recomputes availability from the active
			// IF database.
			_DbFsAvailable = _externalObj as IBooleanParameter;
			_ActiveDB = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
		}

		// This function adjusts the value of its _externalObj based on all of
		// the dependent objects.
		public override void Adjust()
		{
			// We always want to call the base class implementation first
			base.Adjust();

			if (!_DbFsAvailable.Enabled) // then user can't set it, so leave it alone
				return;

			// SignalInputPort also effects on dBfs enable/disable.
			_DbFsAvailable.Value = IFPathStateHelpers.IsHwDbFsAvailable(_ActiveDB, true);

		} // Adjust()

	} // DbFsAvailableDepInfo

	// AdjDbFs
	public class DbFsStateDepInfo : DataObjDepInfo
	{
		static Type[] _superiors = new Type[] { typeof(DbFsAvailableDepInfo) };

		IBooleanParameter _DbFsState;
		IBooleanParameter _DbFsAvailable;
		ActiveIFDatabase _ActiveDB;

		//constructor
		public DbFsStateDepInfo(IDataDictionary data)
			:
			base(data.SafeGet<IBooleanParameter>("dBFsState"), data, _superiors)
		{
			// Availability is read from its own parameter, DBFSAvailable, which
			// DbFsAvailableDepInfo keeps current as the only superior here.
			_DbFsState = _externalObj as IBooleanParameter;
			_DbFsAvailable = data.SafeGet<IBooleanParameter>("DBFSAvailable");
			_ActiveDB = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
		}

        /// <summary>
        /// If dBFS is unavailable at the first change, an error is posted and the state is forced
        /// off.
        /// </summary>
        public override void FirstChange()
		{
			base.FirstChange();

			if (!_DbFsAvailable.Value)
			{
				IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
				// The helper is called with false here. When it reports true, the
				// option-not-installed message is posted; otherwise the wider-bandwidth
				// setting-conflict message is posted.
				if (IFPathStateHelpers.IsHwDbFsAvailable(_ActiveDB, false))
				{
					messageService.PostErrorMsg(
						Keysight.Ccl.Api.ScpiStatusNumber.HardwareMissing,
						MessageResource.Common_OptionNotInstalled);
				}
				else
					IFPathStateHelpers.PostErrorMsg_SettingConflict_UseWiderBandwidthSelection();

				_DbFsState.Value = false;
			} 
		} 

		// This function adjusts the value of its _externalObj based on all of
		// the dependent objects.
		public override void Adjust()
		{
			// We always want to call the base class implementation first
			base.Adjust();

			// When dBFS is available, the state is only unlocked. Its value is left as the user
			// set it.
			if (_DbFsAvailable.Value)
			{
				_DbFsState.Enabled = true;
			}
			else
			{
				// When _DbFsAvailable is false, forcing _DbFs to false as well.
				// This is related to presetting.
				if (_DbFsState.Value)
				{
					// Enabled is switched on just for the write and off again, so the state ends
					// false and locked.
					_DbFsState.Enabled = true;
					_DbFsState.Value = false;
					_DbFsState.Enabled = false;
				}
				else
				{
					// dBfs should be off for any values of signalinput.        
					_DbFsState.Enabled = false;
				}

			}

		} // Adjust()

	} // DbFsStateDepInfo

	// AdjDbFs
	public class DbFsDepInfo : DataObjDepInfo
	{

		static Type[] _superiors = new Type[] { typeof(DbFsAvailableDepInfo) };
		/// <summary>
		/// The dBFS level is driven by availability alone, through DBFSAvailable and
		/// DbFsAvailableDepInfo.
		/// </summary>
		IAmplitudeParameter _DbFs;
		IBooleanParameter _DbFsAvailable;

		//constructor
		public DbFsDepInfo(IDataDictionary data)
			:
			base(data.SafeGet<IAmplitudeParameter>("dBFs"), data, _superiors)
		{
			_DbFs = _externalObj as IAmplitudeParameter;
			_DbFsAvailable = data.SafeGet<IBooleanParameter>("DBFSAvailable");
		}

		// This function adjusts the value of its _externalObj based on all of
		// the dependent objects.
		public override void Adjust()
		{
			// We always want to call the base class implementation first
			base.Adjust();
			// When dBFS is unavailable, the level is written as -999 and then locked. When it is
			// available, the level is only unlocked and keeps its value.
			if (_DbFsAvailable.Value)
			{
				// Unlock to set dBFs value manually by user if it's enabled.
				_DbFs.Enabled = true;
			}
			else
			{
				// When _DbFsAvailable is false, forcing _DbFs to min as well.
				// This is related to presetting.
				_DbFs.Value = -999;
				// dBfs should be off for any values of signalinput.        
				_DbFs.Enabled = false;
			}
		} // Adjust()
	} // DbFsDepInfo

	// AdjFftLengthAutoMan
	public class FftLengthAutoManDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// The FFT length auto flag depends only on the sample rate.
		/// </summary>
		static Type[] _superiors = new Type[]
												{
                                                typeof(SampleRateDepInfo)
												};

		//constructor
		public FftLengthAutoManDepInfo(IDataDictionary data)
			:
			base(data.SafeGet<IBooleanParameter>("SPEC_FftLengthAuto"), data, _superiors)
		{ }

	} // FftLengthAutoManDepInfo

	// AdjWindowShape
	public class WindowShapeDepInfo : DataObjDepInfo
	{
		// Constructor
		public WindowShapeDepInfo(IDataDictionary data)
			: base(data.SafeGet<IEnumParameter>("SPEC_FftWindowType"), data)
		{ } // Constructor
	}

	// AdjWindowLengthInPoints
	public class WindowLengthInPointsDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Window length follows the combined acquisition settings, read through
		/// AcqCombinedManager.
		/// </summary>
		static Type[] _superiors = new Type[]
												{
                                                typeof(AcqCombinedDepInfo)
												};

		IIntParameter _WindowLengthInPoints;
		IIntParameter _HwAvg;
		/// <summary>
		/// The manager is shared through the constructor. Its AcqPts and AcqTime hold whatever its
		/// last Update computed.
		/// </summary>
		AcqCombinedManager _acqCombinedMgr;

		// Constructor
		public WindowLengthInPointsDepInfo(IDataDictionary data, AcqCombinedManager acqCombinedManager)
			: base(data.SafeGet<IIntParameter>("SPEC_FftWindowLength"), data, _superiors)
		{
			_WindowLengthInPoints = data.SafeGet<IIntParameter>("SPEC_FftWindowLength");
			_HwAvg = data.SafeGet<IIntParameter>("HwAveraging");
			_acqCombinedMgr = acqCombinedManager;
		}

		/// <summary>
		/// Update runs before AcqPts and AcqTime are read, so both reflect the current settings.
		/// Hardware averaging is then enabled only if the check passes for the sample rate and time
		/// per acquisition.
		/// </summary>
		public override void FirstChange()
		{
			base.FirstChange();

			_acqCombinedMgr.Update(AcqCombinedManager.Instigators.AcqPts);

			_WindowLengthInPoints.Value = _acqCombinedMgr.AcqPts;
			double TimePerAcq = _acqCombinedMgr.AcqTime;
			_HwAvg.Enabled = HwAvgUtilities.CheckHwAvgCondition(_data, "SPEC_SampleRate", TimePerAcq);
		}

		// This func is called when our external object gets updated.
		public override void Adjust()
		{
			// Changes to the window length itself, with no instigator, return here. Only
			// superior-driven changes copy the manager's value.
			if (_dependencyResolver.Instigator == null) // call this only if a child called us
				return;

			BriroDor.Utils.AssertUtil.DebugAssert( // if this is triggered, calling MeasUtl results in 0 -- so we'll just announce the problem and not write bad numbers 
				@"AcqPts is not valid",
				_acqCombinedMgr.AcqPts >= 0,
				@"Instigator: " + _dependencyResolver.Instigator.Name);


			// No Update is called here, so the value copied is AcqPts from the manager's most
			// recent Update.
			_WindowLengthInPoints.Value = _acqCombinedMgr.AcqPts;
		} // Adjust()

	} // WindowLengthInPointsDepInfo
}
