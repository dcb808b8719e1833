using System.ComponentModel;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Wimax
{
	/// <summary>
	/// Names of data objects (parameters, parameter arrays, traces, trace arrays,
	/// UI components and other misc.) that are specific to the WIMAX Measurement.
	/// </summary>
	[DesignerCategory("")]
	public class NameStringDemodWMAN
	{
		// Wimax parameters and parameter arrays
		/// <summary>
		///		See <see cref="IFrequencyParameter"/>
		/// </summary>
		public static readonly string BW = "DemodWMANBW";
		/// <summary>
		/// Ratio that ties the analysis span to BW; BWRatioAuto decides whether it is set by the
		/// resolver or left to the user.
		/// </summary>
		public static readonly string BWRatio = "DemodWMANBWRatio";
		/// <summary>
		///		See <see cref="IBooleanParameter"/>
		/// </summary>
		public static readonly string BWRatioAuto = "DemodWMANBWRatioAuto";
		/// <summary>
		///		See <see cref="IEnumParameter"/>
		/// </summary>
		public static readonly string DataModFmt = "DemodWMANDataModFmt";
		/// <summary>
		///		See <see cref="IEnumParameter"/>
		/// </summary>
		public static readonly string DataModSel = "DemodWMANDataModSel";
		/// <summary>
		///		See <see cref="IEnumParameter"/>
		/// </summary>
		public static readonly string EqTraining = "DemodWMANEqTraining";
		/// <summary>
		///		See <see cref="IEnumParameter"/>
		/// </summary>
		public static readonly string GuardInt = "DemodWMANGuardInt";
		/// <summary>
		/// Length of the measured region; the display resources give it a frames suffix.
		/// </summary>
		public static readonly string MeasInterval = "DemodWMANMeasInt";
		/// <summary>
		///		See <see cref="IFrequencyParameter"/>
		/// </summary>
		public static readonly string MeasOffset = "DemodWMANMeasOffset";
		/// <summary>
		///		See <see cref="IBooleanParameter"/>
		/// </summary>
		public static readonly string Normalize = "DemodWMANNormalize";
		/// <summary>
		///		See <see cref="IEnumParameter"/>
		/// </summary>
		public static readonly string PulseSrch = "DemodWMANPulseSrch";
		/// <summary>
		///		See <see cref="IEnumParameter"/>
		/// </summary>
		public static readonly string PresetToStandard = "DemodPresetToStandard";
		/// <summary>
		///		See <see cref="IEnumParameter"/>
		/// </summary>
		public static readonly string PresetView = "DemodOFDMPresetView";
		/// <summary>
		///		See <see cref="IIntegerParameter"/>
		/// </summary>
		public static readonly string ResLen = "DemodWMANResLen";
		/// <summary>
		///		See <see cref="IIntegerParameter"/>
		/// </summary>
		public static readonly string ResLenMax = "DemodWMANResLenMax";
		/// <summary>
		///		See <see cref="IEnumParameter"/>
		/// </summary>
		public static readonly string ResLenSel = "DemodWMANResLenSel";
		/// <summary>
		///		See <see cref="IIntegerParameter"/>
		/// </summary>
		public static readonly string SearchLen = "DemodWMANSrchLen";
		/// <summary>
		///		See <see cref="IEnumParameter"/>
		/// </summary>
		public static readonly string Std = "DemodWMANStd";
		/// <summary>
		///		See <see cref="IProgramFrequencyParameter"/>
		/// </summary>
		public static readonly string SubCarrierNum = "DemodWMANSubcarNum";
		/// <summary>
		///		See <see cref="IEnumParameter"/>
		/// </summary>
		public static readonly string SubCarrierSet = "DemodWMANSubcarSel";
		/// <summary>
		///		See <see cref="IEnumParameter"/>
		/// </summary>
		public static readonly string SubchanIdx = "DemodWMANSubchanIdx";
		/// <summary>
		///		See <see cref="IIntegerParameter"/>
		/// </summary>
		public static readonly string SymbolTimeAdjust = "DemodWMANSymTimeAdjust";
		/// <summary>
		///		See <see cref="IEnumParameter"/>
		/// </summary>
		public static readonly string PilotTrackAmpl = "DemodWMANTrkAmp";
		/// <summary>
		///		See <see cref="IEnumParameter"/>
		/// </summary>
		public static readonly string PilotTrackPhase = "DemodWMANTrkPhase";
		/// <summary>
		///		See <see cref="IEnumParameter"/>
		/// </summary>
		public static readonly string PilotTrackTiming = "DemodWMANTrkTiming";

		/// <summary>
		/// Selected standard bandwidth; BW is derived from it together with Std, and touching it
		/// forces BW to be recomputed.
		/// </summary>
		public static readonly string StandardBw = "StandardBw";

	}
}
