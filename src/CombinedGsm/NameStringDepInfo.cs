/*
 * Holds the string keys of dependency info entries for the combined GSM measurement, grouped as
 * averaging, ORFS, PvT test, region limit, offset limit, measurement selection, view and sweep
 * settings. Every value is its own constant name spelled out, so all keys here are distinct and
 * each can be traced back to its constant by text. They are written independently of the matching
 * NameStrings keys, which often differ, as "PvT RegionStateArray_" does from
 * "RegionStateArrayDepInfo".
 */
namespace BriroDor.Measurements.CombinedGsm
{
    public class NameStringDepInfo
    {
        #region Forced Back Door
        /// <summary>
        /// These are public const fields, so callers compile the text in, and a changed value takes
        /// effect in other assemblies only after they are rebuilt.
        /// </summary>
        public const string RadioDeviceDepInfo         = "RadioDeviceDepInfo";
        public const string PreselAdjustDepInfo        = "PreselAdjustDepInfo";
        public const string SignalInputDepInfo       = "SignalInputDepInfo";
        public const string InputCouplingDepInfo       = "InputCouplingDepInfo";

        public const string AverageStateDepInfo        = "AverageStateDepInfo";
        public const string AverageNumberDepInfo       = "AverageNumberDepInfo";
        public const string AverageModeDepInfo         = "AverageModeDepInfo";
        //tmf
        public const string AverageDemodNumberDepInfo =  "AverageDemodNumberDepInfo";
        /// <summary>
        /// These three pair by name with NameStrings.AverageDemodNumber, AverageOrfsNumber and
        /// AveragePvTNumber, and differ from them only by the DepInfo ending.
        /// </summary>
        public const string AverageOrfsNumberDepInfo  =  "AverageOrfsNumberDepInfo";
        public const string AveragePvTNumberDepInfo   =  "AveragePvTNumberDepInfo";

        /// <summary>
        /// ORFS setting keys, whose NameStrings counterparts carry an "ORFS " prefix that these do
        /// not.
        /// </summary>
        public const string OrfsMeasTypeDepInfo        = "OrfsMeasTypeDepInfo";
        public const string OrfsFilterTypeDepInfo      = "OrfsFilterTypeDepInfo";
        public const string FastAverageDepInfo         = "FastAverageDepInfo";
        public const string ModAverageMethodDepInfo    = "ModAverageMethodDepInfo";
        public const string ModAverageMethodLogBtsDepInfo = "ModAverageMethodLogBtsDepInfo";
        public const string ModAverageMethodLogMsDepInfo  = "ModAverageMethodLogMsDepInfo";

        public const string PvtAverageTypeDepInfo      = "PvtAverageTypeDepInfo";
        public const string RadioFormatDepInfo         = "RadioFormatDepInfo";
        /// <summary>
        /// The gate keys pair with NameStrings.GateSource and GateRecovery, whose values begin with
        /// "HwList" while these do not.
        /// </summary>
        public const string GateSourceDepInfo          = "GateSourceDepInfo";
        public const string GateRecoveryDepInfo        = "GateRecoveryDepInfo";

        public const string BebopTestStateDepInfo      = "BebopTestStateDepInfo";
        public const string BebopTestBitmapDepInfo     = "BebopTestBitmapDepInfo";

        /// <summary>
        /// The PvT test keys include backup entries for the state and the bitmap, and in
        /// NameStrings both bitmap keys end in "Array" while these do not.
        /// </summary>
        public const string PvtTestStateDepInfo        = "PvtTestStateDepInfo";
        public const string PvtSecondaryStateDepInfo   = "PvtSecondaryStateDepInfo";
        public const string PvtTestBitmapDepInfo       = "PvtTestBitmapDepInfo";
        public const string PvtTestStateBackupDepInfo  = "PvtTestStateBackupDepInfo";
        public const string PvtTestBitmapBackupDepInfo = "PvtTestBitmapBackupDepInfo";

        public const string OrfsTestStateDepInfo       = "OrfsTestStateDepInfo";
        public const string OrfsTestBitmapDepInfo      = "OrfsTestBitmapDepInfo";

        /// <summary>
        /// Keys paired with NameStrings.UseEattn, EattnOffset and EattnRecovery.
        /// </summary>
        public const string UseEattnDepInfo            = "UseEattnDepInfo";
        public const string EattnOffsetDepInfo         = "EattnOffsetDepInfo";
        public const string EattnRecoveryDepInfo       = "EattnRecoveryDepInfo";


        //Region Limit Package
        public const string RegionStateArrayDepInfo              = "RegionStateArrayDepInfo";
        /// <summary>
        /// Region limit keys name whole arrays with no trailing underscore. The NameStrings region
        /// keys, by contrast, end in one and fit the prefix-plus-index form that the numeric-suffix
        /// delegates build.
        /// </summary>
        public const string RegionStartTimeArrayDepInfo          = "RegionStartTimeArrayDepInfo";
        public const string RegionStopTimeArrayDepInfo           = "RegionStopTimeArrayDepInfo";

