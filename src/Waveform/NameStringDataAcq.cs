/*
 * Collects string constants that name data-acquisition values by WAV_-prefixed key, so code can
 * refer to a constant instead of repeating the literal. Because the fields are const, their text
 * is compiled into each place that uses them, so changing a value means rebuilding those callers.
 */
namespace BriroDor.Measurements.Waveform {
	using System;
	using System.ComponentModel;
	
	[DesignerCategory("")]
	public class NameStringDataAcq {
		public const String AdcDitherState    = "WAV_AdcDither";
		public const String AdcDitherAuto     = "WAV_AdcDitherAuto";
		public const String AdcCorrectionState  = "WAV_AdcCorrectionState";
		public const String UsedAcqPoints = "WAV_ActualAcqPoints";
		public const String BSize         = "WAV_BSize";
		public const String MaxCurPwr         = "WAV_MaxCurPwr";
		public const String MinCurPwr         = "WAV_MinCUrPwr";
		public const String MeanPwr      = "WAV_MeanPwr";
		public const String MeanCurrentPwr      = "WAV_MeanCurrentPwr";
		public const String PeakToMean		   = "WAV_PeakToMean";
		public const String MaxCurrentIQPwr		   = "WAV_MaxCurrentIQPwr";
		public const String MinCurrentIQPwr		   = "WAV_MinCurrentIQPwr";
		public const String VideoDecimation = "WAV_VideoDecimation";
		public const String VideoDecimationOnOff = "WAV_VideoDecimationOnOff";
		public const String TriggerInterpolateBwcc = "WAV_TriggerInterpolateBwcc";
		public const String TriggerErrorOffset = "WAV_TriggerErrorOffset";
		public const String IsSettingUp = "WAV_IsSettingUp";
		public const String LoMode = "WAV_LoMode";
	}
}
