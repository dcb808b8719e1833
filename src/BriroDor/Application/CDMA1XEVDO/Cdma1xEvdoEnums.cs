using Keysight.Ccl.Api.UI;

namespace BriroDor.Application.CDMA1XEVDO
{
    /// <summary>
    /// Measurement methods for the 1xEV-DO ACP measurement.
    /// </summary>
    public enum Enum_CDMA1XEVDO_Mode_ACP_MeasurementMethod
    {
        IbwSpeed,
        IbwRange,
        RBW,
        FAST
    }

    /// <summary>
    /// 1xEV-DO physical layer subtypes.
    /// </summary>
    public enum Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType
    {
        /// <summary>
        /// SubType01 maps to the single token SUB0.
        /// </summary>
        [ScpiName("SUB0")]
        SubType01,

        [ScpiName("SUB2")]
        SubType2,

        [ScpiName("SUB3")]
        SubType3
    }

    /// <summary>
    /// Predefined measurement interval offsets within a 1xEV-DO slot.
    /// </summary>
    public enum Enum_CDMA1XEVDO_Mode_PreDefinedIntervalOffset
    {
        [ScpiName("IS1")]
        IdleSlot1,

        [ScpiName("IS2")]
        IdleSlot2,

        [ScpiName("HS1")]
        HalfSlot1,

        [ScpiName("HS2")]
        HalfSlot2,

        [ScpiName("PIL1")]
        Pilot1,

        [ScpiName("PIL2")]
        Pilot2,

        [ScpiName("MAC1")]
        Mac1,

        [ScpiName("MAC2")]
        Mac2,

        [ScpiName("MAC3")]
        Mac3,

        [ScpiName("MAC4")]
        Mac4,

        /// <summary>
        /// Full maps to the SCPI token FS.
        /// </summary>
        [ScpiName("FS")]
        Full
    }
}
