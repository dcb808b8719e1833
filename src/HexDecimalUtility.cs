/*
 * Converts between integers and hexadecimal text one digit at a time, and maps digit keys to
 * button identifier strings, using static methods with no shared state. DecimalToHex builds its
 * text by repeated division by 16 and passes each remainder to GetHexDigit. HexToDecimal goes the
 * other way, summing HexDigitToDecimal values weighted by powers of 16. Unrecognised digits become
 * 0 or "0" rather than raising errors. The key mapping does not use the numeric helpers.
 */
using System;
using BriroDor.Utils;
using System.Windows.Forms;

namespace BriroDor.Measurements
{
    /// <summary>
    /// API for get hexadecimal value use decimal value, or vise versa
    /// </summary>
    public class HexDecimalUtility
    {
        /// <summary>
        /// HexDecimalUtility default constructor
        /// </summary>
        public HexDecimalUtility()
        {
        }

        /// <summary>
        /// Convert a decimal digit to a hex digit
        /// e.g. convert 10 to "A"
        /// </summary>
        /// <param name="decimalDigit">decimal digit</param>
        /// <param name="isCapital">if to use upper case "A" for 10</param>
        /// <returns>hex digit</returns>
        public static string GetHexDigit(int decimalDigit, bool isCapital)
        {
            string ret;

            // Values 0 to 9 go through ToString, so isCapital has no effect on them; only 10 to 15
            // depend on the case flag.
            if (decimalDigit < 10)
            {
                ret = decimalDigit.ToString();
            }
            else
            {
                switch (decimalDigit)
                {
                    case 10:
                        ret = isCapital ? "A" : "a";
                        break;

                    case 11:
                        ret = isCapital ? "B" : "b";
                        break;

                    case 12:
                        ret = isCapital ? "C" : "c";
                        break;

                    case 13:
                        ret = isCapital ? "D" : "d";
                        break;

                    case 14:
                        ret = isCapital ? "E" : "e";
                        break;

                    case 15:
                        ret = isCapital ? "F" : "f";
                        break;

                    // Any value above 15 has no single hex digit and is rendered as "0", e.g.
                    // GetHexDigit(16, true) returns "0". DecimalToHex only passes remainders and a
                    // final quotient below 16, so for non-negative input it never reaches this
                    // branch.
                    default:
                        ret = "0";
                        break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Convert a hex digit to a decimal
        /// e.g. convert "a" to 10
        /// </summary>
        /// <param name="hexDigit">hex digit</param>
        /// <returns>decimal digit</returns>
        public static int HexDigitToDecimal(string hexDigit)
        {
            int ret = 0;

            // Matching is on the whole string, so the input must be exactly one character. Inputs
            // such as "", "10", " a" or null match no case, fall to the default and give 0.
            switch (hexDigit)
            {
                case "0":
                    ret = 0;
                    break;

                case "1":
                    ret = 1;
                    break;

                case "2":
                    ret = 2;
                    break;

                case "3":
                    ret = 3;
                    break;

                case "4":
                    ret = 4;
                    break;

                case "5":
                    ret = 5;
                    break;

                case "6":
                    ret = 6;
                    break;

                case "7":
                    ret = 7;
                    break;

                case "8":
                    ret = 8;
                    break;

                case "9":
                    ret = 9;
                    break;

                case "A":
                case "a":
                    ret = 10;
                    break;

                case "B":
                case "b":
                    ret = 11;
                    break;

                case "C":
                case "c":
                    ret = 12;
                    break;

                case "D":
                case "d":
                    ret = 13;
                    break;

                case "E":
                case "e":
                    ret = 14;
                    break;

                case "F":
                case "f":
                    ret = 15;
                    break;

                // Returning 0 for unknown text means non-hex characters add nothing in
                // HexToDecimal, which is how a leading "0x" is tolerated there.
                default:
                    ret = 0;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Convert hex to decinal
        /// </summary>
        /// <param name="hex">hex string</param>
        /// <returns>decimal </returns>
        public static int HexToDecimal(string hex)
        {
            // hex must not be null, because Length is read directly. An empty string skips the
            // loop and returns 0.
            int length = hex.Length;
            int ret = 0;

            // i counts positions from the right, so the character at index length - i - 1 carries
            // weight 16^i, computed as 1 << (i * 4). For "0x1A", "A" gives 10 * 1 and "1" gives 1
            // * 16, while "x" and "0" give 0. The result is 26, so the "0x" form that DecimalToHex
            // produces reads back correctly.
            for (int i = 0; i < length; ++i)
            {
                int digit = HexDigitToDecimal(hex.Substring(length - i - 1, 1));
                ret = ret + (digit * (1 << (i * 4)));
            }

            return ret;
        }

        /// <summary>
        /// Convert a decimal to hex
        /// e.g. convert 256 to "0x100"
        /// </summary>
        /// <param name="decimalVal">decimal</param>
        /// <param name="isCapital">upper case charactor</param>
        /// <returns>hex string</returns>
        public static string DecimalToHex(int decimalVal, bool isCapital)
        {
            int quotient;
            int remainder;
            string ret = "";

            // The do-while runs at least once, so 0 produces the digit "0" and the result "0x0".
            // Each pass prepends the lowest remaining digit: 256 gives remainder 0 with quotient
            // 16, then remainder 0 with quotient 1, leaving "00".
            do
            {
                // Integer division happens before the cast, so the quotient is already the
                // truncated result of decimalVal / 16.
                quotient = (int)Math.Floor((double)(decimalVal / 16));
                remainder = decimalVal % 16;
                ret = GetHexDigit(remainder, isCapital) + ret;
                decimalVal = quotient;
            }
            while (decimalVal >= 16);

            // The last quotient is below 16 and becomes the leading digit unless it is zero. For
            // 256 it is 1, giving "0x100". For 15 with isCapital true, the single pass leaves
            // quotient 0 and the result is "0xF".
            if (decimalVal != 0)
            {
                ret = GetHexDigit(decimalVal, isCapital) + ret;
            }

            return "0x" + ret;
        }

        /// <summary>
        /// Convert numeric keyCode to *RST button ID
        /// </summary>
        /// <param name="keyCode">numeric key</param>
        /// <returns>*RST button ID</returns>
        public static string NumericKeyCodeToString(Keys keyCode)
        {
            string buttonId = "0";

            // Top-row digit keys and number-pad keys map to the same identifier, so "7" comes from
            // either Keys.D7 or Keys.NumPad7.
            switch (keyCode)
            {
                case Keys.D0:
                    buttonId = "0";
                    break;
                case Keys.D1:
                    buttonId = "1";
                    break;
                case Keys.D2:
                    buttonId = "2";
                    break;
                case Keys.D3:
                    buttonId = "3";
                    break;
                case Keys.D4:
                    buttonId = "4";
                    break;
                case Keys.D5:
                    buttonId = "5";
                    break;
                case Keys.D6:
                    buttonId = "6";
                    break;
                case Keys.D7:
                    buttonId = "7";
                    break;
                case Keys.D8:
                    buttonId = "8";
                    break;
                case Keys.D9:
                    buttonId = "9";
                    break;
                case Keys.NumPad0:
                    buttonId = "0";
                    break;
                case Keys.NumPad1:
                    buttonId = "1";
                    break;
                case Keys.NumPad2:
                    buttonId = "2";
                    break;
                case Keys.NumPad3:
                    buttonId = "3";
                    break;
                case Keys.NumPad4:
                    buttonId = "4";
                    break;
                case Keys.NumPad5:
                    buttonId = "5";
                    break;
                case Keys.NumPad6:
                    buttonId = "6";
                    break;
                case Keys.NumPad7:
                    buttonId = "7";
                    break;
                case Keys.NumPad8:
                    buttonId = "8";
                    break;
                case Keys.NumPad9:
                    buttonId = "9";
                    break;
                // Enter key which is equvalent with return key.
                case Keys.Return:
                    // Return is the only key mapped to an empty identifier, which sets it apart
                    // from every digit and from the default.
                    buttonId = "";
                    break;
                default:
                    // Any other key, such as a letter or modifier, yields "0", the same identifier
                    // as the 0 keys, so the result alone cannot tell them apart.
                    buttonId = "0";
                    break;
            }

            return buttonId;
        }
    }
}
