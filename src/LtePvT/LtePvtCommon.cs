/*
 * Declares PvT settings: an interface holding TDD and advanced flags, averaging types, marker
 * trace choices and mask selection. Each enum member is tagged with its SCPI name.
 */
using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.LtePvT
{
    public interface ILtePvtInfo
    {
        bool IsTDD { get; set; }
        bool IsAdv { get; set; }
    }

    /// <summary>
    /// Each member has a second accepted SCPI spelling through ScpiNameAlias, e.g. LPOWer beside
    /// LOG and POWer beside RMS.
    /// </summary>
    public enum AverageTypePvT
    {
        [ScpiName("LOG")]
        [ScpiNameAlias("LPOWer")]
        [EnumGuiName(Types.UIUsage.Parameters, "AvgTypeLogPwrShortLabel")]
        Log = 0,

        [ScpiName("RMS")]
        [ScpiNameAlias("POWer")]
        [EnumGuiName(Types.UIUsage.Parameters, "AvgTypeRmsPwrShortLabel")]
        Rms = 1
    }

    /// <summary>
    /// Members carry a GUI name and a Results-usage GUI name key, and values run 0 to 5 in declared
    /// order.
    /// </summary>
    public enum MarkerTraceType
    {
        [ScpiName("RFENvelope")]
        [GuiName("RF Envelope")]
        [EnumGuiName(Types.UIUsage.Results, "RfEnvelope")]
        Rfenvelope = 0,

        [ScpiName("MAXHold")]
        [GuiName("Max Hold")]
        [EnumGuiName(Types.UIUsage.Results, "TraceMaxHold")]
        Maxhold = 1,

        [ScpiName("MINHold")]
        [GuiName("Min Hold")]
        [EnumGuiName(Types.UIUsage.Results, "TraceMinHold")]
        Minhold = 2,

        [ScpiName("UMASk")]
        [GuiName("Upper Mask")]
        [EnumGuiName(Types.UIUsage.Results, "UpperLimitMask")]
        UpperLimitMask = 3,

        [ScpiName("LMASk")]
        [GuiName("Lower Mask")]
        [EnumGuiName(Types.UIUsage.Results, "LowerLimitMask")]
        LowerLimitMask = 4,

        [ScpiName("RMS70")]
        [GuiName("70us RMS Trace")]
        [EnumGuiName(Types.UIUsage.Results, "RMS70ustrace")]
        RMS70ustrace = 5
    }

    /// <summary>
    /// UserDefine maps to the SCPI name CUSTom, so the member name and the SCPI name differ here.
    /// </summary>
    public enum MaskSelection
    {
        [ScpiName("CUSTom")]
        UserDefine = 0,

        [ScpiName("STANdard")]
        Standard = 1
    }
}
