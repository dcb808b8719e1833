/*
 * Collects the string keys that name the complex spectrum data-capture values, such as capture
 * time, sample rate, decimation, ADC dither and LO mode. They are public constants on a class with
 * no instance state. Every key except AcqCombined carries the SPEC_ prefix.
 */
namespace BriroDor.Measurements.ComplexSpectrum
{
	using System.ComponentModel;

	using BriroDor.Data;
	using BriroDor.InstInterfaces;

	[DesignerCategory("")]
	public class NameStringDataAcq
	{
		#region accessing Data Capture values
		/// <summary>
		/// Because these are const, each value is compiled into every assembly that references it,
		/// so an edit here only takes effect there after those assemblies are rebuilt.
		/// </summary>
		public const string ActualAcqPoints 					= "SPEC_ActualAcqPoints";
		public const string CaptureTime 						= "SPEC_SweepTime";
		/// <summary>
		/// Uses a different string from CaptureTime, so the two keys name separate entries.
		/// </summary>
		public const string Used_CaptureTime 					= "SPEC_Used_SweepTime";
		public const string CaptureTimeHasChanged 				= "SPEC_CaptureTimeHasChanged";
		public const string AcqCombined  						= "AcqCombined";
		public const string AdcDitherState 						= "SPEC_AdcDitherState";
		public const string AdcDitherAuto						= "SPEC_AdcDitherAuto";
		public const string AdcCorrectionState				    = "SPEC_AdcCorrectionState";
		public const string Decimation 							= "SPEC_Decimation";
		public const string DecimationAutoMan					= "SPEC_DecimationAutoMan";
		public const string MinPointsPerRbw 					= "SPEC_MinPnts/Rbw";
		public const string SampleRate 							= "SPEC_SampleRate";
		public const string ActualSampleRate 					= "SPEC_ActualSampleRate";
		public const string SampleInterval 						= "SPEC_SampleInterval";
		public const string TriggerErrorOffset					= "SPEC_TriggerErrorOffset";
		public const string MaxCurrentFftPwr	                = "SPEC_MaxCurrentFftPwr";
		public const string MaxCurrentIQPwr	                    = "SPEC_MaxCurrentIQPwr";
		public const string PhysicsSourceLocationType	        = "SPEC_PhysicsSourceLocationType";
		public const string PhysicsSourceLocation				= "SPEC_PhysicsSourceLocation";
		public const string SignalInput							= "SPEC_SignalInput";
		public const string PhysicsDataSourceSimulationType		= "SPEC_PhysicsDataSourceSimulationType";
		public const string IsSettingUp               			= "SPEC_IsSettingUp";
		public const string LoMode                  			= "SPEC_LoMode";
		public const string DeferRestart						= "SPEC_DeferRestart";
		public const string MemoryRestrictionOccurred			= "SPEC_MemoryRestrictionOccurred";

		#endregion
	}
}
