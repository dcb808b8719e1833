/*
 * Gathers string constants whose values are identical to their identifiers. Three standalone names
 * come first, followed by a group of _DVB temporary offset keys.
 */
namespace BriroDor.Measurements.Sem
{
    /// <summary>
    /// This class <see cref="DVBTHSemNameStrings"/> defines the names 
    /// for parameters used in <see cref="SemMeasurement"/>.
    /// </summary>
    public class DVBTHSemNameStrings
    {
        /// <summary>
        /// Being const, these values are copied into every assembly compiled against them, so
        /// changing one means rebuilding those callers as well.
        /// </summary>
        public const string BigOrSmallPwr = "BigOrSmallPwr";
        public const string ResultIsAvailableForDVB = "ResultIsAvailableForDVB";
        public const string LimitTypeForDigitalVideo = "LimitTypeForDigitalVideo";
        /// <summary>
        /// This group parallels the BTS offset keys listed by CMMBSemMeasResultSerializer. It uses
        /// Rbw and Mbw where those use ResolutionBW and MeasBW, and it has no Offset Side entry.
        /// </summary>
        public const string OffsetStartFreqBTSTmp_DVB = "OffsetStartFreqBTSTmp_DVB";
        public const string OffsetStopFreqBTSTmp_DVB = "OffsetStopFreqBTSTmp_DVB";
        public const string OffsetStateBTSTmp_DVB = "OffsetStateBTSTmp_DVB";
        public const string OffsetSweepTimeBTSTmp_DVB = "OffsetSweepTimeBTSTmp_DVB";
        public const string OffsetSweepTimeAutoBTSTmp_DVB = "OffsetSweepTimeAutoBTSTmp_DVB";
        public const string OffsetRbwBTSTmp_DVB = "OffsetRbwBTSTmp_DVB";
        public const string OffsetRbwAutoBTSTmp_DVB = "OffsetRbwAutoBTSTmp_DVB";
        public const string OffsetMbwBTSTmp_DVB = "OffsetMbwBTSTmp_DVB";
        public const string OffsetVbwBTSTmp_DVB = "OffsetVbwBTSTmp_DVB";
        public const string OffsetVbwAutoBTSTmp_DVB = "OffsetVbwAutoBTSTmp_DVB";
        public const string OffsetVbwRbwRatioBTSTmp_DVB = "OffsetVbwRbwRatioBTSTmp_DVB";
        public const string OffsetVbwRbwRatioAutoBTSTmp_DVB = "OffsetVbwRbwRatioAutoBTSTmp_DVB";
        public const string OffsetLimitAbsStartBTSTmp_DVB = "OffsetLimitAbsStartBTSTmp_DVB";
        public const string OffsetLimitAbsStopBTSTmp_DVB = "OffsetLimitAbsStopBTSTmp_DVB";
        public const string OffsetLimitRelStartBTSTmp_DVB = "OffsetLimitRelStartBTSTmp_DVB";
        public const string OffsetLimitRelStopBTSTmp_DVB = "OffsetLimitRelStopBTSTmp_DVB";
        /// <summary>
        /// These two Auto limit keys have no counterpart among the BTS keys that CMMBSem
        /// serializes.
        /// </summary>
        public const string OffsetLimitAbsStopAutoBTSTmp_DVB = "OffsetLimitAbsStopAutoBTSTmp_DVB";
        public const string OffsetLimitRelStopAutoBTSTmp_DVB = "OffsetLimitRelStopAutoBTSTmp_DVB";
        public const string OffsetLimitFailMaskBTSTmp_DVB = "OffsetLimitFailMaskBTSTmp_DVB";
   }
}
