/*
 * Holds string constants for settings of a spectral flatness measurement, grouped into
 * preselector, signal input and gate, transmit power and output limit, and burst and capture
 * groups. Each value is set through nameof, and no member holds state that changes.
 */
namespace BriroDor.Measurements.SpectralFlatness
{
    public class NameStringDepInfo
    {
        /// <summary>
        /// Because nameof yields the identifier text, each value here equals its member name
        /// exactly, so renaming a member also changes the string it carries.
        /// </summary>
        public const string PreselAdjustDepInfo = nameof(PreselAdjustDepInfo);

        public const string SignalInputDepInfo = nameof(SignalInputDepInfo);
        public const string InputCouplingDepInfo = nameof(InputCouplingDepInfo);
        public const string GateSourceDepInfo = nameof(GateSourceDepInfo);
        public const string GateRecoveryDepInfo = nameof(GateRecoveryDepInfo);

        /// <summary>
        /// As const fields, these values are copied into any assembly that references them at
        /// compile time, so a changed value reaches that assembly only after it is rebuilt.
        /// </summary>
        public const string TxPowerLimitStateDepInfo = nameof(TxPowerLimitStateDepInfo);
        public const string TxTotalPowerLimitDepInfo = nameof(TxTotalPowerLimitDepInfo);
        public const string TxPowerPSDLimitDepInfo = nameof(TxPowerPSDLimitDepInfo);

        public const string TxOutputLimitStateDepInfo = nameof(TxOutputLimitStateDepInfo);
        public const string TxOutputOffsetLimitDepInfo = nameof(TxOutputOffsetLimitDepInfo);
        public const string TxPowerAverageStateDepInfo = nameof(TxPowerAverageStateDepInfo);
        public const string FartherOffsetEnableDepInfo = nameof(FartherOffsetEnableDepInfo);
        public const string BurstCenterFreqArrayDepInfo = nameof(BurstCenterFreqArrayDepInfo);
        public const string BurstAttenuationArrayDepInfo = nameof(BurstAttenuationArrayDepInfo);
        public const string BurstPrefixArrayDepInfo = nameof(BurstPrefixArrayDepInfo);
        public const string BurstLengthArrayDepInfo = nameof(BurstLengthArrayDepInfo);
        public const string BurstSuffixArrayDepInfo = nameof(BurstSuffixArrayDepInfo);
        public const string BurstTypeDepInfo = nameof(BurstTypeDepInfo);
        public const string CaptureOffsetDepInfo = nameof(CaptureOffsetDepInfo);
        public const string TxOutputLimitFailClearDepInfo = nameof(TxOutputLimitFailClearDepInfo);

    }
}
