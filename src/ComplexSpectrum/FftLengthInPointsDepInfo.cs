/*
 * Defines dependency-info classes that each wrap one parameter fetched by key from a shared
 * IDataDictionary and rewrite it, or its neighbours, when the dependency resolver calls
 * FirstChange or Adjust. Each class hands its wrapped parameter and a static list of superior
 * dependency types to the DataObjDepInfo base. Several classes read the same keys, such as
 * "SPEC_SampleRate", "SPEC_Pre-FFT BW" and "SPEC_IFFilterShape", so a write in one class is what
 * another class later reads. Most Adjust overrides check the resolver's Instigator first: they do
 * nothing when it is null and otherwise branch on its type name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Common.DR;
using Keysight.Ccl.Api;
using Keysight.SA.Data;
using BriroDor.Utils;
using BriroDor.Types;
using BriroDor.Application.ResourceCatalog;
using BriroDor.InstInterfaces;
using Agilent.SAPhysics.IQPairs;

namespace BriroDor.Measurements.ComplexSpectrum
{
	/// <summary>
	/// Wraps the sweep-time parameter and keeps it equal to the acquisition time computed by the
	/// combined acquisition manager.
	/// </summary>
	public class WindowLengthInTimeDepInfo : DataObjDepInfo
	{
		private ITimeParameter _CaptureTime;
		private IFrequencyParameter _SampleRate;
		private IIntParameter _WindowLengthInPoints;
		private IFrequencyParameter _ResBw;
		private IEnumParameter _WindowShape;
		private IBooleanParameter _FftLengthAutoMan;
		private IBooleanParameter _CaptureTimeHasChanged;
		private ITimeParameter _PeriodicTimerPeriod;
		private IEnumParameter _TriggerSource;
		private IIntParameter _HwAvg;
		private IBooleanParameter _HwAvgAuto;
		/// <summary>
		/// Static, so every instance hands the same single-entry superiors array to the base.
		/// </summary>
		private static Type[] _superiors = new Type[] { typeof(AcqCombinedDepInfo) };
		private AcqCombinedManager _acqCombinedMgr;
		
		public WindowLengthInTimeDepInfo(IDataDictionary data, AcqCombinedManager acqCombinedManager)
			: base(data.SafeGet<ITimeParameter>("SPEC_SweepTime"), data, _superiors)
		{
			_CaptureTime = data.SafeGet<ITimeParameter>("SPEC_SweepTime");
			_SampleRate = data.SafeGet<IFrequencyParameter>("SPEC_SampleRate");
			_WindowLengthInPoints = data.SafeGet<IIntParameter>("SPEC_FftWindowLength");
			_ResBw = data.SafeGet<IFrequencyParameter>("SPEC_ResBw");
			_WindowShape = data.SafeGet<IEnumParameter>("SPEC_FftWindowType");
			_FftLengthAutoMan = data.SafeGet<IBooleanParameter>("SPEC_FftLengthAuto");
			_CaptureTimeHasChanged = data.SafeGet<IBooleanParameter>("SPEC_CaptureTimeHasChanged");
			_PeriodicTimerPeriod = data.SafeGet<ITimeParameter>("Periodic Timer Period");
			_TriggerSource = data.SafeGet<IEnumParameter>("TriggerSource");
			_HwAvg = data.SafeGet<IIntParameter>("HwAveraging");
			_HwAvgAuto = data.SafeGet<IBooleanParameter>("HwAveragingAuto");
			_acqCombinedMgr = acqCombinedManager;
		}
		/// <summary>
		/// Runs only when the resolver names an instigator, and then copies AcqTime over the
		/// capture time. The debug assert only reports a negative AcqTime; the copy still follows
		/// it.
		/// </summary>
		public override void Adjust()
		{
			if (this._dependencyResolver.Instigator == null)
			{
				return;
			}
			string objName = this._dependencyResolver.Instigator.Name;
			BriroDor.Utils.AssertUtil.DebugAssert("AcqTime is not valid", _acqCombinedMgr.AcqTime >= 0, "Instigator: " + this._dependencyResolver.Instigator.Name, "");
			_CaptureTime.Value = _acqCombinedMgr.AcqTime;
		}
		/// <summary>
		/// Picks the capture time in one of three ways. In manual FFT length it is window points
		/// over sample rate, e.g. 4096 points at 1e6 Hz gives 0.004096 s. In auto mode, any
		/// instigator other than the window-length or sample-rate classes derives it from RBW and
		/// window shape. A window-length instigator uses points over rate. A sample-rate instigator
		/// in auto mode leaves both the time and the changed flag as they are.
		/// </summary>
		private void SetWindowLengthInTime(string instigator)
		{
			if (!_FftLengthAutoMan.Value)
			{
				_CaptureTime.Value = _WindowLengthInPoints.Value / _SampleRate.Value;
				// Raises the changed flag after each write so that other code reading it can see
				// that capture time moved.
				_CaptureTimeHasChanged.Value = true;
				return;
			}
			
			if (instigator != typeof(WindowLengthInPointsDepInfo).Name && instigator != typeof(SampleRateDepInfo).Name)
			{
				_CaptureTime.Value = SpecStateHelpers.DeriveCaptureTimeFromResBw(_ResBw, _WindowShape);
				_CaptureTimeHasChanged.Value = true;
				return;
			}

			if (instigator == typeof(WindowLengthInPointsDepInfo).Name)
			{
				_CaptureTime.Value = _WindowLengthInPoints.Value / _SampleRate.Value;
				_CaptureTimeHasChanged.Value = true;
			}
		}
	}
	/// <summary>
	/// Keeps the FFT length in points at least as large as the window length. In auto mode it
	/// searches powers of two until the minimum points-per-RBW rule is met.
	/// </summary>
	public class FftLengthInPointsDepInfo : DataObjDepInfo
	{
		private IIntParameter _FftLengthInPoints;
		private IBooleanParameter _FftLengthAutoMan;
		private IIntParameter _WindowLengthInPoints;
		private IDoubleParameter _MinPtsPerResBw;
		private IFrequencyParameter _SampleRate;
		private IFrequencyParameter _ResBw;
		private static Type[] _superiors = new Type[]{typeof(FftLengthAutoManDepInfo),
													  typeof(WindowLengthInPointsDepInfo),
													  typeof(MinPointsPerResBwDepInfo),};

		private IMessageService _MessageService;

		public FftLengthInPointsDepInfo(IDataDictionary data)
			: base(data.SafeGet<IIntParameter>("SPEC_FftLengthInPoints"), data, _superiors)
		{
			_FftLengthInPoints = data.SafeGet<IIntParameter>("SPEC_FftLengthInPoints");
			_FftLengthAutoMan = data.SafeGet<IBooleanParameter>("SPEC_FftLengthAuto");
			_WindowLengthInPoints = data.SafeGet<IIntParameter>("SPEC_FftWindowLength");
			_MinPtsPerResBw = data.SafeGet<IDoubleParameter>("SPEC_MinPnts/Rbw");
			_SampleRate = data.SafeGet<IFrequencyParameter>("SPEC_SampleRate");
			_ResBw = data.SafeGet<IFrequencyParameter>("SPEC_ResBw");
			_MessageService = InstrumentServiceProvider.GetService<IMessageService>();
		}
		public override void FirstChange()
		{
			SetFftLengthInPoints();
		}
		public override void Adjust()
		{
			SetFftLengthInPoints();
		}
		/// <summary>
		/// In manual mode the FFT length only grows, to match the window, and is never rounded. For
		/// example, window 5000 with FFT 4096 gives 5000, while window 3000 with FFT 4096 leaves
		/// 4096. Auto mode replaces the value with the result of the power-of-two search.
		/// </summary>
		private void SetFftLengthInPoints()
		{
			if (_FftLengthAutoMan.Value == false)
			{
				if (_WindowLengthInPoints.Value > _FftLengthInPoints.Value)
				{
					_FftLengthInPoints.Value = _WindowLengthInPoints.Value;
				}
			}
			else
			{
				_FftLengthInPoints.Value = GetFftLengthInPoints(_WindowLengthInPoints.Value);
			}
		}
		/// <summary>
		/// Starts at the window length, rounds up to a power of two and steps to the next power
		/// until DoCompare accepts. Example: window 1000, sample rate 10e6, RBW 10e3, MinPts/RBW
		/// 1.6, so 1600 points are required. The first pass gives 1024, which fails; the second
		/// tries 1025, which rounds to 2048 and passes, so 2048 is returned.
		/// </summary>
		private int GetFftLengthInPoints(int arrayLength)
		{
			int origArrayLength = arrayLength;
			int j = arrayLength;
			bool oneTimePassed = false;

			do
			{
				if (oneTimePassed) // increment only after the first pass
				{
					// Needed because rounding a power of two returns it unchanged; without the +1
					// the loop would test the same length forever.
					j++;
				}
				j = GetNextGreatestPowOf2(j);
				// Don't let it go over the maximum number of IQ points
				if (j < 0 || j > IoUtils.MaxIQPoints)
				{
					// A negative j is treated as out of range as well. Either case clamps to
					// MaxIQPoints, posts a warning and leaves the loop without DoCompare's
					// approval.
					j = IoUtils.MaxIQPoints;
					_MessageService.PostWarningMsg(ScpiStatusNumber.Settings_conflict, "Fft Points Limited");
					break;
				}

				// In auto mode the length is capped at 524288 (2^19), with the same warning. The
				// break skips the points-per-RBW test, so the cap wins over that rule.
				if (_FftLengthAutoMan.Value && j > 524288)
				{
					j = 524288;	
					_MessageService.PostWarningMsg(ScpiStatusNumber.Settings_conflict, "Fft Points Limited");
					break;
				}

				// Set at the end of the first pass so that only later passes add 1 before
				// rounding.
				oneTimePassed = true;    // Set to true after the FIRST pass through the while loop

			} while (!DoCompare(j, _SampleRate.Value, _ResBw.Value));

			return j;
		}
		/// <summary>
		/// The required length is MinPts/RBW times sample rate over RBW, e.g. 1.6 × 10e6 / 10e3 =
		/// 1600, and lengths of 1600 or more are accepted. A length above 524288 that is still too
		/// short also ends the search, after posting a "limit not met" warning.
		/// </summary>
		private bool DoCompare(int fftLengthInPoints, double sampRate, double resBw)
		{
			bool correctValueFound = false;

			double minPnts_Rbw = _MinPtsPerResBw.Value * sampRate / resBw;
			if (fftLengthInPoints >= minPnts_Rbw)
			{
				correctValueFound = true;
			}
			else if (fftLengthInPoints > 524288)
			{
				fftLengthInPoints = 524288;
				_MessageService.PostWarningMsg(ScpiStatusNumber.Settings_conflict, "MinPts/RBW limit not met");
				correctValueFound = true;
			}

			return correctValueFound;
		}
		/// <summary>
		/// Rounds up with ceil(log2 n), then 2^bits. For example 5000 gives log2 ≈ 12.29, so 13
		/// bits and 8192. An exact power such as 8192 returns itself, and 1 returns 1.
		/// </summary>
		private int GetNextGreatestPowOf2(int inputArrayLength)
		{
			int fftLength = 0;
			int fftBits = (int)(Math.Ceiling(Math.Log(inputArrayLength, 2)));	// number of "bits" in fft (8192 -> 13)
			fftLength = (int)(Math.Pow(2, fftBits));							// convert back to int

			return fftLength;
		}
		private void DoZeroPad(int fftLength, int orgInputLength, double[] inputArray)
		{
			double[] paddedData = new double[fftLength];
			for (int i = 0; i < fftLength; i++)
			{
				if (i < (orgInputLength - 1))
					paddedData[i] = inputArray[i];
				else
					paddedData[i] = 0;
			}
		}
	}
	/// <summary>
	/// Wraps the magnitude/phase delta enable flag with no superiors and no overrides, so only
	/// base-class behaviour applies.
	/// </summary>
	public class MagPhsDeltaEnableDepInfo : DataObjDepInfo
	{
		public MagPhsDeltaEnableDepInfo(IDataDictionary data)
			: base(data.SafeGet<IBooleanParameter>("SPEC_MagPhsDeltaEnabled"), data) { }
	}
	/// <summary>
	/// Keeps the IF filter shape consistent with its Bwcc twin, with whether channel-filter
	/// hardware exists, and with presets. IFBWTypeBwccDepInfo lists this class as its superior, and
	/// this class lists it back.
	/// </summary>
	public class IFBWTypeDepInfo : DataObjDepInfo
	{
		private IEnumParameter _ifFilterShape;
		private IEnumParameter _ifFilterShapeBwcc;
		private IFrequencyParameter _ifBw;
		private readonly ChannelFilterType _defaultType;

		private static Type[] _superiors = new Type[] { typeof(IFBWTypeBwccDepInfo), typeof(IFPathSelectionDepInfo), typeof(SignalInputPortDepInfo) };
		public IFBWTypeDepInfo(IDataDictionary data)
			: base(data.SafeGet<IEnumParameter>("SPEC_IFFilterShape"), data, _superiors)
		{
			_ifFilterShape = data.SafeGet<IEnumParameter>("SPEC_IFFilterShape");
			_ifFilterShapeBwcc = data.SafeGet<IEnumParameter>("SPEC_IFFilterShapeBwcc");
			_ifBw = data.SafeGet<IFrequencyParameter>("SPEC_Pre-FFT BW");
			// The default shape is read once here, so the same value is used for every later
			// preset and check.
			_defaultType = (ChannelFilterType)_ifFilterShape.DefaultValue;

			base.ConnectDataTouchedEvent();
			// A direct cast, so a dictionary that does not implement ISaveRecallable throws
			// InvalidCastException in the constructor.
			var saveRecallable = ((BriroDor.Serialize.ISaveRecallable)data);
			saveRecallable.Presetted += OnPresetted;
		}

		/// <summary>
		/// On preset, runs the channel-filter check with its final flag set to true, then writes
		/// the default shape only if the current one differs, which avoids a needless change.
		/// </summary>
		private void OnPresetted(object sender, EventArgs e)
		{
			FilterUtilities.CheckChannelFilterEnabled(_data, _ifFilterShape, _ifBw, _defaultType, true);

			if (_ifFilterShape.Value != _ifFilterShape.DefaultValue)
			{
				_ifFilterShape.Value = _ifFilterShape.DefaultValue;
			}
		}

		/// <summary>
		/// Without channel-filter hardware, only Auto and None are allowed. Any other shape posts a
		/// missing-option error and restores the previous value.
		/// </summary>
		public override void FirstChange()
		{
			base.FirstChange();

			if (!IFPathStateHelpers.IsChannelFilterAvailable)
			{
				var val = (ChannelFilterType)_externalObj.Value;
				if (val != ChannelFilterType.Auto && val != ChannelFilterType.None)
				{
					IFPathStateHelpers.PostErrorMsg_HwMissingOptionNotInstalled();
					_externalObj.Value = (ChannelFilterType)_externalObj.PreviousValue;
				}
			}
		}

		public override void Adjust()
		{
			base.Adjust();

			if (this._dependencyResolver.Instigator == null)
			{
				return;
			}
			string objName = this._dependencyResolver.Instigator.Name;

			FilterUtilities.CheckChannelFilterEnabled(_data, _ifFilterShape, _ifBw, _defaultType);

			// A change from the Bwcc shape is translated into this enum. The active-filter check
			// below then still applies to the mapped value.
			if(objName == typeof(IFBWTypeBwccDepInfo).Name)
			{
				var bwccIfVal = (ChannelFilterTypeBwcc)_ifFilterShapeBwcc.Value;
				_externalObj.Value = EnumMappingUtils.MapChannelFilterTypeBwccToChannelFilterType(bwccIfVal);
			}
			
			// When the channel filter is not active for the current IF BW, any explicit shape is
			// replaced by the default, while Auto and None are kept.
			if (!IFPathStateHelpers.IsChannelFilterActive(_data, _ifBw))
			{
				if ((ChannelFilterType)_ifFilterShape.Value != ChannelFilterType.Auto
				&& (ChannelFilterType)_ifFilterShape.Value != ChannelFilterType.None)
				{
					_ifFilterShape.Value = (ChannelFilterType)_ifFilterShape.DefaultValue;
				}
			}
		}
	}
	/// <summary>
	/// Mirrors the IF filter shape into its Bwcc enum and keeps it consistent with presets and
	/// channel-filter availability.
	/// </summary>
	public class IFBWTypeBwccDepInfo : DataObjDepInfo
	{
		private IEnumParameter _ifFilterShapeBwcc;
		private IEnumParameter _ifFilterShape;
		private IFrequencyParameter _ifBw;
		private readonly ChannelFilterTypeBwcc _defaultType;

		private static Type[] _superiors = new Type[]{typeof(IFBWTypeDepInfo)};

		public IFBWTypeBwccDepInfo(IDataDictionary data)
			: base(data.SafeGet<IEnumParameter>("SPEC_IFFilterShapeBwcc"), data, _superiors)
		{
			_ifFilterShapeBwcc = data.SafeGet<IEnumParameter>("SPEC_IFFilterShapeBwcc");
			_ifFilterShape = data.SafeGet<IEnumParameter>("SPEC_IFFilterShape");
			_ifBw = data.SafeGet<IFrequencyParameter>("SPEC_Pre-FFT BW");
			_defaultType = (ChannelFilterTypeBwcc)_ifFilterShapeBwcc.DefaultValue;

			var saveRecallable = ((BriroDor.Serialize.ISaveRecallable)data);
			saveRecallable.Presetted += OnPresetted;
		}

		private void OnPresetted(object sender, EventArgs e)
		{
			FilterUtilities.CheckChannelFilterBwccEnabled(_data, _ifFilterShapeBwcc, _ifBw, _defaultType, true);
			
			if (_ifFilterShapeBwcc.Value != _ifFilterShapeBwcc.DefaultValue)
			{
				_ifFilterShapeBwcc.Value = _ifFilterShapeBwcc.DefaultValue;
			}
		}

		/// <summary>
		/// Only posts the missing-option error for shapes other than Auto and None; the value
		/// itself is not reverted here.
		/// </summary>
		public override void FirstChange()
		{
			base.FirstChange();

			if (!IFPathStateHelpers.IsChannelFilterAvailable)
			{
				var val = (ChannelFilterTypeBwcc)_externalObj.Value;
				if (val != ChannelFilterTypeBwcc.Auto && val != ChannelFilterTypeBwcc.None)
				{
					IFPathStateHelpers.PostErrorMsg_HwMissingOptionNotInstalled();
				}
			}
		}

		/// <summary>
		/// For any instigator, the Bwcc shape is overwritten with the mapped IF filter shape, so
		/// the IF shape is the one that decides.
		/// </summary>
		public override void Adjust()
		{
			base.Adjust();

			if (this._dependencyResolver.Instigator == null)
			{
				return;
			}

			FilterUtilities.CheckChannelFilterBwccEnabled(_data, _ifFilterShapeBwcc, _ifBw, _defaultType);

			ChannelFilterType ifType = (ChannelFilterType)_ifFilterShape.Value;
			_ifFilterShapeBwcc.Value = EnumMappingUtils.MapChannelFilterTypeToChannelFilterTypeBwcc(ifType);
		}
	}
	/// <summary>
	/// Switches IF BW from auto to manual when the IF BW object itself instigated the change, so
	/// that a directly set bandwidth sticks.
	/// </summary>
	public class IFBwAutoManDepInfo : DataObjDepInfo
	{
		private IBooleanParameter _IFBwAutoMan;
		private static Type[] _superiors = new Type[] { typeof(IFBwDepInfo) };
		public IFBwAutoManDepInfo(IDataDictionary data)
			: base(data.SafeGet<IBooleanParameter>("SPEC_IFBWAutoMan"), data, _superiors)
		{
			_IFBwAutoMan = (IBooleanParameter)_externalObj;
		}
		public override void Adjust()
		{
			if (this._dependencyResolver.Instigator == null)
			{
				return;
			}
			string objName = this._dependencyResolver.Instigator.Name;

			if (objName == typeof(IFBwDepInfo).Name && _IFBwAutoMan.Value == true)
			{
				_IFBwAutoMan.Value = false;
			}
		}
	}
	public class SpanDepInfo : DataObjDepInfo
	{
		private static Type[] _superiors = new Type[]{	typeof(SignalInputPortDepInfo),
														typeof(BbiqSignalInputDepInfo),
														typeof(IFPathSelectionDepInfo)};

		private IFrequencyParameter _Span;
		private IFrequencyParameter _CenterFrequency;
		private IFrequencyParameter _UsedSpan;
		private IFrequencyParameter _DigitalIFBw;
		private IBooleanParameter _DigitalIFBwAuto;
		private IIntParameter _HwAvg;
		private IEnumParameter _ifPathSelection;
		private ActiveIFDatabase _ActiveIFDB;

		private List<string> _extDifInstigators;
		/// <summary>
		/// The IFIO default span. It is replaced at construction when IoUtils.IsIfioAsRfio is set,
		/// and reapplied when leaving an external DIF path.
		/// </summary>
		private double _DefaultSpan = 8000000; //8 MHz

		public SpanDepInfo(IDataDictionary data)
			: base(data.SafeGet<IFrequencyParameter>("SPEC_Span"), data, _superiors)
		{
			_Span = data.SafeGet<IFrequencyParameter>("SPEC_Span");
			_CenterFrequency = data.SafeGet<IFrequencyParameter>("Center Frequency");
			_UsedSpan = data.SafeGet<IFrequencyParameter>("SPEC_Used_Span");
			_DigitalIFBw = data.SafeGet<IFrequencyParameter>("SPEC_Pre-FFT BW");
			_DigitalIFBwAuto = data.SafeGet<IBooleanParameter>("SPEC_IFBWAutoMan");
			_HwAvg = data.SafeGet<IIntParameter>("HwAveraging");
			_ifPathSelection = data.SafeGet<IEnumParameter>("IFPathSelection");
			_ActiveIFDB = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
			_extDifInstigators = ExternalDifStateHelpers.GetExtDifInstigators();

			if (IoUtils.IsIfioAsRfio)
			{
				_DefaultSpan = 1850000000; // 1.85GHz
			}

			base.ConnectDataTouchedEvent();
			_Span.MaxValueChanged += new EventHandler(_Span_MaxValueChanged);
			_Span.ValueChanged += new EventHandler(_Span_ValueChanged);
		}

		/// <summary>
		/// Writes each new span value to the console.
		/// </summary>
		void _Span_ValueChanged(object sender, EventArgs e)
		{
			Console.WriteLine(_Span.Value);
		}

		/// <summary>
		/// Writes each new span maximum to the console.
		/// </summary>
		void _Span_MaxValueChanged(object sender, EventArgs e)
		{
			Console.WriteLine(_Span.MaxValue);
		}

		/// <summary>
		/// Center frequency is adjusted first, then span is clamped, and finally the IF path is
		/// chosen from the resulting span.
		/// </summary>
		public override void FirstChange()
		{
			base.FirstChange();

			FreqAdjUtilities.AdjustCenterFreq(_CenterFrequency, _Span, _ActiveIFDB);

			// Special Case
			// Force value to correspond to max IFBw allowed with hardware averaging
			if ((HwAvgUtilities.IsHwAvgOn(_data) && _HwAvg.Enabled && _DigitalIFBwAuto.Value))
			{
				// Works out the IF BW this span would need and the sample rate that IF BW implies.
				// If that rate fails the HW averaging condition, span is reduced to the IF BW of
				// the maximum HW-averaging sample rate.
				double tempIFBw = SpecStateHelpers.GetIFBwFromSpan(_data, _Span.Value);
				double tempSampleRate = IFBwUtilities.GetSampleRateFromIFBW(_ActiveIFDB, tempIFBw);
				if (!HwAvgUtilities.CheckHwAvgSampleRateCondition(_data, tempSampleRate))
				{
					double qwSampleRate = _ActiveIFDB.GetMaxHwAvgSampleRate();

					var qwIFBw = IFBwUtilities.GetIFBwFromSampleRate(_ActiveIFDB, qwSampleRate);
					_Span.Value = (double)qwIFBw;
				}
			}
			else if (!_DigitalIFBwAuto.Value && _Span.Value > _DigitalIFBw.Value) // Does not match the above case
				_Span.Value = _DigitalIFBw.Value;

			// The IF path is chosen from the final span value, after both clamps above.
			var sRetDatValue = _ActiveIFDB.GetIfPathFromBw(_Span.Value);
			_ifPathSelection.Value = sRetDatValue;
		}

		/// <summary>
		/// Maximum values for span and used span are refreshed before base.Adjust. Center/span
		/// adjustment runs even when no instigator is named.
		/// </summary>
		public override void Adjust()
		{
			InfoBwUtils.AdjustMaxValue(_Span, _ActiveIFDB);
            InfoBwUtils.AdjustMaxValue(_UsedSpan, _ActiveIFDB);
			base.Adjust(); //Adjust active capability and max value. Must be before check SPAN value.

			#region always adjust for center/span
			FreqAdjUtilities.AdjustSpan(_Span, _CenterFrequency, _ActiveIFDB);
			#endregion

			if (this._dependencyResolver.Instigator == null)
			{
				return;
			}
			string objName = this._dependencyResolver.Instigator.Name;

			#region case: _extDifInstigator
			// Only external-DIF instigators reach this block. Entering a DIF path sets both span
			// and its default to the maximum. Any other path restores the IFIO default, and the
			// span value is reset only when the previous path was a DIF path.
			if (_extDifInstigators.Contains(objName))
			{
				var ifPathSelValue = (IFPathSelection)_ifPathSelection.Value;
				var ifPathSelPrevious = (IFPathSelection)_ifPathSelection.PreviousValue;
				if (ifPathSelValue == IFPathSelection.IF_DIF || ifPathSelValue == IFPathSelection.IF_DIF_HZL)
				{//it is now ExtDif
					_Span.Value = _Span.MaxValue;
					_Span.DefaultValue = _Span.MaxValue;
				}
				else
				{//it's not ExtDif; reset to default span in IFIO
					if (_Span.DefaultValue != _DefaultSpan)
					{
						_Span.DefaultValue = _DefaultSpan;
					}
					if (ifPathSelPrevious == IFPathSelection.IF_DIF || ifPathSelPrevious == IFPathSelection.IF_DIF_HZL)
					{
						_Span.Value = _DefaultSpan;
					}
				}
			}
			double m_Span = _Span.Value;
			//Make sure set span meets hardware requirements
			_Span.Value = m_Span;
			#endregion
		}
		/// <summary>
		/// Clamps span up to the current path's "MinIFBw" entry. When that entry is null, 1 is used
		/// as the floor.
		/// </summary>
		private void CheckMinIFBw()
		{
			double defaultMinIFBw = 1;
			if (_ActiveIFDB.CurrentPath["MinIFBw"] != null)
			{
				defaultMinIFBw = (double)_ActiveIFDB.CurrentPath["MinIFBw"];
			}
			if (_Span.Value < defaultMinIFBw)
			{
				_Span.Value = defaultMinIFBw;
			}
		}
	}

	/// <summary>
	/// Derives the sample rate from the IF BW that a settings preview reports, and keeps the rate's
	/// maximum in step with the active IF database.
	/// </summary>
	public class SampleRateDepInfo : DataObjDepInfo
	{
		private IFrequencyParameter _SampleRate;
		private IFrequencyParameter _IFBW;

		private ActiveIFDatabase _ActiveIFDB;

		private static Type[] _superiors = new Type[]
		{																
			typeof(IFBwDepInfo),
			typeof(IFPathSelectionDepInfo),
		};

		public SampleRateDepInfo(IDataDictionary data)
			: base(data.SafeGet<IFrequencyParameter>("SPEC_SampleRate"), data, _superiors)
		{
			_SampleRate = _externalObj as IFrequencyParameter;
			_IFBW = data.SafeGet<IFrequencyParameter>("SPEC_Pre-FFT BW");
			_ActiveIFDB = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
		}

		public override void Adjust()
		{
			if (this._dependencyResolver.Instigator == null)
			{
				return;
			}

			// The maximum is written only when it differs, which avoids a needless change to the
			// parameter.
			double maxSampleRate = _ActiveIFDB.GetMaxSampleRate();
			if(maxSampleRate != _SampleRate.MaxValue)
			{
				_SampleRate.MaxValue = maxSampleRate;
			}

			// Because LBW ifio requires sample rate to be set small then ifbw during ifio switch
			// we have to pass ifbw to DoPreviewSettings to get the correct data 
			Agilent.SAPhysics.SweptBuckets.CompleteEventArgs retData = SpecStateHelpers.DoPreviewSettings(_data, _IFBW.Value);
			var actualIFBW = retData.ActualIFBW;
			// Uses the actual IF BW from the preview rather than the requested value, so the
			// sample rate matches what the hardware settings produce.
			_SampleRate.Value = (double)IFBwUtilities.GetSampleRateFromIFBW(_ActiveIFDB, actualIFBW); ;
		}
	}
}
