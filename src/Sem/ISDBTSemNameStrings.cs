/*
 * Groups the key names used by ISDBT SEM as string constants, each equal to its own identifier, so
 * code refers to a compile-time name instead of repeating the literal. Because they are const,
 * their values are compiled into each caller.
 */
namespace BriroDor.Measurements.Sem
{
    public class ISDBTSemNameStrings
    {
        public const string LimitTypeForISDBT = "LimitTypeForISDBT";
        public const string OutputPwrLevelForISDBT = "OutputPwrLevelForISDBT";
        public const string JEITAStandard = "JEITAStandard";
        /// <summary>
        /// The offset keys carry a "Tmp" part and an _ISDBT suffix, which keeps them apart from the
        /// plain BTS-suffixed offset keys used elsewhere in the dictionary.
        /// </summary>
        public const string OffsetStartFreqBTSTmp_ISDBT = "OffsetStartFreqBTSTmp_ISDBT";
        public const string OffsetStopFreqBTSTmp_ISDBT = "OffsetStopFreqBTSTmp_ISDBT";
        public const string OffsetStateBTSTmp_ISDBT = "OffsetStateBTSTmp_ISDBT";
        public const string OffsetSweepTimeBTSTmp_ISDBT = "OffsetSweepTimeBTSTmp_ISDBT";
        public const string OffsetSweepTimeAutoBTSTmp_ISDBT = "OffsetSweepTimeAutoBTSTmp_ISDBT";
        public const string OffsetRbwBTSTmp_ISDBT = "OffsetRbwBTSTmp_ISDBT";
        public const string OffsetRbwAutoBTSTmp_ISDBT = "OffsetRbwAutoBTSTmp_ISDBT";
        public const string OffsetMbwBTSTmp_ISDBT = "OffsetMbwBTSTmp_ISDBT";
        public const string OffsetVbwBTSTmp_ISDBT = "OffsetVbwBTSTmp_ISDBT";
        public const string OffsetVbwAutoBTSTmp_ISDBT = "OffsetVbwAutoBTSTmp_ISDBT";
        public const string OffsetVbwRbwRatioBTSTmp_ISDBT = "OffsetVbwRbwRatioBTSTmp_ISDBT";
        public const string OffsetVbwRbwRatioAutoBTSTmp_ISDBT = "OffsetVbwRbwRatioAutoBTSTmp_ISDBT";
        public const string OffsetLimitAbsStartBTSTmp_ISDBT = "OffsetLimitAbsStartBTSTmp_ISDBT";
        public const string OffsetLimitAbsStopBTSTmp_ISDBT = "OffsetLimitAbsStopBTSTmp_ISDBT";
        public const string OffsetLimitRelStartBTSTmp_ISDBT = "OffsetLimitRelStartBTSTmp_ISDBT";
        public const string OffsetLimitRelStopBTSTmp_ISDBT = "OffsetLimitRelStopBTSTmp_ISDBT";
        /// <summary>
        /// The Auto variants exist only for the stop limits, absolute and relative.
        /// </summary>
        public const string OffsetLimitAbsStopAutoBTSTmp_ISDBT = "OffsetLimitAbsStopAutoBTSTmp_ISDBT";
        public const string OffsetLimitRelStopAutoBTSTmp_ISDBT = "OffsetLimitRelStopAutoBTSTmp_ISDBT";
        public const string OffsetLimitFailMaskBTSTmp_ISDBT = "OffsetLimitFailMaskBTSTmp_ISDBT";
    }
}
