/*
 * Holds the string keys under which the combined GSM measurement's settings, results and view
 * state are stored and looked up, such as NameStrings.FreqIndex, which CalcStateFactory uses. Keys
 * ending in an underscore are prefixes of the form the numeric-suffix SCPI delegates complete with
 * an index, so with suffix 3 "PvT UpperAbsStartArray_" would read "PvT UpperAbsStartArray_2". Many
 * values differ from their constant names, so a key seen at run time has to be matched by value,
 * not by constant name.
 */
using System;

namespace BriroDor.Measurements.CombinedGsm
{
    public class NameStrings
    {
        /// <summary>
        /// For these three the value equals the name, and the NameStringDepInfo counterparts add a
        /// DepInfo ending.
        /// </summary>
        public const String AverageDemodNumber         = "AverageDemodNumber";
        public const String AverageOrfsNumber          = "AverageOrfsNumber";
        public const String AveragePvTNumber           = "AveragePvTNumber";

        /// <summary>
        /// These two values carry an "EEVM " prefix instead of the Edge prefix in their names.
        /// </summary>
        public const String EdgeDroopComp              = "EEVM DroopComp";
        public const String EdgePolarModAlign          = "EEVM PolarModAlign";

        /// <summary>
        /// Every value in this group starts with "ORFS " and a space. For OrfsMeasType and
        /// OrfsFilterType, the Orfs in the name becomes that prefix, so OrfsMeasType reads "ORFS
        /// MeasType".
        /// </summary>
        public const String OrfsMeasType               = "ORFS MeasType";
        public const String OrfsFilterType             = "ORFS FilterType";
        public const String FastAverage                = "ORFS FastAverage";
        public const String ModAverageMethod           = "ORFS ModAverageMethod";
        public const String ModAverageMethodLogBts     = "ORFS ModAverageMethodLogBts";
        public const String ModAverageMethodLogMs      = "ORFS ModAverageMethodLogMs";

        /// <summary>
        /// HarmonicsFreqListSCPI and HarmonicsFreqListActual are separate keys, so a list stored
        /// under one leaves the other unchanged.
        /// </summary>
        public const String ZeroSpanState              = "ZeroSpanState";
        public const String HarmonicsState             = "HarmonicsState";
        public const String EnabledHarmonics           = "EnabledHarmonics";
        public const String NumOfHarmonics             = "NumOfHarmonics";
        public const String HarmonicsInterval          = "HarmonicsInterval";
        public const String HarmonicsFreqListSCPI      = "HarmonicsFreqListSCPI";
        public const String HarmonicsFreqListActual    = "HarmonicsFreqListActual";

        /// <summary>
        /// NumOfBursts and NumOfContBursts are separate counts, each stored under its own name.
        /// </summary>
        public const String MeasCycleTime              = "MeasCycleTime";  //MS
        public const String NumOfBursts                = "NumOfBursts";
        public const String NumOfContBursts            = "NumOfContBursts";
        public const String MeasOffset                 = "MeasOffset";
        public const String BurstInterval              = "BurstInterval";

        /// <summary>
        /// Bebop and ORFS test keys each come as a state and a bitmap, and only the PvT group also
        /// has backup entries.
        /// </summary>
        public const String BebopTestState             = "BebopTestState";
        public const String BebopTestBitmap            = "BebopTestBitmap";

        /// <summary>
        /// The two bitmap constants keep an "Array" ending in their values that their names lack,
        /// so PvtTestBitmap reads the key "PvtTestBitmapArray".
        /// </summary>
        public const String PvtTestState               = "PvtTestState";
        public const String PvtSecondaryState          = "PvtSecondaryState";
        public const String PvtTestBitmap              = "PvtTestBitmapArray";
        public const String PvtTestStateBackup         = "PvtTestStateBackup";
        public const String PvtTestBitmapBackup        = "PvtTestBitmapBackupArray";

        public const String OrfsTestState              = "OrfsTestState";
        public const String OrfsTestBitmap             = "OrfsTestBitmap";

        /// <summary>
        /// Keys paired with NameStringDepInfo.UseEattnDepInfo, EattnOffsetDepInfo and
        /// EattnRecoveryDepInfo.
        /// </summary>
        public const String UseEattn                   = "UseEattn";
        public const String EattnOffset                = "EattnOffset";
        public const String EattnRecovery              = "EattnRecovery";
        /// <summary>
        /// Selection arrays for four result groups, whose dependency info keys are the same names
        /// with a DepInfo ending.
        /// </summary>
        public const String PferMeasSelArray           = "PferMeasSelArray";
        public const String EdgeMeasSelArray           = "EdgeMeasSelArray";
        public const String OrfsMeasSelArray           = "OrfsMeasSelArray";
        public const String PvtMeasSelArray            = "PvtMeasSelArray";

