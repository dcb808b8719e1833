/*
 * Traces a GSM/EDGE PvT marker can be placed on. Each trace has a SCPI name and a plain GUI label,
 * plus EnumGuiName keys for specific UI usages.
 */
namespace BriroDor.Measurements.PvT
{
    using BriroDor.Types;
    using Keysight.Ccl.Api.UI;

    public enum MarkerTraceType_GsmEdge
    {
        /// <summary>
        /// The two masks and the RF envelope have EnumGuiName keys only for the GsmQS usage.
        /// </summary>
        [GuiName("Lower Mask"), ScpiName("LMASk"), EnumGuiName(UIUsage.GsmQS, "LowerMask", 0, null, 0, null, 0, null, 0, null, 0, null, 0, null)]
        LowerLimitMask = 4,
        /// <summary>
        /// The hold traces instead carry separate keys for the remote and the local GSM power
        /// usages.
        /// </summary>
        [GuiName("Max Hold"), EnumGuiName(UIUsage.GsmPowerRemote, "MaxHoldEnvlp", UIUsage.GsmPowerLocal, "MaxHoldRFEnvelope", 0, null, 0, null, 0, null, 0, null, 0, null), ScpiName("MAXRfenvelop")]
        Maxhold = 1,
        [GuiName("Min Hold"), ScpiName("MINRfenvelop"), EnumGuiName(UIUsage.GsmPowerRemote, "MinHoldEnvlp", UIUsage.GsmPowerLocal, "MinHoldRFEnvelope", 0, null, 0, null, 0, null, 0, null, 0, null)]
        Minhold = 2,
        [ScpiName("RFENvelope"), GuiName("RF Envelope"), EnumGuiName(UIUsage.GsmQS, "RfEnvelope", 0, null, 0, null, 0, null, 0, null, 0, null, 0, null)]
        Rfenvelope = 0,
        [GuiName("Upper Mask"), ScpiName("UMASk"), EnumGuiName(UIUsage.GsmQS, "UpperMask", 0, null, 0, null, 0, null, 0, null, 0, null, 0, null)]
        UpperLimitMask = 3
    }
}
