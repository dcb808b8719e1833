/*
 * Enumerations for limit lines: the six line selectors, X axis units and references, and Y units.
 * ScpiName attributes give a member's SCPI keyword, and EnumGuiName attributes give its GUI name
 * string. Members without attributes have neither.
 */
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Zero BaseIndex
    /// </summary>
    public enum LimitLines
    {
        /// <summary>
        /// Implicit values run 0 through 5, so Limit1 is 0 and Limit6 is 5.
        /// </summary>
        [ScpiName("LLINE1")]
        Limit1,
        [ScpiName("LLINE2")]
        Limit2,
        [ScpiName("LLINE3")]
        Limit3,
        [ScpiName("LLINE4")]
        Limit4,
        [ScpiName("LLINE5")]
        Limit5,
        [ScpiName("LLINE6")]
        Limit6,
    }
    public enum LimitXUnit
    {
        [ScpiName("HZ")]
        [EnumGuiName("FreqUnit_Hz")]
        Hertz,
        [ScpiName("SECond")]
        [EnumGuiName("TimeUnit_Sec")]
        Second,
        [ScpiName("SYMBol")]
        [EnumGuiName("TimeUnit_Sym")]
        Symbol,
    }
    public enum LimitXReference
    {
        [ScpiName("FIXed")]
        Fixed,
        [ScpiName("RCF")]
        RelativeToCF,
        [ScpiName("RTRigger")]
        RelativeToTrigger,
        [ScpiName("RSYCn")]
        RelativeToSync,
        /// <summary>
        /// From None on, members carry no ScpiName, so they have no SCPI keyword of their own.
        /// </summary>
        None,
        TimeStart,
        TimeStop,
        CenterFreqOrAmplitude,
        FreqCustom,
        Amplitude,
        Time
    }
    public enum LimitYUnit
    {
        [ScpiName("NONE")]
        [EnumGuiName("None")]
        None,
        [ScpiName("DBM")]
        [EnumGuiName("Units_dBm")]
        dBm,
        [ScpiName("DB")]
        [EnumGuiName("Units_dB")]
        dB,
        [ScpiName("V")]
        [EnumGuiName("Units_V")]
        V,
        /// <summary>
        /// HZ also names LimitXUnit.Hertz, so the same keyword appears in both unit enums.
        /// </summary>
        [ScpiName("HZ")]
        [EnumGuiName("Units_Hz")]
        Hertz,
        [ScpiName("PERCent")]
        [EnumGuiName("Units_Percent")]
        Percent,
        [ScpiName("DEGRee")]
        [EnumGuiName("Units_Degree")]
        Degree,
        [ScpiName("SECond")]
        [EnumGuiName("Units_Second")]
        Second,
        /// <summary>
        /// This is the only LimitYUnit member with neither attribute.
        /// </summary>
        Normalized,
    }
}