        /// <summary>
        /// The sweep array keys here have no trailing underscore, so each names one whole array
        /// rather than a prefix.
        /// </summary>
        public const String NumOfSweep                 = "NumOfSweep";
        /// <summary>
        /// CalcStateFactory creates this key as an integer from 1 to 8 that defaults to 1, behind
        /// :CALCulate:CGSM:PVTime:MASK:SELect.
        /// </summary>
        public const String FreqIndex                  = "FreqIndex";
        public const String SweepStateArray            = "SweepStateArray";
        public const String SweepFreqArray             = "SweepFreqArray";

        public const String RadioFormat                = "RadioFormat";
        /// <summary>
        /// Both gate keys begin with "HwList", which the constant names leave out.
        /// </summary>
        public const String GateSource                 = "HwListGateSource";
        public const String GateRecovery               = "HwListGateRecovery";
        public const String PresetMask                 = "PresetMask";

        public const String PvtAverageType             = "PvtAverageType";
        /// <summary>
        /// PvT region keys start with "PvT " and end in an underscore, the prefix form that the
        /// numeric-suffix delegates complete with an index.
        /// </summary>
        public const String RegionStateArray           = "PvT RegionStateArray_";
        public const String StartTimeArray             = "PvT StartTimeArray_";           //[us]
        public const String StopTimeArray              = "PvT StopTimeArray_";            //[us]

        //Region Limit Package
        public const String UpperFailConditionArray    = "PvT UpperFailConditionArray_";
        /// <summary>
        /// The upper and lower groups share the same seven field names and differ only in Upper or
        /// Lower after the "PvT " lead.
        /// </summary>
        public const String UpperAbsStartArray         = "PvT UpperAbsStartArray_";
        public const String UpperAbsStopAutoArray      = "PvT UpperAbsStopAutoArray_";
        public const String UpperAbsStopArray          = "PvT UpperAbsStopArray_";
        public const String UpperRelStartArray         = "PvT UpperRelStartArray_";
        public const String UpperRelStopAutoArray      = "PvT UpperRelStopAutoArray_";
        public const String UpperRelStopArray          = "PvT UpperRelStopArray_";

        public const String LowerFailConditionArray    = "PvT LowerFailConditionArray_";
        public const String LowerAbsStartArray         = "PvT LowerAbsStartArray_";
        public const String LowerAbsStopAutoArray      = "PvT LowerAbsStopAutoArray_";
        public const String LowerAbsStopArray          = "PvT LowerAbsStopArray_";
        public const String LowerRelStartArray         = "PvT LowerRelStartArray_";
        public const String LowerRelStopAutoArray      = "PvT LowerRelStopAutoArray_";
        public const String LowerRelStopArray          = "PvT LowerRelStopArray_";

        /// <summary>
        /// Counts kept beside the ORFS offset arrays below, under plain names with no prefix or
        /// underscore.
        /// </summary>
        public const String NumModOffsets              = "NumModOffsets";
        public const String NumTransOffsets            = "NumTransOffsets";

        //for Scpi Limit package
        public const String ModOffsIndexArray          = "ModOffsIndexArray_"; 
        /// <summary>
        /// Unlike the offset arrays below, these index prefixes carry no "ORFS " lead.
        /// </summary>
        public const String TransOffsIndexArray        = "TransOffsIndexArray_";

        /// <summary>
        /// Mod offset array prefixes. The Trans group below uses the same five field names with
        /// Trans in place of Mod.
        /// </summary>
        public const String ModFreqOffsArray           = "ORFS ModFreqOffsArray_";
        public const String ModStateArray              = "ORFS ModStateArray_";
        public const String ModResBwArray              = "ORFS ModResBwArray_";
        public const String ModRelLimitArray           = "ORFS ModRelLimitArray_";
        public const String ModAbsLimitArray           = "ORFS ModAbsLimitArray_";

        public const String TransFreqOffsArray         = "ORFS TransFreqOffsArray_";
        public const String TransStateArray            = "ORFS TransStateArray_";
        public const String TransResBwArray            = "ORFS TransResBwArray_";
        public const String TransRelLimitArray         = "ORFS TransRelLimitArray_";
        public const String TransAbsLimitArray         = "ORFS TransAbsLimitArray_";

        /// <summary>
        /// Marker band keys, with span, right and left stored as separate entries beside the
        /// function type.
        /// </summary>
        public const String MarkerFunctionType         = "MarkerFunctionType";
        public const String MarkerBandSpan             = "MarkerBandSpan";
        public const String MarkerBandRight            = "MarkerBandRight";
        public const String MarkerBandLeft             = "MarkerBandLeft";

