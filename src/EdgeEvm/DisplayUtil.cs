/*
 * Writes measurement values into a TextDisplay in one of two ways: it either hands the raw Value
 * and a FormatType to the control (UseExternalFormat false) or supplies a ready-made
 * FormatedString (UseExternalFormat true). Values at or below -999, or below or equal to a
 * caller-given threshold, are shown as "---". Time and frequency values are scaled to an
 * engineering unit before formatting, and TSC values are decoded according to the modulation
 * scheme string. CalcBarValue relies on MathUtil.CalcIntLog2.
 */
using BriroDor.Graph;

namespace BriroDor.Measurements.EdgeEvm
{
    /// <summary>
    /// Display Utility class for new RIserver.
    /// </summary>
    public class DisplayUtil
    {
        /// <summary>
        /// We calculate the modulus of the bar graph.
        /// </summary>
        /// <param name="maxCodeLevel">maximum code level.</param>
        /// <param name="symbolWidth">the average length.</param>
        /// <returns>The modulus of the bar graph.</returns>
        public static short CalcBarValue(int maxCodeLevel, int symbolWidth)
        {
            // Subtracts floor(log2(symbolWidth)), capped at 30, from maxCodeLevel; e.g.
            // maxCodeLevel 10 and symbolWidth 8 gives CalcIntLog2(8) = 3 and a result of 7.
            short barValue = (short)(maxCodeLevel - MathUtil.CalcIntLog2(symbolWidth));
            return barValue;
        }

        public static void SetTextDisplayString(TextDisplay tx, string text)
        {
            // External format makes the control show FormatedString verbatim rather than
            // formatting a Value.
            tx.UseExternalFormat = true;
            tx.FormatedString = text;
        }

        public static void SetTextDisplayString(TextDisplay tx, string text, double theValue)
        {
            tx.UseExternalFormat = true;
            // theValue only gates the display: the text is shown when theValue is above -999, and
            // theValue itself is never displayed.
            if (theValue > -999.0)
            {
                tx.FormatedString = text;
            }
            else
            {
                tx.FormatedString = "---";
            }
        }

        /// <summary>
        /// A value of exactly -999 or lower shows "---"; otherwise the control formats the number
        /// itself using format.
        /// </summary>
        public static void SetTextDisplayDoubleValue(TextDisplay tx, double txValue, string format)
        {
            if (txValue > -999.0)
            {
                tx.UseExternalFormat = false;
                tx.FormatType = format;
                tx.Value = txValue;
            }
            else
            {
                tx.UseExternalFormat = true;
                tx.FormatedString = "---";
            }
        }

        public static void SetTextDisplayDoubleValue(TextDisplay tx, double txValue, string format, double threshold)
        {
            // The comparison is strict, so a value equal to threshold also shows "---".
            if (txValue > threshold)
            {
                tx.UseExternalFormat = false;
                tx.FormatType = format;
                tx.Value = txValue;
            }
            else
            {
                tx.UseExternalFormat = true;
                tx.FormatedString = "---";
            }
        }

        /// <summary>
        /// No FormatType is assigned here, so the control keeps whatever format it already had.
        /// </summary>
        public static void SetTextDisplayIntValue(TextDisplay tx, int txValue)
        {
            if (txValue > -999)
            {
                tx.UseExternalFormat = false;
                tx.Value = txValue;
            }
            else
            {
                tx.UseExternalFormat = true;
                tx.FormatedString = "---";
            }
        }

