/*
 * Reformats digit strings between base 2 and base 16 one symbol at a time. The checked
 * four-argument Convert validates and uppercases its input. It then hands the work to BinaryToHex
 * or HexToBinary, which cut the string into fixed-width symbols, convert each one through the
 * general three-argument Convert, and restore the width with ZeroPad. The general Convert sums
 * digit times power in arrays of output-base digits and normalises them with PropagateCarry. The
 * checked form throws ArgumentException on bad input, while the general form returns error text
 * instead.
 */
using System;
using System.Text;

namespace BriroDor.Measurements.DemodDig
{
    /// <summary>
    /// Converts symbol strings between binary and hexadecimal representation
    /// </summary>
    internal class BaseConverter
    {
        private BaseConverter()
        {
        }

        public static string Convert(string input, int baseIn, int baseOut, int bitsPerSym)
        {
            if (input == null)
            {
                throw new ArgumentException("Null input supplied.", "input");
            }
            if (baseIn != 2 && baseIn != 16)
            {
                throw new ArgumentException("Input base must be 2 or 16.", "baseIn");
            }
            if (baseOut != 2 && baseOut != 16)
            {
                throw new ArgumentException("Output base must be 2 or 16.", "baseOut");
            }
            if (bitsPerSym < 1)
            {
                throw new ArgumentException("Must have 1 or more bits/symbol.", "bitsPerSym");
            }

            // Uppercasing happens before the digit check, so lowercase hex such as "ff" is
            // accepted and comes back as "FF", even when both bases are equal and nothing is
            // converted.
            input = input.ToUpper();
            if (FindInvalidDigit(input, baseIn) >= 0)
            {
                throw new ArgumentException(string.Format("Input contains invalid character for base {0}.", baseIn), "input");
            }

            if (baseIn == baseOut)
            {
                return input;
            }
            if (baseIn == 2 && baseOut == 16)
            {
                return BinaryToHex(input, bitsPerSym);
            }
            if (baseIn == 16 && baseOut == 2)
            {
                return HexToBinary(input, bitsPerSym);
            }
            return "";
        }

        /// <summary>
        /// Returns the index of the first character outside the first baseIn characters of the
        /// digit table, or -1 if there is none. The table holds only uppercase letters, and a
        /// baseIn above 16 makes Substring throw ArgumentOutOfRangeException.
        /// </summary>
        public static int FindInvalidDigit(string input, int baseIn)
        {
            string validDigits = "0123456789ABCDEF".Substring(0, baseIn);
            for (int position = 0; position < input.Length; position++)
            {
                if (validDigits.IndexOf(input[position]) < 0)
                {
                    return position;
                }
            }
            return -1;
        }

        private static string BinaryToHex(string input, int bitsPerSym)
        {
            // Widths of 1 and 2 bits are widened to 4, so such streams are packed four bits per
            // hex digit rather than one hex digit per symbol.
            if (bitsPerSym < 3)
            {
                bitsPerSym = 4;
            }
            int hexDigitsPerSym = (bitsPerSym + 3) / 4;

            StringBuilder output = new StringBuilder();
            // The condition drops a trailing run shorter than one symbol, so with 6-bit symbols
            // "11111111" yields only one symbol. An input shorter than one symbol gives an empty
            // string.
            for (int position = 0; position <= input.Length - bitsPerSym; position += bitsPerSym)
            {
                string symbol = input.Substring(position, bitsPerSym);
                // Each symbol is padded to the full hex width: with 6 bits, "000011" converts to
                // "3" and is padded to "03".
                output.Append(ZeroPad(Convert(2, 16, symbol), hexDigitsPerSym));
            }
            return output.ToString();
        }

        private static string HexToBinary(string input, int bitsPerSym)
        {
            if (bitsPerSym < 3)
            {
                bitsPerSym = 4;
            }
            int hexDigitsPerSym = (bitsPerSym + 3) / 4;

            StringBuilder output = new StringBuilder();
            for (int position = 0; position <= input.Length - hexDigitsPerSym; position += hexDigitsPerSym)
            {
                string symbol = input.Substring(position, hexDigitsPerSym);
                string bits = Convert(16, 2, symbol);
                // Only the low bitsPerSym bits of each group are kept, then padded back to that
                // width. With 6 bits, "3F" gives "111111" and "05" gives "101", padded to
                // "000101"; with 3 bits, "F" gives "111".
                output.Append(ZeroPad(bits.Substring(Math.Max(0, bits.Length - bitsPerSym)), bitsPerSym));
            }
            return output.ToString();
        }