        /// <summary>
        /// These keys use their plain names, and LoMode pairs with NameStringDepInfo.LoModeDepInfo.
        /// </summary>
        public const String ZeroSpanRefValue           = "ZeroSpanRefValue";
        public const String ZeroSpanScalePerDiv        = "ZeroSpanScalePerDiv";
        public const String DiagTrace                  = "DiagTrace";
        public const String PhysicsDataForSweep        = "PhysicsDataForSweep";
        public const String LoMode                     = "LoMode";

        //Results
        public const String ResultTraceArrayFloat      = "ResultTraceArrayFloat";
        /// <summary>
        /// RfEnvelopeTrace_ ends in an underscore like the other prefix keys, while
        /// RfEnvTraceLength, MaxRfEnvPower and YRefValue are single entries.
        /// </summary>
        public const String RfEnvelopeTrace            = "RfEnvelopeTrace_";
        public const String RfEnvTraceLength           = "RfEnvTraceLength";
        public const String MaxRfEnvPower              = "MaxRfEnvPower";
        public const String YRefValue                  = "YRefValue";

        //PFER
        public const String PferAvgRmsPhaseError       = "Average RMS Phase Error";
        /// <summary>
        /// PFER result keys are readable phrases with spaces and a slash, so they differ from their
        /// constant names; PferAvgIqOffset, for example, reads "Average I/Q Origin Offset".
        /// </summary>
        public const String PferAvgPeakPhaseError      = "Average Peak Phase Error";
        public const String PferAvgPeakPhaseErrSymbol  = "Average Peak Phase Error Symbol Position";
        public const String PferAvgFrequencyError      = "Average Frequency Error";
        public const String PferAvgIqOffset            = "Average I/Q Origin Offset";
        public const String PferAvgT0OffsetTime        = "Average T0 Offset";

        /// <summary>
        /// The Maximum group mirrors the Average group field by field, with "Maximum" in place of
        /// "Average".
        /// </summary>
        public const String PferMaxRmsPhaseError       = "Maximum RMS Phase Error";
        public const String PferMaxPeakPhaseError      = "Maximum Peak Phase Error";
        public const String PferMaxPeakPhaseErrSymbol  = "Maximum Peak Phase Error Symbol Position";
        public const String PferMaxFrequencyError      = "Maximum Frequency Error";
        public const String PferMaxIqOffset            = "Maximum I/Q Origin Offset";
        public const String PferMaxT0OffsetTime        = "Maximum T0 Offset";

        /// <summary>
        /// This value drops the Pfer from its name and reads just "TscAutoDetected".
        /// </summary>
        public const String PferTscAutoDetected        = "TscAutoDetected";

        //EDGE
        public const String EdgeEvm95th                = "EdgeEvm95th";
        /// <summary>
        /// EDGE result keys spell out their constant names. The Max entries sit beside each base
        /// value, and the Sym entries beside the peak, T0 offset and AMPM offset values.
        /// </summary>
        public const String EdgeEvmRms                 = "EdgeEvmRms";
        public const String EdgeEvmRmsMax              = "EdgeEvmRmsMax";
        public const String EdgeEvmPeak                = "EdgeEvmPeak";
        public const String EdgeEvmPeakMax             = "EdgeEvmPeakMax";
        public const String EdgeEvmPeakSym             = "EdgeEvmPeakSym";
        public const String EdgeMagErr                 = "EdgeMagErr";
        public const String EdgeMagErrMax              = "EdgeMagErrMax";
        public const String EdgeMagPeak                = "EdgeMagPeak";
        public const String EdgeMagPeakMax             = "EdgeMagPeakMax";
        public const String EdgePhaseErr               = "EdgePhaseErr";
        public const String EdgePhaseErrMax            = "EdgePhaseErrMax";
        public const String EdgePhasePeak              = "EdgePhasePeak";
        public const String EdgePhasePeakMax           = "EdgePhasePeakMax";
        public const String EdgeFreqErr                = "EdgeFreqErr";
        public const String EdgeFreqErrMax             = "EdgeFreqErrMax";
        public const String EdgeIqOffset               = "EdgeIqOffset";
        public const String EdgeAmpDroop               = "EdgeAmpDroop";
        public const String EdgeT0Offset               = "EdgeT0Offset";
        public const String EdgeAMPMOffset             = "EdgeAMPMOffset";
        public const String EdgeTsc                    = "EdgeTsc";
        public const String EdgeT0OffsetSym            = "EdgeT0OffsetSym";
        public const String EdgeAMPMOffsetSym          = "EdgeAMPMOffsetSym";


        // PVTime results
        public const String PvtGroupResult             = "PvtGroupResult_";
        /// <summary>
        /// PvT result keys end in an underscore like the other prefix keys, to be completed by
        /// appending an index.
        /// </summary>
        public const String PvtTestResult              = "PvtTestResult_";
        public const String EachOffsetSamples          = "EachOffsetSamples_";       // Use Eattn Comp Offset
        public const String FirstErrorPoint            = "FirstErrorPoint_";
        public const String FirstErrorTime             = "FirstErrorTime_";

