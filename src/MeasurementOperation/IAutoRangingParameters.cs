using System;
using System.Linq;
using BriroDor.MAC;
using BriroDor.MAC.MiscEnums;
using BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.MeasurementOperation
{
	/// <summary>
	/// All the paramters for AutoRanging public interface IAutoRangingParameters
	/// </summary>
	public interface IAutoRangingParameters
	{
		/// <summary>
		/// The acquisition delivers either IQ pairs or swept buckets, and this property selects
		/// which.
		/// </summary>
		AcquisitionDataType AcqDataType
		{
			get;
			set;
		}

		/// <summary>
		/// The type of search done for power (Peak or Average used for both ADCClip and TOI)
		/// </summary>
		PowerSearchModeType PowerSearchMode
		{
			// One search mode serves both ADC clip and TOI ranging. Changing it affects whichever
			// AttenRangeType is active.
			get;
			set;
		}

		/// <summary>
		/// Center frequency
		/// </summary>
		double CenterFrequency
		{
			// GeneralSetup on IAutoRanging also receives a center frequency. This value must be
			// set before that call.
			get;
			set;
		}

		/// <summary>
		/// User or Measured (from input signal) Peak To Mean
		/// </summary>
		PeakToMeanType PeakToMeanMode
		{
			get;
			set;
		}

		/// <summary>
		/// Peak To Mean - What peak value to mean value is set for the measurement the signal - This value will be adjusted - retrieve it from this method later for useage by task applications only
		/// </summary>
		double PeakToMeanRatio
		{
			// Ranging may overwrite the value written here. Read it back after execution instead
			// of assuming the input survives.
			get;
			set;
		}

		/// <summary>
		/// User supplied expected level of the signal to be measured at the mixer input based on a TOI Specification
		/// </summary>
		double MixerInputLevel
		{
			get;
			set;
		}

		/// <summary>
		/// Info Bw in Analysis Modes
		/// </summary>
		double InfoBw
		{
			get;
			set;
		}

		/// <summary>
		/// Dither To Set - Also Known as Random Noise ON/OFF
		/// </summary>
		bool IsDitherOn
		{
			get;
			set;
		}

		/// <summary>
		/// External Attenuation Used by tests to simulate an external attenuation (Should be = External Loss + D/C Impedance + Cable Loss)
		/// </summary>
		double ExtAttenValue
		{
			// Expected to equal external loss plus D/C impedance plus cable loss. For example, 6 +
			// 0 + 1.5 gives 7.5.
			get;
			set;
		}

		/// <summary>
		/// The Type of Auto Ranging being done - Meaning measurement specifications to use for level to set at mixer
		/// </summary>
		AttenRangeType AttenRangeType
		{
			get;
			set;
		}

		/// <summary>
		/// Whether If gain should be switched.IF gain is automatically determined in MEAS_InputGainIsHigh.
		/// But a firmware fixed error might happen, so IF gain should always be switched in Preselected Sweep Mode to 
		/// avoid the error.
		/// </summary>
		bool IfGainHigh
		{
			// Keep this switched in Preselected Sweep Mode even when the automatic determination
			// would leave it alone.
			get;
			set;
		}
		/// <summary>
		/// Control Power Ranging Modes - 
		/// </summary>
		PowerRangingMode PowerRangingMode
		{
			get;
			set;
		}

		/// <summary>
		/// the span (in Hz) input by user
		/// </summary>
		double Span
		{
			get;
			set;
		}
		/// <summary>
		/// resolution bandwidth (in Hz)
		/// </summary>
		double Rbw
		{
			get;
			set;
		}
		/// <summary>
		/// video bandwidth (in Hz)
		/// </summary>
		double Vbw
		{
			get;
			set;
		}
		/// <summary>
		/// sweep time (in s)
		/// </summary>
		double SweepTime
		{
			get;
			set;
		}
		/// <summary>
		/// detector mode
		/// </summary>
		DetectorMode DetectorMode
		{
			get;
			set;
		}

		/// <summary>
		/// if the platform supports sweeping
		/// </summary>
		bool PlatformCanSweep
		{
			// This is read-only because sweep capability belongs to the platform and cannot be set
			// per measurement.
			get;
		}

		/// <summary>
		/// IF BW
		/// </summary>
		double IfBw
		{
			get;
			set;
		}
		/// <summary>
		/// IF type
		/// </summary>
		IFAutomationType IfTypeAuto
		{
			get;
			set;
		}

		/// <summary>
		/// Get Active Acq Engine
		/// </summary>
		/// <returns></returns>
		IMacSyncEngine GetActiveAcqEngine();

		/// <summary>
		/// Acquisition time of the ADC
		/// </summary>
		double AcquisitionTime
		{
			get;
			set;
		}

		/// <summary>
		/// Video Decimation Factor
		/// </summary>
		int VideoDecimation
		{
			get;
			set;
		}
		
		/// <summary>
		/// Is this a postCapture part-time analysis
		/// </summary>
		bool IsPartialCalc { get; set; }

		/// <summary>
		/// Start offset of the post capture analysis segment
		/// </summary>
		double PartialCalcOffsetInSec { get; set; }

		/// <summary>
		/// Length of the post capture analysis segment
		/// </summary>
		double PartialCalcLengthInSec { get; set; }
	}
}