        public static void SetTextDisplayTscValue(TextDisplay tx, int txValue, string modSchemeStr)
        {
            if (txValue > -999.0)
            {
                // Value is assigned before the scheme check; for the two NB schemes below, the
                // formatted string is what is actually shown.
                tx.Value = txValue;
                if (modSchemeStr == "NB AQPSK")
                {
                    int allTsc = txValue;
                    // Splits the decimal digits: 312405 gives pol 3, tsc0 12, tscset0 4 and tsc1
                    // 5, displayed as "12(Set3), 5(Set4)".
                    int pol = allTsc / 100000;
                    int tsc0 = (allTsc - (pol * 100000)) / 1000;
                    int tscset0 = (allTsc - (pol * 100000) - (tsc0 * 1000)) / 100;
                    int tsc1 = allTsc - (pol * 100000) - (tsc0 * 1000) - (tscset0 * 100);
                    tx.UseExternalFormat = true;
                    tx.FormatedString = tsc0.ToString() + "(Set" + pol.ToString() + "), " + tsc1.ToString() + "(Set" + tscset0.ToString() + ")";
                }
                else if (modSchemeStr == "NB GMSK")
                {
                    int set = 1;
                    int tsc = txValue;
                    // Values of 200 and above belong to set 2 with 200 removed: 205 shows
                    // "5(Set2)", while 5 shows "5(Set1)".
                    if (txValue >= 200)
                    {
                        set = 2;
                        tsc = txValue - 200;
                    }
                    tx.UseExternalFormat = true;
                    tx.FormatedString = tsc.ToString() + "(Set" + set.ToString() + ")";
                }
                else
                {
                    // Any other scheme lets the control format the Value assigned above.
                    tx.UseExternalFormat = false;
                }
            }
            else
            {
                tx.UseExternalFormat = true;
                tx.FormatedString = "---";
            }
        }

        public static void SetTextDisplayTimeValue(TextDisplay tx, double timeValue, string format)
        {
            if (timeValue > -999.0)
            {
                double absTimeValue = System.Math.Abs(timeValue);
                string formatedString;
                // The unit is chosen from the magnitude while the sign is kept, so -0.0025 with
                // "F2" gives "-2.50 ms". Anything below 1 ps, including 0, falls through to plain
                // seconds.
                if (absTimeValue >= 1.0)
                {
                    formatedString = timeValue.ToString(format) + " s";
                }
                else if (absTimeValue >= 0.001)
                {
                    formatedString = (timeValue * 1000.0).ToString(format) + " ms";
                }
                else if (absTimeValue >= 0.000001)
                {
                    formatedString = (timeValue * 1000000.0).ToString(format) + " µs";
                }
                else if (absTimeValue >= 0.000000001)
                {
                    formatedString = (timeValue * 1000000000.0).ToString(format) + " ns";
                }
                else if (absTimeValue >= 0.000000000001)
                {
                    formatedString = (timeValue * 1000000000000.0).ToString(format) + " ps";
                }
                else
                {
                    formatedString = timeValue.ToString(format) + " s";
                }

                tx.UseExternalFormat = true;
                tx.FormatedString = formatedString;
            }
            else
            {
                tx.UseExternalFormat = true;
                tx.FormatedString = "---";
            }
        }

        public static void SetTextDisplayFreqValue(TextDisplay tx, double freqValue, string format, double threshold)
        {
            if (freqValue > threshold)
            {
                double absFreqValue = System.Math.Abs(freqValue);
                string formatedString;
                // This follows the same scaling as the time case: 1.5e9 with "F3" gives "1.500
                // GHz", and values under 1000 stay in Hz.
                if (absFreqValue >= 1000000000.0)
                {
                    formatedString = (freqValue / 1000000000.0).ToString(format) + " GHz";
                }
                else if (absFreqValue >= 1000000.0)
                {
                    formatedString = (freqValue / 1000000.0).ToString(format) + " MHz";
                }
                else if (absFreqValue >= 1000.0)
                {
                    formatedString = (freqValue / 1000.0).ToString(format) + " kHz";
                }
                else
                {
                    formatedString = freqValue.ToString(format) + " Hz";
                }

                tx.UseExternalFormat = true;
                tx.FormatedString = formatedString;
            }
            else
            {
                tx.UseExternalFormat = true;
                tx.FormatedString = "---";

            }
        }
    }
}