        /// <summary>
        /// Prefixes for the PvT result trace and for the upper and lower limit mask traces.
        /// </summary>
        public const String PvTResultTrace             = "PvTResultTrace_";
        public const String UpperLimitMaskTrace        = "UpperLimitMaskTrace_";
        public const String LowerLimitMaskTrace        = "LowerLimitMaskTrace_";

        /// <summary>
        /// Power result prefixes for averaged power, current maximum and current minimum.
        /// </summary>
        public const String AveragedPwr                = "AveragedPwr_";
        public const String CurrentMaxPwr              = "CurrentMaxPwr_";
        public const String CurrentMinPwr              = "CurrentMinPwr_";

        /// <summary>
        /// ActualIFBW and ActualSampleInterval hold different values, "SampleInterval" and
        /// "ActualSampleInterval", so they name two separate entries.
        /// </summary>
        public const String ActualSampleInterval       = "ActualSampleInterval";    //use View for UI
        public const String ActualIFBW                 = "SampleInterval";          //when PVT is not current, it shows the actual value that PVT used lastly. But it's IF BW (it should be SampleInterval)
        public const String ActualNumOfSamples         = "ActualNumOfSamples";      //use View for UI

        /// <summary>
        /// Twelve result prefixes, one for each combination of Mod or Trans, Lower or Upper, and
        /// Rel, Abs or Delta.
        /// </summary>
        public const String MultiOffsetModLowerRelResults   = "MultiOffsetModLowerRelResults_";
        public const String MultiOffsetModLowerAbsResults   = "MultiOffsetModLowerAbsResults_";
        public const String MultiOffsetModLowerDeltaResults = "MultiOffsetModLowerDeltaResults_";
        public const String MultiOffsetModUpperRelResults   = "MultiOffsetModUpperRelResults_";
        public const String MultiOffsetModUpperAbsResults   = "MultiOffsetModUpperAbsResults_";
        public const String MultiOffsetModUpperDeltaResults = "MultiOffsetModUpperDeltaResults_";
        public const String MultiOffsetTransLowerRelResults   = "MultiOffsetTransLowerRelResults_";
        public const String MultiOffsetTransLowerAbsResults   = "MultiOffsetTransLowerAbsResults_";
        public const String MultiOffsetTransLowerDeltaResults = "MultiOffsetTransLowerDeltaResults_";
        public const String MultiOffsetTransUpperRelResults   = "MultiOffsetTransUpperRelResults_";
        public const String MultiOffsetTransUpperAbsResults   = "MultiOffsetTransUpperAbsResults_";
        public const String MultiOffsetTransUpperDeltaResults = "MultiOffsetTransUpperDeltaResults_";

        /// <summary>
        /// ZeroSpanTrace is a single entry, not a prefix.
        /// </summary>
        public const String ZeroSpanTrace              = "ZeroSpanTrace";
        public const String HarmonicsResults           = "HarmonicsResults"; //double Harmonic : mag[dBm], dBc after phase Noise

        // Result View state
        public  const String ViewSelect                = "Current View";
        public  const String InfoBw                    = "Cgsm InfoBw";
        public  const String ViewFreqIndex             = "ViewFreqIndex";
        public  const String ViewBurstIndex            = "ViewBurstIndex";
        public  const String ViewPvtTestResult         = "ViewPvtTestResult";
        public  const String View1stErrorTime          = "View1stErrorTime";
        public  const String ViewPvTNumOfSamples       = "ViewPvTNumOfSamples";
        public  const String ViewAveragedPwr           = "ViewAveragedPwr";
        public  const String ViewCurrentMaxPwr         = "ViewCurrentMaxPwr";
        public  const String ViewPvTOffset             = "ViewPvTOffset";
        public  const String ViewPvtTestBit            = "ViewPvtTestBit";
        public  const String ViewPferCatEnableArray    = "ViewPferCatEnableArray";
        public  const String ViewEdgeCatEnableArray    = "ViewEdgeCatEnableArray";
        public  const String ViewOrfsCatEnableArray    = "ViewOrfsCatEnableArray";
        /// <summary>
        /// The Trans counterpart below shares this prefix form but not the same spelling pattern,
        /// so derive keys from the constants rather than building them from text.
        /// </summary>
        public  const String ViewOrfsModEnableArray    = "ViewOrfsModEnableArray_";
        public  const String ViewOrfsTransEnableArray  = "ViewOrfsOransEnableArray_"; //Typo, keeping as is to maintain project compatibility
        public  const String ViewPvtCatEnableArray     = "ViewPvtCatEnableArray";
        public  const String ViewPvtEnableArray        = "ViewPvtEnableArray";
    }
}
