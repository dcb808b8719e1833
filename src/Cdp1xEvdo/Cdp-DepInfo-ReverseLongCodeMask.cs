using System;
using System.Linq;
using BriroDor.Types;
using Common;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Cdp1xEvdo
{
    // cascade dependency relationship between Reverse Long Code Mask (Integer) and 
    // Reverse Long Code Mask (Hex)    
    public class RLIHexStrDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IStringParameter _iHexStr;
        private IDoubleParameter _iLongCodeMask;
        private static Type[] _superiors = new Type[] { typeof(RLILongCodeMaskDepInfo) };
        public RLIHexStrDepInfo(IDataDictionary data)
            : base(data.SafeGet<IStringParameter>(RLNameStringResults.IHexString), data, _superiors)
        {
            _iHexStr = data.SafeGet<IStringParameter>(RLNameStringResults.IHexString);
            _iLongCodeMask = data.SafeGet<IDoubleParameter>("ILongCodeMask");
        }

        /// <summary>
        /// The string is set from the number before base adjustment runs, so base processing sees
        /// the updated text.
        /// </summary>
        public override void Adjust()
        {
            _iHexStr.Value = DecimalValToHexValUtilities.DecimalToHex(_iLongCodeMask.Value);
            base.Adjust();
        }
    }
    public class RLILongCodeMaskDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// An empty superior list makes the mask a root: nothing in this file drives it.
        /// </summary>
        private static Type[] _superiors = new Type[0];
        private IDoubleParameter _iLongCodeMask;
        public RLILongCodeMaskDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>("ILongCodeMask"), data, _superiors)
        {
            _iLongCodeMask = data.SafeGet<IDoubleParameter>("ILongCodeMask");
        }

    }

    // cascade dependency relationship Reverse  Long Code Mask (Int) and 
    // Reverse Long Code Mask (Hex)
    public class RLQHexStrDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IStringParameter _qHexStr;
        private IDoubleParameter _qLongCodeMask;
        private static Type[] _superiors = new Type[] { typeof(RLQLongCodeMaskDepInfo) };
        public RLQHexStrDepInfo(IDataDictionary data)
            : base(data.SafeGet<IStringParameter>(RLNameStringResults.QHexString), data, _superiors)
        {
            _qHexStr = data.SafeGet<IStringParameter>(RLNameStringResults.QHexString);
            _qLongCodeMask = data.SafeGet<IDoubleParameter>("QLongCodeMask");
        }
        /// <summary>
        /// Mirrors the I-side conversion for the Q mask.
        /// </summary>
        public override void Adjust()
        {
            _qHexStr.Value = DecimalValToHexValUtilities.DecimalToHex(_qLongCodeMask.Value);
            base.Adjust();
        }
    }

    public class RLQLongCodeMaskDepInfo : global::Common.DR.DataObjDepInfo
    {
        private static Type[] _superiors = new Type[0];
        private IDoubleParameter _qLongCodeMask;
        public RLQLongCodeMaskDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>("QLongCodeMask"), data, _superiors)
        {
            _qLongCodeMask = data.SafeGet<IDoubleParameter>("QLongCodeMask");
        }

    }
    public class DecimalValToHexValUtilities
    {
        /// <summary>
        /// Converts a non-negative double into an 11-character, zero-padded, uppercase hex string,
        /// e.g. 255 becomes "000000000FF".
        /// </summary>
        public static string DecimalToHex(double decimalVal)
        {
            // Negative input returns all zeros instead of converting.
            if (decimalVal < 0)
            {
                return "00000000000";
            }
            // Inputs above this limit return the fixed string "3FFFFFFFFFF".
            if (decimalVal > 4.398046511103e+12)
            {
                return "3FFFFFFFFFF";
            }
            double result;
            double quotientVar = decimalVal;
            double numForDivide = decimalVal;
            double divisor = 16;
            // Starts as 11 zeros; digits overwrite positions counted from the right, so unused
            // high positions stay '0'.
            string formattedHexStr = "00000000000";
            string hexDigit;
            int chrIndex = 0;

            // Divide decimalVal step by step, until result is 0.
            while (quotientVar >= divisor)
            {
                // Each pass splits off the remainder as the next lower digit. For 255, the
                // quotient is 15 and the remainder 15, giving 'F' at position 0. A fractional part
                // ends up in the lowest remainder and is dropped by the int cast, e.g. 16.5 gives
                // "...10".
                quotientVar = System.Math.Floor(numForDivide / divisor);
                result = numForDivide - quotientVar * divisor;
                numForDivide = quotientVar;

                // Get hexadecimal digit of last sub result, and replace in the right place.
                hexDigit = GetHexDigit((int)result, true);
                // Once the quotient falls below 16 the loop stops; for input under 16 it never
                // runs and only the final digit is written.
                formattedHexStr = ReplaceIndexedCharInString(formattedHexStr, chrIndex++, hexDigit);
            }

            // Reach final result, get its corresponding hexadecimal digit and replace
            hexDigit = GetHexDigit((int)quotientVar, true);
            // Writes the last quotient as the highest digit, e.g. the second 'F' of 255 at
            // position 1.
            formattedHexStr = ReplaceIndexedCharInString(formattedHexStr, chrIndex++, hexDigit);
            return formattedHexStr;
        }

        // Returns corresponding hexadecimal digit of a decimal value, the input decimalDigit is from 0 to 15.
        // If convert a big number more than 16, you need call this function multiple times to get hexadecimal string(Not digit).
        private static string GetHexDigit(int decimalDigit, bool isCapital)
        {
            // Out-of-range digits produce a single space.
            if (decimalDigit < 0 || decimalDigit > 15)
            {
                // Wrong input parameters
                return " ";
            }

            string hexDigit;
            if (decimalDigit < 10)
            {
                hexDigit = (decimalDigit).ToString();
            }
            else
            {
                switch (decimalDigit)
                {
                    case 10:
                        hexDigit = isCapital ? "A" : "a";
                        break;
                    case 11:
                        hexDigit = isCapital ? "B" : "b";
                        break;
                    case 12:
                        hexDigit = isCapital ? "C" : "c";
                        break;
                    case 13:
                        hexDigit = isCapital ? "D" : "d";
                        break;
                    case 14:
                        hexDigit = isCapital ? "E" : "e";
                        break;
                    case 15:
                        hexDigit = isCapital ? "F" : "f";
                        break;
                    default:
                        hexDigit = "0";      // never run into here
                        break;
                }
            }
            return hexDigit;
        }

        /// <summary>
        /// Replaces one character, with the index counted from the right end. For example, index 0
        /// on "000" changes the last character.
        /// </summary>
        private static string ReplaceIndexedCharInString(string strSource, int intIndex, string strChar)
        {
            if (strSource == null)
            {
                return "";
            }
            if (strChar == null)
            {
                return strSource;
            }
            if (strChar.Length == 0)
            {
                return strSource;
            }
            // Only the first character of a longer replacement is used, so the string length never
            // changes.
            if (strChar.Length != 1)
            {
                strChar = strChar.Substring(0, 1);
            }
            int lenSource = strSource.Length;
            // An index beyond the string leaves it unchanged, so digits past the 11th are silently
            // lost.
            if (intIndex < 0 || intIndex > (lenSource - 1))
            {
                return strSource;
            }
            // Converts the right-based index to a left-based one: length 11 and index 0 give
            // position 10.
            int realIndex = lenSource - 1 - intIndex;
            string strTempleft = strSource.Substring(0, realIndex);
            if (strTempleft == null)
            {
                strTempleft = "";
            }
            string strTempRight = strSource.Substring(realIndex + 1, lenSource - realIndex - 1);
            if (strTempRight == null)
            {
                strTempRight = "";
            }
            strSource = strTempleft + strChar + strTempRight;
            return strSource;
        }

    }
}
