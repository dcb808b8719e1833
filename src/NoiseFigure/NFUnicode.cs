using System;

namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// Greek letters and symbols used in labels; Delta is appended to the names of delta markers.
    /// </summary>
    static public class NFUnicode
    {
        /// <summary>
        /// The Unicode string for Gamma
        /// </summary>
        public static readonly String Gamma = "\u0393";

        /// <summary>
        /// The Unicode string for Delta
        /// </summary>
        public static readonly String Delta = "\u0394";

        /// <summary>
        /// The Unicode string for plus-minus sign
        /// </summary>
        public static readonly String PlusMinus = "\u00B1";


        /// <summary>
        /// The Unicode string for left arrow
        /// </summary>
        public static readonly String LeftArrow = "\u2190";

        /// <summary>
        /// The Unicode string for right arrow
        /// </summary>
        public static readonly String RightArrow = "\u2192";
    }
}
