/*
 * Holds the settings for an auto-ranging acquisition and picks which of two acquisition engines,
 * IQ or swept, should run it. The platform database supplies the maximum IF bandwidth and whether
 * the LO can sweep. IfBw is clamped to that maximum, and on hardware that cannot sweep the data
 * type stays IQPairs. The constructor fills every setting with a default. GetActiveAcqEngine then
 * returns the engine that matches the current data type.
 */
using System;

using System.Collections;


using BriroDor.InstInterfaces;

using BriroDor.MAC;

using BriroDor.MAC.MiscEnums;

using BriroDor.Utils;

using Keysight.SA.Data;

using BriroDor.Types;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.MeasurementOperation
{
	internal class AutoRangingParameters : IAutoRangingParameters
	{
		private readonly IMacSyncEngine _iqAcqEngine;
		private readonly IMacSyncEngine _sweepAcqEngine;
		private readonly double _maxIFBW;
		private readonly bool _platformCanSweep;
		private AcquisitionDataType _acqDataType;
		private double _ifBW;

		public AcquisitionDataType AcqDataType
		{
			get { return _acqDataType; }
			// On hardware that cannot sweep, assignments are silently ignored, so the value stays
			// IQPairs.
			set
			{
				if (_platformCanSweep)
					_acqDataType = value;
				// Disable sweeping mode setting in non-sweeping HW.
				// Just keep it in IQ format.
			}
		}
		public PowerSearchModeType PowerSearchMode { get; set; }
		public double CenterFrequency { get; set; }
		public PeakToMeanType PeakToMeanMode { get; set; }
		public double PeakToMeanRatio { get; set; }
		public double MixerInputLevel { get; set; }
		public double InfoBw { get; set; }
		public bool IsDitherOn { get; set; }
		public double ExtAttenValue { get; set; }
		public AttenRangeType AttenRangeType { get; set; }
		public bool IfGainHigh { get; set; }
		public PowerRangingMode PowerRangingMode { get; set; }


		public double Span { get; set; }
		public double Rbw { get; set; }
		public double Vbw { get; set; }
		public double SweepTime { get; set; }
		public PhysicsEnums.DetectorMode DetectorMode { get; set; }
		public bool PlatformCanSweep { get { return _platformCanSweep; } }
		public double IfBw
		{
			get
			{
				return _ifBW;
			}
			set
			{
				
           // For example, with a MaxIFBW of 40 MHz, setting 160 MHz stores 40 MHz.
           _ifBW = Math.Min(value, _maxIFBW);

			}
		}
		public IFAutomationType IfTypeAuto { get; set; }
		public double AcquisitionTime { get; set; }
		public int VideoDecimation { get; set; }
		public bool IsPartialCalc { get; set; }
		public double PartialCalcOffsetInSec { get; set; }
		public double PartialCalcLengthInSec { get; set; }

		public AutoRangingParameters(Hashtable platformDB, IMacSyncEngine iqAcqEngine, IMacSyncEngine sweepAcqEngine)
		{
			_iqAcqEngine = iqAcqEngine;
			_sweepAcqEngine = sweepAcqEngine;
			// Both values must be read before Initialize, which uses _maxIFBW for Span and InfoBw.
			_maxIFBW = platformDB.SafeGet<double>("MaxIFBW");
			_platformCanSweep = platformDB.SafeGet<bool>("LOCanSweep");
			Initialize();
		}
		private void Initialize()
		{
			// Assigns the field directly and so skips the sweep check in the AcqDataType setter.
			_acqDataType = AcquisitionDataType.IQPairs;
			PowerSearchMode = PowerSearchModeType.modeAVG;
			AttenRangeType = AttenRangeType.TOI;
			IfGainHigh = false;
			PowerRangingMode = PowerRangingMode.modes_gtoi_minnoise;
			CenterFrequency = 1000000000.0;
			PeakToMeanMode = PeakToMeanType.Measured;
			PeakToMeanRatio = 10.0;
			MixerInputLevel = -10.0;
			IsDitherOn = false;
			ExtAttenValue = 0.0;
			Span = _maxIFBW;
			Rbw = 8000000.0;
			Vbw = 50000000.0;
			SweepTime = 0.025;
			DetectorMode = PhysicsEnums.DetectorMode.modes_gtod_Average;
			InfoBw = _maxIFBW;
			IfTypeAuto = IFAutomationType.modes_ifauto_off;
			AcquisitionTime = 0.025;
			VideoDecimation = 1;
			IsPartialCalc = false;
			PartialCalcOffsetInSec = 0;
			PartialCalcLengthInSec = 0;
		}
		/// <summary>
		/// Picks the engine for the current data type; any other value triggers a debug assertion
		/// and returns null.
		/// </summary>
		public IMacSyncEngine GetActiveAcqEngine()
		{
			switch (AcqDataType)
			{
				case AcquisitionDataType.IQPairs: return _iqAcqEngine;
				case AcquisitionDataType.SweptBuckets:
					AssertUtil.DebugAssert("AutoRangingParameters.GetActiveAcqEngine", _platformCanSweep, "Program error. On non-sweeping HW, AcqDataType must always be IQPairs.");
					return _sweepAcqEngine;
				default: AssertUtil.DebugAssert("AutoRangingParameters.GetActiveAcqEngine", false, AcqDataType + " is not supported.");
					return null;
			}
		}
	}
}
