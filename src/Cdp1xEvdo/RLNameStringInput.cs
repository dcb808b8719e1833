/*
 * Defines string constants that name measurement input settings. Each value is identical to its
 * identifier, except AdcDitherState, whose value carries an extra prefix. Because they are const,
 * referencing code embeds the literal at compile time, so changing a value means rebuilding every
 * assembly that uses it.
 */
using BriroDor.Application.CDMA1XEVDO;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.Application.Data;

namespace BriroDor.Measurements.Cdp1xEvdo
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "None")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [System.ComponentModel.DesignerCategory("")]
    public class RLNameStringInput
    {
        /// <summary>
        /// Basic measurement setup keys. MeasType through SyncType share their names with
        /// properties of RLPostProcessParameterGroup, while InfoBw has no same-named property
        /// there.
        /// </summary>
        public const string InfoBw = "InfoBw";
        public const string MeasType = "MeasType";
        public const string WalshCodeLength = "WalshCodeLength";
        public const string WalshCodeNum = "WalshCodeNum";
        public const string IQBranch = "IQBranch";
        public const string MeasInterval = "MeasInterval";
        public const string MeasOffset = "MeasOffset";
        public const string SyncType = "SyncType";

        public const string ILongCodeMask = "ILongCodeMask";
        public const string QLongCodeMask = "QLongCodeMask";

        public const string ActiveCodeChannel = "ActiveCodeChannel";
        public const string PilotRRIChan = "PilotRRIChan";
        public const string Sub01DRCChan = "Sub01DRCChan";
        public const string Sub01ACKChan = "Sub01ACKChan";
        public const string Sub01DataChan = "Sub01DataChan";

        public const string Sub23RRIChan = "Sub23RRIChan";
        public const string Sub23ACKDSCChan = "Sub23ACKDSCChan";
        public const string Sub23AuxPilotChan = "Sub23AuxPilotChan";
        public const string Sub23DataChan = "Sub23DataChan";

        public const string SyncStartSlot = "SyncStartSlot";

        public const string CaptureInterval = "CaptureInterval";
        /// <summary>
        /// The identifier and its value use the same spelling as the Spcetrum property of
        /// RLPostProcessParameterGroup, so the two names only stay in step if they are renamed
        /// together.
        /// </summary>
        public const string Spcetrum = "Spcetrum";
        public const string PackedMode = "PackedMode";
        public const string ActiveSetFlag = "ActiveSetFlag";
        public const string ActiveSetThreshold = "ActiveSetThreshold";
        public const string FilterAlpha = "FilterAlpha";
        public const string ChipRate = "ChipRate";
        public const string FreqErrTolerance = "FreqErrTolerance";
        public const string FreqCompensation = "FreqCompensation";
        public const string PhaseCompensation = "PhaseCompensation";

        public const string SyncStartFlag = "SyncStartFlag"; 
        public const string ActiveThresholdAuto = "ActiveThresholdAuto";

        public const string Sub23PilotChan = "Sub23PilotChan";
        public const string Sub23DRCChan = "Sub23DRCChan";

        public const string SampleRate = "SampleRate";

        /// <summary>
        /// Unlike every other key here, the value is not identical to the identifier because it
        /// carries the "EVDO Cdp " prefix, so lookups must use this constant rather than the bare
        /// name.
        /// </summary>
        public const string AdcDitherState = "EVDO Cdp AdcDitherState";
    }
}
