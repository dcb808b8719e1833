/*
 * Lists the choices of the APD probability dropdown. Each member pairs a short command keyword, N1
 * to N7, with a GUI name key, and the members are numbered in declaration order.
 */
using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Apd
{
    /// <summary>
    /// <para> Supported APD Probability dropdown on GUI</para>
    /// </summary>
    public enum Probability
    {

        /// <summary>
        /// Only NegOne is given a value. The rest count up from it, so NegSeven is 6 and each value
        /// is one less than the digit in its keyword.
        /// </summary>
        [ScpiName("N1")]
        [EnumGuiName("PNegOne", null, null, null)]
        NegOne=0,

        [ScpiName("N2")]
        [EnumGuiName("PNegTwo", null, null, null)]
        NegTwo,

        [ScpiName("N3")]
        [EnumGuiName("PNegThree", null, null, null)]
        NegThree,

        [ScpiName("N4")]
        [EnumGuiName("PNegFour", null, null, null)]
        NegFour,

        [ScpiName("N5")]
        [EnumGuiName("PNegFive", null, null, null)]
        NegFive,

        [ScpiName("N6")]
        [EnumGuiName("PNegSix", null, null, null)]
        NegSix,

        [ScpiName("N7")]
        [EnumGuiName("PNegSeven", null, null, null)]
        NegSeven,


 
    }
}