        /// <summary>
        /// Upper limit keys. The lower group below repeats the same seven names with Lower in place
        /// of Upper.
        /// </summary>
        public const string RegionUpperFailConditionArrayDepInfo = "RegionUpperFailConditionArrayDepInfo";
        public const string RegionUpperAbsStartArrayDepInfo      = "RegionUpperAbsStartArrayDepInfo";
        public const string RegionUpperAbsStopAutoArrayDepInfo   = "RegionUpperAbsStopAutoArrayDepInfo";
        public const string RegionUpperAbsStopArrayDepInfo       = "RegionUpperAbsStopArrayDepInfo";
        public const string RegionUpperRelStartArrayDepInfo      = "RegionUpperRelStartArrayDepInfo";
        public const string RegionUpperRelStopAutoArrayDepInfo   = "RegionUpperRelStopAutoArrayDepInfo";
        public const string RegionUpperRelStopArrayDepInfo       = "RegionUpperRelStopArrayDepInfo";

        public const string RegionLowerFailConditionArrayDepInfo = "RegionLowerFailConditionArrayDepInfo";
        public const string RegionLowerAbsStartArrayDepInfo      = "RegionLowerAbsStartArrayDepInfo";
        public const string RegionLowerAbsStopAutoArrayDepInfo   = "RegionLowerAbsStopAutoArrayDepInfo";
        public const string RegionLowerAbsStopArrayDepInfo       = "RegionLowerAbsStopArrayDepInfo";
        public const string RegionLowerRelStartArrayDepInfo      = "RegionLowerRelStartArrayDepInfo";
        public const string RegionLowerRelStopAutoArrayDepInfo   = "RegionLowerRelStopAutoArrayDepInfo";
        public const string RegionLowerRelStopArrayDepInfo       = "RegionLowerRelStopArrayDepInfo";

        /// <summary>
        /// One key for the package as a whole, alongside the per-array keys above.
        /// </summary>
        public const string RegionLimitPackageDepInfo            = "RegionLimitPackageDepInfo";

        //Orfs Limit Package
        public const string ModFreqOffsArrayDepInfo    = "ModFreqOffsArrayDepInfo";
        /// <summary>
        /// Offset limit keys, five for the Mod arrays and five for the Trans arrays, matching the
        /// ORFS-prefixed array keys in NameStrings.
        /// </summary>
        public const string ModStateArrayDepInfo       = "ModStateArrayDepInfo";
        public const string ModResBwArrayDepInfo       = "ModResBwArrayDepInfo";
        public const string ModRelLimitArrayDepInfo    = "ModRelLimitArrayDepInfo";
        public const string ModAbsLimitArrayDepInfo    = "ModAbsLimitArrayDepInfo";

        public const string TransFreqOffsArrayDepInfo  = "TransFreqOffsArrayDepInfo";
        public const string TransStateArrayDepInfo     = "TransStateArrayDepInfo";
        public const string TransResBwArrayDepInfo     = "TransResBwArrayDepInfo";
        public const string TransRelLimitArrayDepInfo  = "TransRelLimitArrayDepInfo";
        public const string TransAbsLimitArrayDepInfo  = "TransAbsLimitArrayDepInfo";

        //for tablet
        public const string PferMeasSelArrayDepInfo   = "PferMeasSelArrayDepInfo";
        /// <summary>
        /// Keys for the Pfer, Edge, Orfs and Pvt selection arrays named in NameStrings, each being
        /// that name with a DepInfo ending.
        /// </summary>
        public const string EdgeMeasSelArrayDepInfo   = "EdgeMeasSelArrayDepInfo";
        public const string OrfsMeasSelArrayDepInfo   = "OrfsMeasSelArrayDepInfo";
        public const string PvtMeasSelArrayDepInfo    = "PvtMeasSelArrayDepInfo";

        //for View key
        public const string ViewDemodCatEnableDepInfo  = "ViewDemodCatEnableDepInfo";
        /// <summary>
        /// View enable keys. ViewOrfsTransEnableDepInfo matches its name letter for letter, unlike
        /// the value of NameStrings.ViewOrfsTransEnableArray, so neither key can be built from the
        /// other by text.
        /// </summary>
        public const string ViewOrfsCatEnableDepInfo   = "ViewOrfsCatEnableDepInfo";
        public const string ViewOrfsModEnableDepInfo   = "ViewOrfsModEnableDepInfo";
        public const string ViewOrfsTransEnableDepInfo = "ViewOrfsTransEnableDepInfo";
        public const string ViewPvtCatEnableDepInfo    = "ViewPvtCatEnableDepInfo";
        public const string ViewPvtEnableDepInfo       = "ViewPvtEnableDepInfo";
        public const string ViewPvtTestBitDepInfo      = "ViewPvtTestBitDepInfo";

        /// <summary>
        /// State keys paired with NameStrings.ZeroSpanState and HarmonicsState.
        /// </summary>
        public const string ZeroSpanStateDepInfo       = "ZeroSpanStateDepInfo";
        public const string HarmonicsStateDepInfo      = "HarmonicsStateDepInfo";

        /// <summary>
        /// Sweep and harmonics setup keys. HarmonicsFreqListSCPIDepInfo pairs with
        /// NameStrings.HarmonicsFreqListSCPI, not with HarmonicsFreqListActual.
        /// </summary>
        public const string SweepTimeDepInfo           = "SweepTimeDepInfo";
        public const string SweepPointsDepInfo         = "SweepPointsDepInfo";
        public const string HarmonicsIntervalDepInfo   = "HarmonicsIntervalDepInfo";
        public const string HarmonicsFreqListSCPIDepInfo= "HarmonicsFreqListSCPIDepInfo";

        /// <summary>
        /// Pairs with NameStrings.LoMode.
        /// </summary>
        public const string LoModeDepInfo              = "LoModeDepInfo";
        #endregion
    }
}
