/*
 * Collects the string constants that name LTE-Advanced EVM parameters, dependent-information
 * entries, engine output keys and traces. It holds no logic. Most members are compile-time
 * constants, a few are static readonly strings, and one is a fixed array of five parameter-set
 * names. Code that stores or looks up an entry by one of these names must use the exact literal,
 * so editing a value changes the key that all such code sees.
 */
using System;
using BriroDor.Measurements.VSA;

namespace BriroDor.Measurements.LteAdvEvm
{
	public class LteAdvEvmNameStrings
	{
		public const string LteAdvParamSetName = "LteAdvParamSetName";

		/// <summary>
		/// Index n holds "LteAdvParamSet" followed by n, so the valid indices 0 to 4 give
		/// "LteAdvParamSet0" to "LteAdvParamSet4".
		/// </summary>
		public static readonly string[] LteAdvParamSet = {
			"LteAdvParamSet0",
			"LteAdvParamSet1",
			"LteAdvParamSet2",
			"LteAdvParamSet3",
			"LteAdvParamSet4"
		};

		/// <summary>
		/// Unlike most values here, these two contain spaces and a slash, and a lookup must match
		/// them character for character.
		/// </summary>
		public const string LteAdvAverageNumber = "Lte Adv Avg/Hold Number";

		public const string LteAdvAverageState = "Lte Adv Avg/Hold State";

		/// <summary>
		/// The value carries an "Evm" prefix that the identifier lacks, so searching by value and
		/// searching by identifier find different text.
		/// </summary>
		public const string CopyToComponentCarrier = "EvmCopyToComponentCarrier";

		public const string MirrorSpectrum = "MirrorSpectrum";
        public const string FixedEQMode = "FixedEQMode";

		public const string SammGeneralCategoryEnable = "LteAdvEvmSammGeneralCategoryEnable";

		public const string SammGeneralMeasEnable = "LteAdvEvmSammGeneralMeasEnable";

		public const string DlResultSelectionArray = "LteAdvEvmDlResultSelectionArray";

		public const string UlResultSelectionArray = "LteAdvEvmUlResultSelectionArray";

		public const string ProgressPercentage = "LteAdvEvmProgressPercentage";

		public const string NumberOfAverages = "LteAdvEvmNumberOfAverages";

		public const string EvmSelectedComponentCarrier = "LteAdvEvmSelectedComponentCarrier";

		public const string AvgType = "LteAdvEvmAvgType";

		public const string AvgEnable = "LteAdvEvmAvgEnable";
        
		public const string AvgMode = "LteAdvEvmAvgMode";

		public const string IsSimulatingVsa = "IsSimulatingVsa";

        public const string IsRangeInDbmTouched = "IsRangeInDbmTouched";

		// dependent information for trace

		public const string TraceNameDepInfo = "TraceNameDepInfo";
		/// <summary>
		/// These four are static readonly rather than const, so they are read at runtime instead of
		/// being copied into compiled callers. They also cannot serve as switch case labels or
		/// attribute arguments. Their values end in "LteA", which the identifiers do not show.
		/// </summary>
		public static readonly string IfGainValue = "IfGainValueLteA";
		public static readonly string IfGainLevel = "IfGainLevelLteA";
		public static readonly string IfGainBwcc = "IfGainBwccLteA";
		public static readonly string IfGainAuto = "IfGainAutoLteA";

		public const string TraceSelectCCDepInfo = "TraceSelectCCDepInfo";
		public const string TraceSelectNameDepInfo = "TraceSelectNameDepInfo";
		public const string UplinkResultDepInfo = "UplinkResultDepInfo";
		public const string DownlinkResultDepInfo = "DownlinkResultDepInfo";

		public const string NumberOfComponentCarriersDepInfo = "NumberOfComponentCarriersDepInfo";
		public const string CcForAllTraces = "CcForAllTraces";

		public const string EvmSpanDepInfo = "EvmSpanDepInfo";

		public const string AutoRangeForCC = "Auto Range For CC";

		public const string CellIdModeDepInfo = "CellIdModeDepInfo";
        /// <summary>
        /// The identifier and its value both contain "Lengthd", and any lookup must use that
        /// spelling as written.
        /// </summary>
        public const string EqTrainingMovingAvgLengthdDepInfo = "EqTrainingMovingAvgLengthdDepInfo";
        public const string EqTrainingMovingAvgDepInfo = "EqTrainingMovingAvgDepInfo";

