/*
 * Formats doubles for display as significant-digit strings scaled by powers of a thousand, as unit
 * suffixes for frequency and time, and as fixed-decimal frequency and time strings. ToDigitsString
 * does the scaling, and the WithNanHandling variants show "---" in place of NaN.
 * ToFrequency...String joins a number with a Hz-family or sub-Hz unit. The number and the unit are
 * computed separately from the same value, so their exponent rules must stay in step.
 */
using System;

namespace BriroDor.Measurements
{
    public class NumericStringFormatter
    {
        public static string ToFourDigitsString(double x)
        {
            return NumericStringFormatter.ToFourDigitsString(x, true);
        }
        public static string ToFourDigitsString(double x, bool calLessThanOne)
        {
            return NumericStringFormatter.ToDigitsString(x, 4, calLessThanOne);
        }
        /// <summary>
        /// sigExp is the decimal exponent of the leading digit. The value is divided by a power of
        /// a thousand, and the decimal count is chosen so the total number of digits equals
        /// numOfDigits. Zero returns "0.0" before the scaling.
        /// </summary>
        public static string ToDigitsString(double x, int numOfDigits, bool calLessThanOne)
        {
            double sigExp = Math.Floor(Math.Log10(Math.Abs(x)));
            double exp;
            string sigStr;
            int round;
            if (x == 0)
            {
                return "0.0";
            }
            else
            {
                if (Math.Abs(x) < 1)
                {
                    if (calLessThanOne)
                    {
                        // For x = 0.00123 with 4 digits, sigExp is -3, exp = ceil(-2/3)*3-3 = -3,
                        // and round = 4-3-(-2) = 3, so the result is "1.230". C# % keeps the sign
                        // of a negative left operand, which this formula relies on.
                        exp = Math.Ceiling((sigExp + 1) / 3) * 3-3;
                        round = numOfDigits - 3 - (int)((sigExp + 1) % 3);
                    }
                    else
                    {
                        // Without sub-unit scaling, small values stay unscaled with numOfDigits-1
                        // decimals; for example, 0.00123 becomes "0.001".
                        exp = 0;
                        round = numOfDigits - 1;
                    }
                
                }
                else
                {
                    // For x = 12345 with 4 digits, sigExp is 4, exp is 3 and round = 4-1-1 = 2,
                    // giving "12.35".
                    exp = Math.Floor(sigExp / 3) * 3;
                    round = numOfDigits - 1 - (int)(sigExp % 3);
                }
                // The "N" format with the invariant culture uses a period for decimals, and the
                // sign of x is kept because only the exponent uses the absolute value.
                sigStr = (x / Math.Pow(10, exp)).ToString("N" + round, System.Globalization.CultureInfo.InvariantCulture);

                return sigStr;
            }
        }
        public static string ToFourDigitsStringWithNanHandling(double x, bool calLessThanOne = true)
        {
            return NumericStringFormatter.ToDigitsStringWithNanHandling(x, 4, calLessThanOne);
        }
        public static string ToDigitsStringWithNanHandling(double x, int numOfDigits, bool calLessThanOne)
        {
            string sigStr = string.Empty;
            sigStr = NumericStringFormatter.ToDigitsString(x, numOfDigits, calLessThanOne);
            // The text is compared without regard to case, so a NaN printed by ToDigitsString is
            // shown as "---".
            if (sigStr.ToLowerInvariant() == "nan")
            {
                sigStr = "---";
            }
            return sigStr;
        }
        public static string FreqUnitString(double f, bool absolute)
        {
            // absolute lets callers pick the unit from the magnitude, so a negative offset still
            // gets kHz, MHz or GHz.
            if (absolute) return (NumericStringFormatter.FreqUnitString(Math.Abs(f)));
            else return (NumericStringFormatter.FreqUnitString(f));
        }

        /// <summary>
        /// for attributes that would allow negative and positive values
        /// it returns the unit in readable string
        /// </summary>
        /// <param name="f">The frequency of the samples for unit decision</param>
        /// <returns>readable frequency unit in string</returns>
        public static string FreqUnitString(double f)
        {
            // The case index is the power of a thousand; for example, 2.5e9 gives floor(9.4/3) =
            // 3, which is GHz. Any index other than 1 to 3 maps to "Hz".
            switch ((int)Math.Floor(Math.Log10(f) / 3))
            {
                case 1:
                    return "kHz";
                case 2:
                    return "MHz";
                case 3:
                    return "GHz";
                case 0:
                default:
                    return "Hz";
            }
        }

        public static string TimeUnitString(double t)
        {
            // For example, 2.5e-6 s gives floor(-5.6/3) = -2, which is "us"; an index outside -3
            // to 2 maps to "s".
            switch ((int)Math.Floor(Math.Log10(t) / 3))
            {
                case -3:
                    return "ns";
                case -2:
                    return "us";
                case -1:
                    return "ms";
                case 1:
                    return "ks";
                case 2:
                    return "Ms";
                case 0:
                default:
                    return "s";
            }
        }

