using System;
using System.ComponentModel;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.DDemod
{
    /// <summary>
    /// Modulation Index Expressed as a Fraction of 1/2
    /// </summary>
    public enum CpmIndex
    {
        /// <summary>
        /// {12/16, 13/16}
        /// </summary>
        [ScpiName("I12I13")]
        [Description("{12/16,13/16}")]
        TwelveSixteenthsAndThirteenSixteenths,

        /// <summary>
        /// {7/16,10/16}
        /// </summary>
        [ScpiName("I7I10")]
        [Description("{7/16,10/16}")]
        SevenSixteenthsAndTenSixteenths,

        /// <summary>
        /// {6/16,7/16}
        /// </summary>
        [ScpiName("I6I7")]
        [Description("{6/16,7/16}")]
        SixSixteenthsAndSevenSixteenths,

        /// <summary>
        /// {5/16,6/16}
        /// </summary>
        [ScpiName("I5I6")]
        [Description("{5/16,6/16}")]
        FiveSixteenthsAndSixSixteenths,

        /// <summary>
        /// {4/16,5/16}
        /// </summary>
        [ScpiName("I4I5")]
        [Description("{4/16,5/16}")]
        FourSixteenthsAndFiveSixteenths,

        /// <summary>
        /// {1/2}, {MSK}
        /// </summary>
        [ScpiName("MSK")]
        [Description("{1/2}[MSK]")]
        MinimumShiftKeying,

        /// <summary>
        /// {1/3}, {APCO-25, ph2}
        /// </summary>
        [ScpiName("HCPM")]
        [Description("{1/3}[APCO-25 P2]")]
        Apco25Phase2
    }
}