		public const string PuschHarqAckInfoSizeDepInfo = "PuschHarqAckInfoSizeDepInfo";
		public const string PuschRiInfoSizeDepInfo = "PuschRiInfoSizeDepInfo";
		public const string PuschCqiPmiInfoSizeDepInfo = "PuschCqiPmiInfoSizeDepInfo";
		public const string PucchHarqAckInfoSizeDepInfo = "PucchHarqAckInfoSizeDepInfo";
		public const string PucchCqiPmiInfoSizeDepInfo = "PucchCqiPmiInfoSizeDepInfo";

		/// <summary>
		/// Each Auto name pairs with the non-Auto name of the same prefix in the group above, for
		/// example PuschRiInfoSizeAutoDepInfo with PuschRiInfoSizeDepInfo.
		/// </summary>
		public const string PuschHarqAckInfoSizeAutoDepInfo = "PuschHarqAckInfoSizeAutoDepInfo";
		public const string PuschRiInfoSizeAutoDepInfo = "PuschRiInfoSizeAutoDepInfo";
		public const string PuschCqiPmiInfoSizeAutoDepInfo = "PuschCqiPmiInfoSizeAutoDepInfo";
		public const string PucchHarqAckInfoSizeAutoDepInfo = "PucchHarqAckInfoSizeAutoDepInfo";
		public const string PucchCqiPmiInfoSizeAutoDepInfo = "PucchCqiPmiInfoSizeAutoDepInfo";

		/// <summary>
		/// The cyclic-prefix and antenna-port groups follow the same pairing of a value name with
		/// its Auto counterpart.
		/// </summary>
		public const string CpLengthModeDepInfo = "CpLengthModeDepInfo";
		public const string CpLengthModeAutoDepInfo = "CpLengthModeAutoDepInfo";

		public const string AntennaPortDepInfo = "AntennaPortDepInfo";
		public const string AntennaPortAutoDepInfo = "AntennaPortAutoDepInfo";

		public const string LteAdvAcquisitionMode = "LteAdvAcquisitionMode";
		public const string LteAdvEvmAggregatedBW = "LteAdvEvmAggregatedBW";
		public const string LteAdvEvmAggregatedBWMode = "LteAdvEvmAggregatedBWMode";

		public const string IfPathSelectionScheme = "IfPathSelectionScheme";

		public const string ShowBWPanel = "ShowBWPanel";

		public const string ModeDemodLTEBW = "ModeDemodLTEBW";
		public const string MeasureCarrier = "MeasureCarrier";
		public const string NMeasureEnabled = "NMeasureEnabled";
		public const string NBIoTSammGeneralMeasEnable = "NBIoTSammGeneralMeasEnable";
		public const string BerResultSelectionArray = "BerResultSelectionArray";
		public const string ErrorStatus = "ErrorStatus";
		public const string NumComponentCarriersAtSetup = "NumComponentCarriersAtSetup";
		public const string TddConfigRelativeToComponentCarrier = "TddConfigRelativeToComponentCarrier";
		public const string DemodLTELinkType = "DemodLTELinkType";
		public const string DemodLTENumTxAntenna = "DemodLTENumTxAntenna";
		public const string DemodNBIoTNumNrsPorts = "DemodNBIoTNumNrsPorts";
		public const string DemodLTEHOMEnabled = "DemodLTEHOMEnabled";
		public const string DemodLTECpLengthMode = "DemodLTECpLengthMode";
		public const string DemodLTEUseRelPowerLvls = "DemodLTEUseRelPowerLvls";
		public const string DemodLTE_DL_Count = "DemodLTE_DL_Count";
		public const string DemodNBIoT_PRACH_Active = "DemodNBIoT_PRACH_Active";
		/// <summary>
		/// Here the values differ from the identifiers: LTEDlSyncType holds "DLSyncType" and
		/// LTEUlSyncType holds "ULSyncType".
		/// </summary>
		public const string LTEDlSyncType = "DLSyncType";
		public const string LTEUlSyncType = "ULSyncType";

		// engine output keys
		public const string lteAnalysisStartSlotIdx = "lteAnalysisStartSlotIdx";
		public const string fofdmPreDemodStart = "fofdmPreDemodStart";

		// trace names
		public const string FofdmErrVectVTrace = "fofdmErrVectV";
		public const string FofdmErrVectVTimeRmsTrace = "fofdmErrVectVTimeRms";
		public const string FofdmErrVectVSpectrumRmsTrace = "fofdmErrVectVSpectrumRms";
		public const string NbiotMeasDeRotIdftLayer0VTrace = "nbiotMeasDeRotIdftLayer0V";
		/// <summary>
		/// These two trace names contain spaces and end in the digit 1, which is part of the key.
		/// </summary>
		public const string DemodDerotatedMeasTrace1 = "Demod Derotated IQ Meas1";
		public const string DemodDerotatedRefTrace1 = "Demod Derotated IQ Ref1";
    }
}