        /// <summary>
        /// Convert a double value of Hz into Hz, KHz, MHz, or GHz  string
        /// Three digits accuracy(Hz accuracy)
        /// </summary>
        /// <param name="d">Double single value of Hz</param>
        /// <param name="addUnit">Whether you need the unit along with the frequency string</param>
        /// <param name="accuracy">Where the accuracy you want</param>
        /// <returns>Frequency formatted to maximum three digits</returns>
        public static string DoubleToFrequencyString(double d, int accuracy, bool addUnit = false)
        {
            // The sign is removed before formatting and added back at the end, because both the
            // scaling and the unit are worked out from the magnitude. For example, -1.5e6 with
            // accuracy 2 and a unit gives "-1.50 MHz".
            bool bNegative = false;
            if (d < 0)
            {
                bNegative = true;
                d = Math.Abs(d);
            }
            string result =DoubleToFrequencyString(d, false, accuracy);
            if (addUnit)
            {
                result = result + " " + FreqUnitString(d);
            }
            if (bNegative)
            {
                return "-" + result;
            }
            else
            {
                return result;
            }
        }
        /// <summary>
        /// Convert a double value of Hz into Hz, KHz, MHz, or GHz  string
        /// </summary>
        /// <param name="d">Double single value of Hz</param>
        /// <returns>Frequency formatted to maximum four digits</returns>
        public static string DoubleToFrequencyString(double d)
        {
            bool bNegative = false;
            if (d < 0)
            {
                bNegative = true;
                d = Math.Abs(d);
            }
            // Hz accuracy makes the decimal count equal to the exponent, so every Hz stays
            // visible: 1234567 becomes "1.234567".
            string result = DoubleToFrequencyString(d, true,0);
            if (bNegative)
            {
                return "-" + result;
            }
            else
            {
                return result;
            }
        }
        /// <summary>
        /// Convert a double value of Hz into Hz, KHz, MHz, or GHz  string
        /// </summary>
        /// <param name="d">Double single value of Hz</param>
        /// <returns>Frequency formatted to maximum four digits</returns>
        private static string DoubleToFrequencyString(double d, bool returnHzAccuracy,int accuracy)
        {
            //When it's infinity don't display any postfix
            if(double.IsInfinity(d))
                return "Infinity";

            int exponent = (int)(Math.Floor(Math.Log10(d) / 3)) * 3;
            // Values below 1 Hz are clamped to exponent 0, so they print unscaled in Hz.
            if (exponent < 0)
                exponent = 0;

            if (returnHzAccuracy)
                return string.Format("{0:F" + exponent + "}", d / Math.Pow(10, exponent));
            else
                return string.Format("{0:F" + accuracy + "}", d / Math.Pow(10, exponent));
        }
        /// <summary>
        /// Convert a double value of s into ks Ms,s, ms, or us  string
        /// </summary>
        /// <param name="d">Double single value of s</param>
        /// <returns>Time of maximum three digits</returns>
        public static string DoubleToTimeString(double d)
        {
            bool bNegative = false;
            if (d < 0)
            {
                bNegative = true;
                d = Math.Abs(d);
            }
            string result = DoubleToTimeString(d,3);
            if (bNegative)
            {
                return "-" + result;
            }
            else
            {
                return result;
            }
        }
        /// <summary>
        /// To format the time to three digits decimal.
        /// </summary>
        private static string DoubleToTimeString(double d,int accuracy)
        {
            // NaN never compares greater than or equal to unit, so without its early return the
            // loop below would not end.
            if (d == 0)
                return "0.0";
            if (double.IsNaN(d))
                return "---";

            int exponent = 0;
            //Three digits accuracy for timeStamp
            double unit = 1;
            // The loop divides unit by a thousand until it is no larger than d. For 0.0025 s the
            // unit stops at 1e-3 and the output is "2.500"; values of a thousand or more are
            // scaled to ks or Ms instead.
            while (true)
            {
                if (d >= unit)
                {
                    if (d >= 1000000.0)// Ms
                        return string.Format("{0:F" + accuracy + "}", (d / 1000000.0));
                    else if (d >= 1000.0) //ks
                        return String.Format("{0:F"+accuracy+"}", (d / 1000.0));
                    else
                    {
                        //make three digits accuracy
                        if (d == unit)
                            exponent += 3;
                        return String.Format("{0:F"+accuracy+"}", (d / (d >= unit ? unit : unit * 1000)));
                    }
                }
                else
                {
                    exponent += 3;
                    unit = unit / 1000.0;
                }
            }

        }

        public static string ToFrequencyDigitsString(double x, int numOfDigits, bool calLessThanOne = true) 
        {
            // The sub-Hz unit is chosen under the same condition that makes ToDigitsString scale
            // values below one. For example, 0.00123 with 4 digits gives "1.230 mHz", and 12345
            // gives "12.35 kHz".
            return String.Format("{0} {1}", NumericStringFormatter.ToDigitsStringWithNanHandling(x, numOfDigits, calLessThanOne),
                (calLessThanOne && x != 0 && Math.Abs(x) < 1) ? SubHzUnitString(x) : NumericStringFormatter.FreqUnitString(x, true));
        }

        public static string ToFrequencyFourDigitsString(double x, bool calLessThanOne = true)
        {
            return String.Format("{0} {1}", ToFourDigitsStringWithNanHandling(x, calLessThanOne),
                (calLessThanOne && x != 0 && Math.Abs(x) < 1) ? SubHzUnitString(x) : NumericStringFormatter.FreqUnitString(x, true));
        }

        private static string SubHzUnitString(double f)
        {
            // Uses the same power-of-a-thousand index as the sub-one scaling in ToDigitsString;
            // anything below the nHz range falls back to "Hz".
            switch ((int)Math.Floor(Math.Log10(Math.Abs(f)) / 3))
            {
                case -1:
                    return "mHz";
                case -2:
                    return "uHz";
                case -3:
                    return "nHz";
                default:
                    return "Hz";
            }
        }
    }
}