        /// <summary>
        /// The input must not be longer than len, because a negative count makes the string
        /// constructor throw; both callers bound their symbols to fit.
        /// </summary>
        private static string ZeroPad(string input, int len)
        {
            if (input.Length == len)
            {
                return input;
            }
            // Prepends as many zeros as needed to reach the requested width.
            return new string('0', len - input.Length) + input;
        }

        /// <summary>
        /// Converts a number given as text from one base (2..36) to another
        /// </summary>
        public static string Convert(int from, int to, string s)
        {
            // Problems here are reported as returned text rather than as exceptions.
            if (string.IsNullOrEmpty(s))
            {
                return "Error: Nothing in Input String";
            }
            s = s.ToUpper();
            if (from < 2 || from > 36 || to < 2 || to > 36)
            {
                return "Base requested outside range";
            }

            // digits of the input, least significant first
            int length = s.Length;
            int[] digits = new int[length];
            int count = 0;
            for (int position = length - 1; position >= 0; position--)
            {
                char ch = s[position];
                if (ch >= '0' && ch <= '9')
                {
                    digits[count++] = ch - '0';
                }
                else if (ch >= 'A' && ch <= 'Z')
                {
                    digits[count++] = 10 + (ch - 'A');
                }
                else
                {
                    return "Error: Input string must only contain any of 0-9 or A-Z";
                }
            }

            foreach (int digit in digits)
            {
                if (digit >= from)
                {
                    return "Error: Not a valid number for this input base";
                }
            }

            // powers of the input base and the running sum, both held as digits of the output base
            int maxDigits = length * (from / to + 1);
            // maxDigits is the working width, length times (from/to + 1): converting 2 to 16 uses
            // the input length, and 16 to 2 uses nine times it. The ten spare cells give carries
            // past that width room to land.
            int[] power = new int[maxDigits + 10];
            int[] sum = new int[maxDigits + 10];
            power[0] = 1;

            // Each pass adds digit times from^digitIndex into sum, then multiplies power by from
            // for the next digit. Tracing "1011" from 2 to 16: power runs 1, 2, 4, 8 and sum[0]
            // reaches 1+2+8 = 11, which prints as B.
            for (int digitIndex = 0; digitIndex < length; digitIndex++)
            {
                for (int position = 0; position < maxDigits; position++)
                {
                    sum[position] += power[position] * digits[digitIndex];
                    PropagateCarry(sum, position, to);
                }
                for (int position = 0; position < maxDigits; position++)
                {
                    // All cells are multiplied before any carry moves. Carrying inside this loop
                    // would multiply a carry that had already been scaled.
                    power[position] = power[position] * from;
                }
                for (int position = 0; position < maxDigits; position++)
                {
                    PropagateCarry(power, position, to);
                }
            }

            StringBuilder output = new StringBuilder();
            bool significant = false;
            // Scans from the top cell down and skips leading zeros; values 10 and up print as
            // letters. An all-zero sum falls through to "0".
            for (int position = maxDigits; position >= 0; position--)
            {
                if (sum[position] != 0)
                {
                    significant = true;
                }
                if (significant)
                {
                    output.Append(sum[position] < 10 ? (char)(sum[position] + '0') : (char)(sum[position] - 10 + 'A'));
                }
            }

            if (output.Length == 0)
            {
                return "0";
            }
            return output.ToString();
        }

        /// <summary>
        /// Reduces number[position] modulo radix and adds the quotient to the next cell, repeating
        /// while that cell also overflows. It always writes position+1, which the spare cells keep
        /// in range.
        /// </summary>
        private static void PropagateCarry(int[] number, int position, int radix)
        {
            int value = number[position];
            do
            {
                int carry = value / radix;
                number[position] = value - carry * radix;
                position++;
                number[position] += carry;
                value = number[position];
            } while (value >= radix);
        }
    }
}
