using System;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
    /// <summary> Calculate codeLevel of total channel symbol rate. </summary>
    public class CalculateUtil
    {
        /// <summary> Gets a modulation scheme string of the specified trace. </summary>
        /// <param name="modSchemeId"> The modulation scheme ID.  </param>
        /// <returns> Modulation scheme string </returns>
        public static string GetModSchemeInString(int modSchemeId)
        {
            // Id 1 has no case of its own, so it shows "---" just like id 2 and any unknown id.
            switch (modSchemeId)
            {
                case 0:
                    return "QPSK";
                case 2:
                    return "---";
                case 3:
                    return "BPSK";
                default:
                    return "---";
            }
        }

        /// <summary>
        /// Gets a corresponding code level from a specified symbol rate.
        /// </summary>
        /// <param name="symbolRate">Specified symbol rate.</param>
        /// <returns>length of the corresponding orthogonal code</returns>
        public static int GetCodeLevel(int symbolRate)
        {
            int len;

            switch (symbolRate)
            {
                case 614400:
                    len = 2;
                    break;
                case 307200:
                    len = 4;
                    break;
                case 153600:
                    len = 8;
                    break;
                case 76800:
                    len = 16;
                    break;
                case 38400:
                    len = 32;
                    break;
                case 19200:
                    len = 64;
                    break;
                case 9600:
                    len = 128;
                    break;
                // Unknown rates give 64, the same as 19200, so an unlisted rate is never reported
                // as an error.
                default:
                    len = 64;
                    break;
            }
            return len;
        }

        /// <summary>
        /// Gets a string of a specified symbol rate.
        /// </summary>
        /// <param name="symbolRate">Specified symbol rate.</param>
        /// <returns>string representing the symbol rate </returns>
        public static string GetSymbolRateString(int symbolRate)
        {
            string sym;

            switch (symbolRate)
            {
                case 614400:
                    sym = "614.4ksps";
                    break;
                case 307200:
                    sym = "307.2ksps";
                    break;
                case 153600:
                    sym = "153.6ksps";
                    break;
                case 76800:
                    sym = "76.8ksps";
                    break;
                case 38400:
                    sym = "38.4ksps";
                    break;
                case 19200:
                    sym = "19.2ksps";
                    break;
                case 9600:
                    sym = "9.6ksps";
                    break;
                default:
                    sym = "";
                    break;
            }
            return sym;
        }

        /// <summary>
        /// Calculate reverse order which is 0 - 63.
        /// </summary>
        /// <param name="baseCodeLevel"> basic code length.</param>
        /// <param name="codeIndex">code number (0-63).</param>
        /// <returns>Reverse code number.</returns>
        public static int ReverseOrder(int baseCodeLevel, int codeIndex)
        {
            int result = 0;
            int[] binLength = new int[baseCodeLevel];
            int i;
            int temp = codeIndex;

            //Convert from Int to Binary 
            if (baseCodeLevel == 1)
            {
                result = codeIndex;
            }
            else
            {
                // Fills binLength with the least significant bit first. Slots that are never
                // written stay 0.
                for (i = 0; i < baseCodeLevel; i++)
                {
                    int remain = 0;
                    int div;
                    div = Math.DivRem(temp, 2, out remain);
                    // When the quotient is 0 or 1, it is the last bit, so it is written to the
                    // next slot and the loop stops.
                    if (div <= 1)
                    {
                        binLength[i] = remain;
                        binLength[i + 1] = div;
                        break;
                    }
                    else
                    {
                        binLength[i] = remain;
                        temp = div;
                    }
                }

                //Convert from Binary to Int 
                for (i = 0; i < baseCodeLevel; i++)
                {
                    result += binLength[i] * (int)(Math.Pow(2, baseCodeLevel - i - 1));
                }
            }
            return result;
        }

        /// <summary>
        /// Gets a string of channel config from a specified symbol rate code number.
        /// </summary>
        /// <param name="symbolRate">Specified symbolRate.</param>
        /// <param name="codeNumber">Specified codeNumber.</param>
        /// <param name="iqPhase">IqPhase-Info: 0 (I-Phase), 1 (Q-Phase), or 2 (IQ).</param>
        /// <param name="isBase">whether to use base or not.</param>
        /// <returns>string representing channel configuration </returns>
        public static string GetChannelConfigString(int symbolRate, int codeNumber, DemodIqBranchType iqPhase, bool isBase)
        {
            string configString;
            int codeLevel = GetCodeLevel(symbolRate);
            string symbolRateString = GetSymbolRateString(symbolRate);

            if (isBase == true)
            {
                configString = @"W" + codeLevel.ToString() + "(" + codeNumber.ToString() + ") " + symbolRateString;
            }
            else
            {
                string iqPhaseString = GetIqPhaseString(iqPhase);
                configString = @"W" + codeLevel.ToString() + "(" + codeNumber.ToString() + "):" + iqPhaseString + " " + symbolRateString;
            }
            return configString;
        }

        /// <summary>
        /// Gets a short string of the specified IQ phase.
        /// </summary>
        /// <param name="iqPhase">IqPhase-Info: 0 (I-Phase), 1 (Q-Phase), or 2 (IQ).</param>
        /// <returns>String of Iq-Info</returns>
        public static string GetIqPhaseString(DemodIqBranchType iqPhase)
        {
            string short_iq;
            switch (iqPhase)
            {
                case DemodIqBranchType.I_PHASE:
                    short_iq = "I";
                    break;
                case DemodIqBranchType.Q_PHASE:
                    short_iq = "Q";
                    break;
                case DemodIqBranchType.IQ_COMBINED:
                default:
                    short_iq = "IQ";
                    break;
            }
            return short_iq;
        }

        /// <summary>
        /// Changes LongCodeMask into int[] in terms of Binary.
        /// </summary>
        /// <param name="longCodeMask">Specified longCodeMask.</param>
        /// <returns>LongCodeMask in terms of int[] </returns>
        public static int[] GetBinLongCodeMask(Int64 longCodeMask)
        {
            int[] binLongCodemask = new int[42];
            Int64 longCodeMask1 = longCodeMask;
            int i;
            Int64 remain;
            Int64 div;

            // For example, 5 sets entry 41 to 1, entry 40 to 0 and entry 39 to 1. All higher
            // entries stay 0.
            for (i = 0; i < 42; i++)
            {
                div = Math.DivRem(longCodeMask1, 2, out remain);
                // When the quotient is 0 or 1, it is the top bit, so it goes one entry higher and
                // the loop stops.
                if (div <= 1)
                {
                    binLongCodemask[41 - i] = (int)remain;
                    binLongCodemask[41 - i - 1] = (int)div;
                    break;
                }
                else
                {
                    binLongCodemask[41 - i] = (int)remain;
                    longCodeMask1 = div;
                }
            }
            return binLongCodemask;
        }

        /// <summary>
        /// Gets a string of hex representation from LongCodeMask in terms of int[] in binary representation.
        /// </summary>
        /// <param name="binLongCodeMask"> long code mask in binary.</param>
        /// <returns>String of Hex representation</returns>
        public static string GetHexLongCodeMask(int[] binLongCodeMask)
        {
            string longCodeMaskHex;
            int[] binLongCodeMaskLocal = binLongCodeMask;
            int[] hex = new int[11];
            // Group i covers entries 41-4i down to 38-4i, with the lowest entry index as the most
            // significant bit. Group 10 holds only 2 bits because 42 = 10 * 4 + 2.
            for (int i = 0; i < 11; i++)
            {
                int loopNum;
                if (i == 10) { loopNum = 2; }
                else { loopNum = 4; }

                //Convert from Binary to Int 
                for (int j = 0; j < loopNum; j++)
                {
                    hex[i] += binLongCodeMaskLocal[41 - (4 * i + j)] * (int)Math.Pow(2, j);
                }
            }

            //Convert from Int To Hex
            longCodeMaskHex = IntToHex(hex[10]);

            for (int i = 1; i < 11; i++)
            {
                longCodeMaskHex += IntToHex(hex[10 - i]);
            }

            return longCodeMaskHex;
        }

        /// <summary>
        /// Gets a string of hex representation from Int.
        /// </summary>
        /// <param name="intNum"> Int (0-15).</param>
        /// <returns>String of Hex representation.</returns>
        public static string IntToHex(int intNum)
        {
            string result;

            if (intNum < 10)
            {
                result = intNum.ToString();
                return result;
            }
            else
            {
                switch (intNum)
                {
                    case 10:
                        return "A";
                    case 11:
                        return "B";
                    case 12:
                        return "C";
                    case 13:
                        return "D";
                    case 14:
                        return "E";
                    default:
                        return "F";
                }
            }
        }

        /// <summary>
        /// Gets a capture interval.
        /// </summary>
        /// <param name="numOfIQPoints">number of acquired samples.</param>
        /// <param name="samplingRate">sampling rate in Hz.</param>
        /// <returns>time in sec</returns>
        public static double GetAdjustedCaptureInterval(int numOfIQPoints, double samplingRate)
        {
            double captureInterval = numOfIQPoints / samplingRate;
            // The fixed margin in seconds that is taken off every capture interval.
            double bufferTime = 0.005d;
            captureInterval -= bufferTime;
            return captureInterval;
        }
    }
}
