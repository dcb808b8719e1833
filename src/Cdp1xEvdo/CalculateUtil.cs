using System;

namespace BriroDor.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// CalculateUtil class is to define methods of computing or symbol converting.
    /// </summary>
    public class CalculateUtil
    {
        /// <summary>
        /// Returns the name of the modulation scheme for the given id.
        /// </summary>
        /// <param name="modSchemeId">0 -> BPSK, 1 -> QPSK, 2 -> 8PSK</param>
        /// <returns>Modulation scheme name, or "---" for an unknown id</returns>
        public static string GetModSchemeInString(int modSchemeId)
        {
            // Ids outside 0 to 2, including negatives, fall through to "---" rather than throwing.
            if (modSchemeId == 0)
            {
                return "BPSK";
            }
            else if (modSchemeId == 1)
            {
                return "QPSK";
            }
            else if (modSchemeId == 2)
            {
                return "8PSK";
            }
            else
            {
                return "---";
            }
        }

        /// <summary>
        /// Returns appropriate Symbol rate according to the passed code level.
        /// <remarks>
        /// The symbol rate is calculated as 1.2288Mcps / codeLevel.
        /// </remarks>
        /// </summary>
        /// <param name="codeLevel">
        /// Code level. Code level 2 = 1.2288Mcps / 2, ... code level 128 = 1.2288Mcps / 128
        /// </param>
        /// <returns>Appropriate symbol rate according to the passed code level</returns>
        public static int GetSymbolRate(int codeLevel)
        {
            int symbolRate;
            // Every branch computes the same 1228800 / codeLevel, so code level 8 gives 153600 and
            // 128 gives 9600; any other positive value is divided the same way with integer
            // truncation, and a code level of 0 throws DivideByZeroException.
            if (codeLevel == 2)
            {
                symbolRate = 614400; // 1228800 / 2
            }
            else if (codeLevel == 4)
            {
                symbolRate = 1228800 / codeLevel;
            }
            else if (codeLevel == 8)
            {
                symbolRate = 1228800 / codeLevel;
            }
            else if (codeLevel == 16)
            {
                symbolRate = 1228800 / codeLevel;
            }
            else if (codeLevel == 32)
            {
                symbolRate = 1228800 / codeLevel;
            }
            else if (codeLevel == 64)
            {
                symbolRate = 1228800 / codeLevel;
            }
            else if (codeLevel == 128)
            {
                symbolRate = 1228800 / codeLevel;
            }

            else
            {
                symbolRate = 1228800 / codeLevel;
            }
            return symbolRate;
        }

        /// <summary>
        /// reverse the order of binary number.
        /// </summary>
        /// <param name="baseCodeLevel">
        /// base code level
        /// </param>
        /// <param name="codeIndex">
        /// code index
        /// </param>
        /// <returns>
        /// Code index with its bit order reversed.
        /// </returns>
        public static int ReverseOrder(int baseCodeLevel, int codeIndex)
        {
            int reverseOrderedCodeIndex = 0;

            // The array holds one bit slot per unit of baseCodeLevel, so baseCodeLevel acts as a
            // bit count here, not as a code length.
            int[] tempReverseArray = new int[baseCodeLevel]; // temp reverse array

            int tempCodeNum = codeIndex;

            // check if it's the code level 1 case.
            if (baseCodeLevel == 1)
            {
                // With a single bit, reversal leaves the index unchanged, and the loop below would
                // also index past the one-element array.
                reverseOrderedCodeIndex = codeIndex;
            }
            else
            {
                for (int i = 0; i < baseCodeLevel; i++)
                {
                    int remainder = 0;
                    // Bits are stored least significant first, so the second loop reads them back
                    // in reverse weight order.
                    int quotient = System.Math.DivRem(tempCodeNum, 2, out remainder);

                    // Once the quotient is 0 or 1 it is the top bit, so both the last remainder
                    // and the quotient are stored and the loop stops. For codeIndex 6 with 3 bits:
                    // 6 gives remainder 0 and quotient 3, then 3 gives remainder 1 and quotient 1,
                    // so the array becomes [0,1,1] and the result is 0*4 + 1*2 + 1*1 = 3.
                    if (quotient <= 1)
                    {
                        tempReverseArray[i] = remainder;
                        // Writes one slot past i, so codeIndex must fit in baseCodeLevel bits or
                        // this index runs off the array.
                        tempReverseArray[i + 1] = quotient;
                        break;
                    }
                    else
                    {
                        tempReverseArray[i] = remainder;
                        tempCodeNum = quotient;
                    }
                }

                for (int i = 0; i < baseCodeLevel; i++)
                {
                    // Slot i gets weight 2^(baseCodeLevel - i - 1), so the least significant input
                    // bit becomes the most significant output bit.
                    reverseOrderedCodeIndex = reverseOrderedCodeIndex +
                        tempReverseArray[i] * (int)System.Math.Pow(2.0, (baseCodeLevel - i - 1));
                }
            }
            return reverseOrderedCodeIndex;
        }

        /// <summary>
        /// Returns binary number of Long Code Mask in array from passed Long Code Mask in decimal.
        /// </summary>
        /// <param name="longCodeMask">Long Code Mask in decimal.</param>
        /// <returns terms="array">Binary number of input argument(longCodeMask) in array</returns>
        public static int[] GetBinLongCodeMask(long longCodeMask)
        {
            // The result is most significant bit first: index 41 holds bit 0 and index 0 holds bit
            // 41.
            int[] binLongCodeMask = new int[42]; // 42 bits since Long code is 42 bits
            long tempLongCodeMask = longCodeMask;
            for (int i = 0; i < 42; i++)
            {
                long remainder = 0;
                long quotient = System.Math.DivRem(tempLongCodeMask, 2, out remainder);
                // A mask of 0 or 1 stops on the first pass and writes the quotient into index 40,
                // which is always 0 at that point. Mask 5 fills index 41 with 1, index 40 with 0
                // and index 39 with 1.
                if (quotient <= 1)
                {
                    binLongCodeMask[41 - i] = (int)remainder;
                    binLongCodeMask[41 - i - 1] = (int)quotient;
                    break;
                }
                else
                {
                    binLongCodeMask[41 - i] = (int)remainder;
                    tempLongCodeMask = quotient;
                }
            }
            return binLongCodeMask;
        }

        /// <summary>
        /// Return the number of symbol per slot for specific symbol rate.
        /// <remarks>
        /// 1 slot = 2048 chips of 1.2288Mcha/s (like CDMA IS95)
        /// The number of symbol for specific code level could be calculated 
        /// as (slot numbers) 2048 / (code level).
        /// </remarks> 
        /// </summary>
        /// <param name="symbolRate">Symbol rate</param>
        /// <returns>
        /// The number of symbol per slot for specific symbol rate.
        /// </returns>
        public static int GetNumberOfSymbolPerSlot(int symbolRate)
        {
            // Symbol rate is first turned back into a code level. For 76800 that is 16, and 2048 /
            // 16 gives 128 symbols per slot. A rate above 1228800 makes the level 0 and the next
            // line divides by zero.
            int numOfSymbols = 1228800 / symbolRate;
            numOfSymbols = 2048 / numOfSymbols;
            return numOfSymbols;
        }

        /// <summary>
        /// Converts a spreading code length to the number of bits needed to represent it.
        /// </summary>
        /// <param name="spreadingCodeLength">Spreading code length</param>
        /// <returns>Number of doublings from 1 needed to reach the spreading code length</returns>
        public static int SpreadingCodeLengthToCodeLevel(int spreadingCodeLength)
        {
            int numberOfBits = 0;

            // This is the ceiling of log2. Length 64 gives 6, length 100 gives 7, and lengths 0
            // and 1 both give 0.
            for (int i = 1; i < spreadingCodeLength; i *= 2)
            {
                numberOfBits++;
            }
            return numberOfBits;
        }

        /// <summary>
        /// Get short string for the Forward Channel that compare with ChannelConfig.
        /// </summary>
        /// <param name="SymbleRate">int</param>
        /// <param name="codeNumber">int</param>
        /// <param name="iqPhase">IQBranch</param>
        /// <param name="isCombined">combined option</param>
        /// <returns>string</returns>
        public static string GetChannelConfigString(int SymbleRate, int codeNumber, IQBranch iqPhase, bool isCombined)
        {
            string retVal;

            // An unknown rate gives code level -999 and an empty rate string, so the label becomes
            // "W-999(n)" with no rate text and no error.
            int codeLevel = GetCodeLevel(SymbleRate);
            string symbolRateString = GetSymbolRateString(SymbleRate);
            if (isCombined) // If it's in Code Domain Power, you don't need IQPhase
            {
                // The combined form leaves out the I/Q branch, for example "W16(3) 76.8ksps"; the
                // split form inserts it, as in "W16(3):I 76.8ksps".
                retVal = "W" + codeLevel.ToString() + "(" + codeNumber.ToString() + ") " + symbolRateString;
            }
            else
            {
                string iqPhaseString = GetIqPhaseString(iqPhase);
                retVal = "W" + codeLevel.ToString() + "(" + codeNumber.ToString() + "):" 
                    + iqPhaseString + " " + symbolRateString;
            }
            return retVal;
        }

        /// <summary>
        /// Gets channel configuration string for reverse link.
        /// </summary>
        /// <param name="SymbleRate">Symbole rate passed in integer type</param>
        /// <param name="codeNumber">Code index</param>
        /// <param name="iqPhase">RI/RQ branch</param>
        /// <param name="isCombined">combined option</param>
        /// <returns>Channel configuration string</returns>
        public static string RLGetChannelConfigString(int SymbleRate, int codeNumber, RLIQBranch iqPhase, bool isCombined)
        {
            string retVal;

            // Reverse link labels use the same code level and rate tables as the forward link;
            // only the branch enum and its string mapping differ.
            int codeLevel = GetCodeLevel(SymbleRate);
            string symbolRateString = GetSymbolRateString(SymbleRate);
            if (isCombined) // If it's in Code Domain Power, you don't need IQPhase
            {
                retVal = "W" + codeLevel.ToString() + "(" + codeNumber.ToString() + ") " + symbolRateString;
            }
            else
            {
                string iqPhaseString = RLGetIqPhaseString(iqPhase);
                retVal = "W" + codeLevel.ToString() + "(" + codeNumber.ToString() + "):"
                    + iqPhaseString + " " + symbolRateString;
            }
            return retVal;
        }

        /// <summary>
        /// Returns a channel IQ phase string from given parameters that is used to list each channel configuration.
        /// </summary>
        /// <param name="iqPhase">
        /// channelIqPhase: ICH, QPH or both.
        /// </param>
        /// <returns>
        /// string:
        /// "I" for the I phase, "Q" for the Q phase, otherwise "IQ"
        /// </returns>
        public static string GetIqPhaseString(IQBranch iqPhase)
        {
            if (iqPhase == IQBranch.IPH)
            {
                return "I"; // Only I in I/Q is checked.
            }
            else if (iqPhase == IQBranch.QPH)
            {
                return "Q"; // Only Q in I/Q is checked.
            }
            else
            {
                // Any value other than ICH or QPH, including values not defined in the enum, maps
                // to "IQ".
                return "IQ"; // Both of I/Q is checked
            }
        }

        /// <summary>
        /// Returns an IQ phase's string in R/L link side.
        /// </summary>
        /// <param name="iqPhase">R/L link's IQ phase</param>
        /// <returns>string converted to R/L link's iq phase</returns>
        public static string RLGetIqPhaseString(RLIQBranch iqPhase)
        {
            if (iqPhase == RLIQBranch.IPH)
            {
                return "I"; // Only I in I/Q is checked.
            }
            else if (iqPhase == RLIQBranch.QPH)
            {
                return "Q"; // Only Q in I/Q is checked.
            }
            else
            {
                // Any value other than ICH or QPH, including values not defined in the enum, maps
                // to "IQ".
                return "IQ"; // Both of I/Q is checked
            }
        }

        /// <summary>
        /// Returns Symbol rate string between 2.4kps and 614.4kps for given symbolRate.
        /// If the given parameter doesn't fit the symbol rate, then it returns an empty string.
        /// </summary>
        /// <param name="symbolRate">Symbol rate value between 2400 and 614400.</param>
        /// <returns>Symbol rate string between 2.4kps and 614.4kps</returns>
        public static string GetSymbolRateString(int symbolRate)
        {
            string retVal;
            // Only the nine exact power-of-two divisions of 1228800 are recognised; any other
            // rate, even one close to these, returns an empty string.
            if (symbolRate == 614400)
            {
                retVal = "614.4ksps";
            }
            else if (symbolRate == 307200)
            {
                retVal = "307.2ksps";
            }
            else if (symbolRate == 153600)
            {
                retVal = "153.6ksps";
            }
            else if (symbolRate == 76800)
            {
                retVal = "76.8ksps";
            }
            else if (symbolRate == 38400)
            {
                retVal = "38.4ksps";
            }
            else if (symbolRate == 19200)
            {
                retVal = "19.2ksps";
            }
            else if (symbolRate == 9600)
            {
                retVal = "9.6ksps";
            }
            else if (symbolRate == 4800)
            {
                retVal = "4.8ksps";
            }
            else if (symbolRate == 2400)
            {
                retVal = "2.4ksps";
            }
            else
            {
                retVal = "";
            }
            return retVal;
        }

        /// <summary>
        /// Returns a code level when given a symbol rate.
        /// </summary>
        /// <param name="symbolRate">Represents a symbol rate between 2.4ksps and 614.4ksps</param>
        /// <returns>Code level, or -999 for an unknown symbol rate</returns>
        public static int GetCodeLevel(int symbolRate)
        {
            int retVal;
            // This is the inverse of GetSymbolRate for levels 2 through 512, where level = 1228800
            // / rate. The -999 sentinel must be checked before it is used as a divisor or a
            // length.
            if (symbolRate == 614400)
            {
                retVal = 2;
            }
            else if (symbolRate == 307200)
            {
                retVal = 4;
            }
            else if (symbolRate == 153600)
            {
                retVal = 8;
            }
            else if (symbolRate == 76800)
            {
                retVal = 16;
            }
            else if (symbolRate == 38400)
            {
                retVal = 32;
            }
            else if (symbolRate == 19200)
            {
                retVal = 64;
            }
            else if (symbolRate == 9600)
            {
                retVal = 128;
            }
            else if (symbolRate == 4800)
            {
                retVal = 256;
            }
            else if (symbolRate == 2400)
            {
                retVal = 512;
            }
            else
            {
                retVal = -999;
            }
            return retVal;
        }

    }
}
