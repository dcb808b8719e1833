/*
 * Static helpers shared by W-CDMA demodulation measurements: they gate UI parameters on license
 * flags, convert between symbol rate, code level and chip counts, build channel labels, and run
 * min/max, copy, allocate and pad routines over trace arrays. The class holds no state of its own;
 * the only shared data is the read-only scale-per-division table. The rate conversions all use the
 * same ladder, where code level L means 2^L chips per symbol and a rate of 3,840,000 / 2^L symbols
 * per second. GetCodeLevel and GetSymbolRateString feed the label builders GetChannelConfigString
 * and CreateCodeInfo. The array helpers take ref buffers and replace them only when the length
 * changes, so a caller can keep passing the same buffer.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using Agilent.Common.MemoryManager;
using BriroDor.Graph;
using BriroDor.InstInterfaces;
using BriroDor.LicenseHandlerInterfaces;
using BriroDor.LogicalLicenseInterfaces;
using BriroDor.Measurements.WcdmaEnums;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DemodMeasUtil
{
    /// <summary>
    /// Stateless utility class whose members are all static, so it needs no instance and no call
    /// order beyond what each method states.
    /// </summary>
    public class WcdmaCommonUtil
    {
        // Chips on each side of the centre covered by the interpolating impulse response.
        public const int SingleSideSymbolUnits = 8;

        // W-CDMA carrier spacing in Hz (same as the default centre-frequency step).
        public const double WcdmaChannelSpacing = 5e6;

        /// <summary>
        /// Shortcut for CheckWcdmaEnhancedLicense with option A, using the same "WCDMA" feature
        /// key.
        /// </summary>
        public static bool CheckWcdmaEnhancedLicenseA()
        {
            return LicenseUtil.IsFlagLicensed("WCDMA", WCDMAType.ENHANCED_OPT_A);
        }

        public static bool CheckWcdmaEnhancedLicense(WCDMAType enhancedType)
        {
            return LicenseUtil.IsFlagLicensed("WCDMA", enhancedType);
        }

        /// <summary>
        /// Makes a parameter's availability follow a license flag. The dictionary must hold an
        /// IParameter under the given name, because the result is dereferenced without a null
        /// check.
        /// </summary>
        public static void SetEnableOfParameterByLicense(IDataDictionary dic, string name, WCDMAType license)
        {
            bool enable = WcdmaCommonUtil.CheckWcdmaEnhancedLicense(license);
            IParameter parameter = (IParameter)dic.SafeGet<IParameter>(name);
            // Both the current and the default enable state get the same flag, so the parameter's
            // default state and its live state stay in step with the license.
            parameter.Enabled = enable;
            parameter.DefaultEnableState = enable;
        }

        /// <summary>
        /// Registers a handler under the "WCDMA" key of the logical license handler.
        /// UnsubscribeFromLicenseHandler removes it again under the same key.
        /// </summary>
        public static void SubscribeToLicenseHandler(System.EventHandler eventHandler)
        {
            ILogicalLicenseHandler licenseHandler = LicenseHandlerHelper.GetLicenseHandler();
            licenseHandler.Subscribe("WCDMA", eventHandler);
        }

        /// <summary>
        /// Counterpart of SubscribeToLicenseHandler. It fetches the license handler again instead
        /// of keeping a reference, so neither method stores state.
        /// </summary>
        public static void UnsubscribeFromLicenseHandler(System.EventHandler eventHandler)
        {
            ILogicalLicenseHandler licenseHandler = LicenseHandlerHelper.GetLicenseHandler();
            licenseHandler.UnSubscribe("WCDMA", eventHandler);
        }

        /// <summary>
        /// The equalizer capability needs both the license flag and hardware support.
        /// </summary>
        public static bool IsMEQCapabilityAvailable(Hashtable platformDatabase)
        {
            bool hasMEQLicense = WcdmaCommonUtil.CheckWcdmaEnhancedLicense(WCDMAType.ENHANCED_OPT_MEQUALIZER);
            // With &&, the platform hardware query runs only when the license check passes.
            bool isAvailable = hasMEQLicense && PlatformUtils.IsMEQHardwareCapabilityAvailable(platformDatabase);
            return isAvailable;
        }

        /// <summary>
        /// Reads the platform table from the same dictionary that holds the "MEqualizer Mode" enum
        /// parameter, then enables or disables that parameter the same way
        /// SetEnableOfParameterByLicense does.
        /// </summary>
        public static void SetEnableOfMEQParameter(IDataDictionary dic)
        {
            Hashtable platformDatabase = dic.SafeGet<Hashtable>("PlatformDatabase");
            bool isMeqCapabilityAvailable = IsMEQCapabilityAvailable(platformDatabase);
            IEnumParameter parameter =(IEnumParameter)dic.SafeGet<IEnumParameter>("MEqualizer Mode");
            parameter.Enabled = isMeqCapabilityAvailable;
            parameter.DefaultEnableState = isMeqCapabilityAvailable;
        }

        /// <summary>
        /// Linear scan seeded with double.MinValue, so an empty array returns double.MinValue and
        /// not an error. Math.Max returns NaN when either argument is NaN, so a single NaN element
        /// makes the result NaN.
        /// </summary>
        public static double GetMaximum(double[] inputVector)
        {
            double maxValue = double.MinValue;
            int vecLen = inputVector.Length;

            for (int idx = 0; idx < vecLen; idx++)
            {
                maxValue = Math.Max(maxValue, inputVector[idx]);
            }

            return maxValue;
        }

        /// <summary>
        /// Mirror of GetMaximum, seeded with double.MaxValue, which is therefore the result for an
        /// empty array.
        /// </summary>
        public static double GetMinimum(double[] inputVector)
        {
            double minValue = double.MaxValue;
            int vecLen = inputVector.Length;

            for (int idx = 0; idx < vecLen; idx++)
            {
                minValue = Math.Min(minValue, inputVector[idx]);
            }

            return minValue;
        }

        /// <summary>
        /// Largest absolute value, seeded with 0. An empty vector gives 0 and the result is never
        /// negative; for example {-3, 2} gives 3.
        /// </summary>
        public static double GetAbsMaximum(SpannedArray<float> inputVector)
        {
            double maxValue = 0;
            int vecLen = inputVector.Length;

            for (int idx = 0; idx < vecLen; idx++)
            {
                maxValue = Math.Max(maxValue, Math.Abs(inputVector[idx]));
            }

            return maxValue;
        }

        public static double GetAbsMaximum(float[] inputVector)
        {
            double maxValue = 0;
            int vecLen = inputVector.Length;

            for (int idx = 0; idx < vecLen; idx++)
            {
                maxValue = Math.Max(maxValue, Math.Abs(inputVector[idx]));
            }

            return maxValue;
        }

        /// <summary>
        /// Smallest absolute value. It is seeded with double.MaxValue, so an empty vector returns
        /// double.MaxValue; for example {-3, 2} gives 2.
        /// </summary>
        public static double GetAbsMinimum(SpannedArray<float> inputVector)
        {
            double minValue = double.MaxValue;
            int vecLen = inputVector.Length;

            for (int idx = 0; idx < vecLen; idx++)
            {
                minValue = Math.Min(minValue, Math.Abs(inputVector[idx]));
            }

            return minValue;
        }

        /// <summary>
        /// Converts each list element to double with the invariant culture before comparing it, so
        /// string elements parse with '.' as the decimal separator. An empty list returns
        /// double.MinValue.
        /// </summary>
        public static double GetMaximumOnListValue(ListValue listValueTrace)
        {
            double maxValue = double.MinValue;
            int arrayLen = listValueTrace.Length;
            for (int index = 0; index < arrayLen; index++)
            {
                maxValue = Math.Max(maxValue, Convert.ToDouble(listValueTrace[index], CultureInfo.InvariantCulture));
            }

            return maxValue;
        }

        public static double GetMinimumOnListValue(ListValue listValueTrace)
        {
            double minValue = double.MaxValue;
            int arrayLen = listValueTrace.Length;
            for (int index = 0; index < arrayLen; index++)
            {
                minValue = Math.Min(minValue, Convert.ToDouble(listValueTrace[index], CultureInfo.InvariantCulture));
            }

            return minValue;
        }

        /// <summary>
        /// Like GetAbsMaximum but over a ListValue; seeded with 0, so an empty list returns 0.
        /// </summary>
        public static double GetAbsMaximumOnListValue(ListValue listValueTrace)
        {
            double maxValue = 0;
            int arrayLen = listValueTrace.Length;
            for (int index = 0; index < arrayLen; index++)
            {
                maxValue = Math.Max(maxValue, Math.Abs(Convert.ToDouble(listValueTrace[index], CultureInfo.InvariantCulture)));
            }

            return maxValue;
        }

        public static double GetAbsMinimumOnListValue(ListValue listValueTrace)
        {
            double minValue = double.MaxValue;
            int arrayLen = listValueTrace.Length;
            for (int index = 0; index < arrayLen; index++)
            {
                minValue = Math.Min(minValue, Math.Abs(Convert.ToDouble(listValueTrace[index])));
            }

            return minValue;
        }

        /// <summary>
        /// Floor of log2, found by shifting right until the value reaches zero. For 8 the values
        /// are 4, 2, 1, 0, giving 3; 12 also gives 3; 1, 0 and negative inputs give 0.
        /// </summary>
        public static int CalcIntLog2(int intValue)
        {
            int maxShiftBit = 30;
            int idx;

            // The cap of 30 shifts bounds the loop. A positive int has at most 31 significant
            // bits, so int.MaxValue ends with idx = 30, which is still its floor log2.
            for (idx = 0; idx < maxShiftBit; idx++)
            {
                intValue >>= 1;
                if (intValue <= 0)
                {
                    break;
                }
            }
            return idx;
        }

        public static double ClipAsPositive(double inValue)
        {
            if (inValue < 0)
            {
                return 0.0;
            }
            else
            {
                return inValue;
            }
        }

        /// <summary>
        /// Peak magnitude of paired I/Q samples over the shorter of the two vectors; empty input
        /// gives 0.
        /// </summary>
        public static float GetMaxMagnitude(SpannedArray<float> realVector, SpannedArray<float> imagVector)
        {
            int vecLen = Math.Min(realVector.Length, imagVector.Length);

            float maxMagSqr = 0;
            float thisMagSqr;

            for (int idx = 0; idx < vecLen; idx++)
            {
                float thisReal = realVector[idx];
                float thisImag = imagVector[idx];
                // Squared magnitudes are compared so that only one square root is taken, at the
                // end; comparing squares gives the same order. Because the test is a strict '<', a
                // NaN sample never replaces the running peak.
                thisMagSqr = thisReal * thisReal + thisImag * thisImag;
                if (maxMagSqr < thisMagSqr)
                {
                    maxMagSqr = thisMagSqr;
                }
            }

            // For the single sample (3, 4) the squared peak is 25 and the result is 5.
            return (float)Math.Sqrt(maxMagSqr);
        }

        public static float GetMaxMagnitude(float[] realVector, float[] imagVector)
        {
            int vecLen = Math.Min(realVector.Length, imagVector.Length);

            float maxMagSqr = 0;
            float thisMagSqr;

            for (int idx = 0; idx < vecLen; idx++)
            {
                float thisReal = realVector[idx];
                float thisImag = imagVector[idx];
                thisMagSqr = thisReal * thisReal + thisImag * thisImag;
                if (maxMagSqr < thisMagSqr)
                {
                    maxMagSqr = thisMagSqr;
                }
            }

            return (float)Math.Sqrt(maxMagSqr);
        }

        /// <summary>
        /// Divides each I/Q pair in place by refMag, up to the shorter length. Passing the result
        /// of GetMaxMagnitude scales the peak sample to magnitude 1.
        /// </summary>
        public static void NormalizeVector(float refMag, SpannedArray<float> realVector, SpannedArray<float> imagVector)
        {
            int vecLen = Math.Min(realVector.Length, imagVector.Length);

            // A zero reference would turn every sample into infinity or NaN, so the vectors are
            // left unchanged instead.
            if (refMag == 0.0)
            {
                return;
            }

            for (int idx = 0; idx < vecLen; idx++)
            {
                realVector[idx] /= refMag;
                imagVector[idx] /= refMag;
            }
        }

        public static void NormalizeVector(float refMag, float[] realVector, float[] imagVector)
        {
            int vecLen = Math.Min(realVector.Length, imagVector.Length);

            if (refMag == 0.0)
            {
                return;
            }

            for (int idx = 0; idx < vecLen; idx++)
            {
                realVector[idx] /= refMag;
                imagVector[idx] /= refMag;
            }
        }

        /// <summary>
        /// Maps 0-15 to one hex character, with letter case set by isCapital. For example 11 gives
        /// "B", or "b" when isCapital is false.
        /// </summary>
        public static string GetHexDigit(int decimalDigit, bool isCapital)
        {
            string hexSymbol;
            if (decimalDigit < 10)
            {
                hexSymbol = decimalDigit.ToString();
            }
            else
            {
                switch (decimalDigit)
                {
                    case 10:
                        hexSymbol = isCapital ? "A" : "a";
                        break;

                    case 11:
                        hexSymbol = isCapital ? "B" : "b";
                        break;

                    case 12:
                        hexSymbol = isCapital ? "C" : "c";
                        break;

                    case 13:
                        hexSymbol = isCapital ? "D" : "d";
                        break;

                    case 14:
                        hexSymbol = isCapital ? "E" : "e";
                        break;

                    case 15:
                        hexSymbol = isCapital ? "F" : "f";
                        break;

                    // Values above 15 fall back to "0" and do not throw.
                    default:
                        hexSymbol = "0";
                        break;
                }
            }

            return hexSymbol;
        }

        /// <summary>
        /// Formats a value as hex with no leading zeros, except that values below 16 always get two
        /// characters; for example 10 gives "0A".
        /// </summary>
        public static string GetHexMultiDigits(int decimalDigit, bool isCapital)
        {
            if (decimalDigit < 16)
            {
                return "0" + GetHexDigit(decimalDigit, isCapital);
            }

            int numOfDigit = 0;
            int tmpDecimal = decimalDigit;
            // Counts hex digits by shifting out 4 bits at a time. For 255 the value goes 15, then
            // 0, giving 2 digits; 256 needs 3. The cap of 100 is far above the 8 nibbles a
            // positive int can have.
            for (int i = 0; i < 100; i++)
            {
                tmpDecimal >>= 4;
                numOfDigit++;

                if (tmpDecimal <= 0)
                {
                    break;
                }
            }

            StringBuilder strBuilder = new StringBuilder();

            // Emits nibbles from most to least significant. For 255: j = 2 gives (255 >> 4) & 0xf
            // = 15, shown as "F", and j = 1 gives another "F", so the result is "FF".
            for (int j = numOfDigit; j > 0; j--)
            {
                strBuilder.Append(GetHexDigit((decimalDigit >> ((j - 1) * 4)) & 0xf, isCapital));
            }

            return strBuilder.ToString();
        }

        /// <summary>
        /// Inverse of GetHexDigit for a one-character string, accepting either case. Any other
        /// string, including longer ones, gives 0 rather than an error.
        /// </summary>
        public static int HexDigitToDecimal(string hexDigit)
        {
            int decimalDigit;
            switch (hexDigit)
            {
                case "0":
                    decimalDigit = 0;
                    break;

                case "1":
                    decimalDigit = 1;
                    break;

                case "2":
                    decimalDigit = 2;
                    break;

                case "3":
                    decimalDigit = 3;
                    break;

                case "4":
                    decimalDigit = 4;
                    break;

                case "5":
                    decimalDigit = 5;
                    break;

                case "6":
                    decimalDigit = 6;
                    break;

                case "7":
                    decimalDigit = 7;
                    break;

                case "8":
                    decimalDigit = 8;
                    break;

                case "9":
                    decimalDigit = 9;
                    break;

                case "A":
                case "a":
                    decimalDigit = 10;
                    break;

                case "B":
                case "b":
                    decimalDigit = 11;
                    break;


                case "C":
                case "c":
                    decimalDigit = 12;
                    break;

                case "D":
                case "d":
                    decimalDigit = 13;
                    break;

                case "E":
                case "e":
                    decimalDigit = 14;
                    break;

                case "F":
                case "f":
                    decimalDigit = 15;
                    break;
                default:
                    decimalDigit = 0;
                    break;

            }

            return decimalDigit;
        }

        /// <summary>
        /// Parses a hex string by reading it from the rightmost character and shifting each digit
        /// left by 4 bits per position. For "1F", F gives 15 &lt;&lt; 0 = 15 and 1 gives 1 &lt;&lt;
        /// 4 = 16, for a total of 31. Characters that are not hex count as 0.
        /// </summary>
        public static int HexToDecimal(string hex)
        {
            int strLen = hex.Length;
            int decimalValue = 0;

            for (int i = 0; i < strLen; i++)
            {
                // Substring picks the i-th character from the end, so the loop index also serves
                // as the nibble position.
                int decimalThisDigit = HexDigitToDecimal(hex.Substring(strLen - i - 1, 1));
                decimalValue += decimalThisDigit << (i * 4);
            }

            return decimalValue;
        }

        /// <summary>
        /// Symbols per slot for each spreading-code rate; every entry equals symbolRate / 1500, for
        /// example 1,920,000 gives 1280 and 7,500 gives 5.
        /// </summary>
        public static int GetNumberOfSymbolPerSlot(int symbolRate)
        {
            int numOfSymbolPerSlot;

            if (symbolRate == 1920000)
            {
                numOfSymbolPerSlot = 1280;
            }
            else if (symbolRate == 960000)
            {
                numOfSymbolPerSlot = 640;
            }
            else if (symbolRate == 480000)
            {
                numOfSymbolPerSlot = 320;
            }
            else if (symbolRate == 240000)
            {
                numOfSymbolPerSlot = 160;
            }
            else if (symbolRate == 120000)
            {
                numOfSymbolPerSlot = 80;
            }
            else if (symbolRate == 60000)
            {
                numOfSymbolPerSlot = 40;
            }
            else if (symbolRate == 30000)
            {
                numOfSymbolPerSlot = 20;
            }
            else if (symbolRate == 15000)
            {
                numOfSymbolPerSlot = 10;
            }
            else if (symbolRate == 7500)
            {
                numOfSymbolPerSlot = 5;
            }
            else
            {
                // Debug.Assert only fires in debug builds; release builds silently get 5, the 7.5
                // ksps value.
                Debug.Assert(false, "Unexpected Symbol Rate");
                numOfSymbolPerSlot = 5;
            }

            return numOfSymbolPerSlot;
        }

        /// <summary>
        /// Chips per symbol is 3,840,000 / symbolRate, so each halving of the rate doubles the
        /// count: 1,920,000 gives 2 and 7,500 gives 512.
        /// </summary>
        public static int GetChipsPerSymbol(int symbolRate)
        {
            int numChipsPerSymbol;

            if (symbolRate == 1920000)
            {
                numChipsPerSymbol = 2;
            }
            else if (symbolRate == 960000)
            {
                numChipsPerSymbol = 4;
            }
            else if (symbolRate == 480000)
            {
                numChipsPerSymbol = 8;
            }
            else if (symbolRate == 240000)
            {
                numChipsPerSymbol = 16;
            }
            else if (symbolRate == 120000)
            {
                numChipsPerSymbol = 32;
            }
            else if (symbolRate == 60000)
            {
                numChipsPerSymbol = 64;
            }
            else if (symbolRate == 30000)
            {
                numChipsPerSymbol = 128;
            }
            else if (symbolRate == 15000)
            {
                numChipsPerSymbol = 256;
            }
            else if (symbolRate == 7500)
            {
                numChipsPerSymbol = 512;
            }
            else
            {
                // The fallback here is 256, the 15 ksps value, while GetNumberOfSymbolPerSlot and
                // GetCodeLevel fall back to the 7.5 ksps entry.
                Debug.Assert(false, "Unexpected Symbol Rate");
                numChipsPerSymbol = 256;
            }

            return numChipsPerSymbol;
        }

        /// <summary>
        /// Same ladder keyed by code level: the result is 2^codeLevel for levels 1 to 9; for
        /// example level 8 gives 256.
        /// </summary>
        public static int GetChipsPerSymbolByCodeLevel(int codeLevel)
        {
            int numChipsPerSymbol;

            switch (codeLevel)
            {
                case 1:
                    numChipsPerSymbol = 2;
                    break;

                case 2:
                    numChipsPerSymbol = 4;
                    break;

                case 3:
                    numChipsPerSymbol = 8;
                    break;

                case 4:
                    numChipsPerSymbol = 16;
                    break;

                case 5:
                    numChipsPerSymbol = 32;
                    break;

                case 6:
                    numChipsPerSymbol = 64;
                    break;

                case 7:
                    numChipsPerSymbol = 128;
                    break;


                case 8:
                    numChipsPerSymbol = 256;
                    break;

                case 9:
                    numChipsPerSymbol = 512;
                    break;

                default:
                    Debug.Assert(false, "Unexpected Symbol Rate");
                    numChipsPerSymbol = 256;
                    break;
            }

            return numChipsPerSymbol;
        }

        /// <summary>
        /// Maps a code location counted at symbolRate down to a code number at baseSymbolRate. Any
        /// non-positive input gives 0.
        /// </summary>
        public static int GetCodeNumber(int codeLocation, int symbolRate, int baseSymbolRate)
        {
            if (codeLocation <= 0 || symbolRate <= 0 || baseSymbolRate <= 0)
            {
                return 0;
            }

            // Integer division: symbolRate 60,000 with baseSymbolRate 15,000 gives 4. A symbolRate
            // below the base gives 0, which is caught next to avoid dividing by zero.
            int numSlavesPerBase = symbolRate / baseSymbolRate;
            if (numSlavesPerBase <= 0)
            {
                return 0;
            }

            // Continuing the example, code location 5 divided by 4 gives code number 1.
            int codeNumber = codeLocation / numSlavesPerBase;
            return codeNumber;
        }

        /// <summary>
        /// Code level is log2 of chips per symbol: 1,920,000 sps (2 chips) is level 1 and 30,000
        /// sps (128 chips) is level 7. GetSymbolRate is the inverse.
        /// </summary>
        public static int GetCodeLevel(int symbolRate)
        {
            int codeLevel;

            if (symbolRate == 1920000)
            {
                codeLevel = 1;
            }
            else if (symbolRate == 960000)
            {
                codeLevel = 2;
            }
			else if (symbolRate == 480000)
			{
				codeLevel = 3;
			}
			else if (symbolRate == 240000)
			{
				codeLevel = 4;
			}
			else if (symbolRate == 120000)
			{
				codeLevel = 5;
			}
			else if (symbolRate == 60000)
			{
				codeLevel = 6;
			}
			else if (symbolRate == 30000)
			{
				codeLevel = 7;
			}
			else if (symbolRate == 15000)
			{
				codeLevel = 8;
			}
			else if (symbolRate == 7500)
			{
				codeLevel = 9;
			}
			else
			{
				Debug.Assert(false, "Unexpected Symbol Rate");
				codeLevel = 9;
			}

			return codeLevel;	 // we treat 7.5k as level 9.
        }

        /// <summary>
        /// Inverse of GetCodeLevel: 3,840,000 / 2^codeLevel. For example level 7 gives 30,000;
        /// out-of-range levels fall back to 7,500.
        /// </summary>
        public static int GetSymbolRate(int codeLevel)
        {
            int symbolRate;

            if (codeLevel == 1)
            {
                symbolRate = 1920000;
            }
            else if (codeLevel == 2)
            {
                symbolRate = 960000;
            }
			else if (codeLevel == 3)
			{
				symbolRate = 480000;
			}
			else if (codeLevel == 4)
			{
				symbolRate = 240000;
			}
			else if (codeLevel == 5)
			{
				symbolRate = 120000;
			}
			else if (codeLevel == 6)
			{
				symbolRate = 60000;
			}
			else if (codeLevel == 7)
			{
				symbolRate = 30000;
			}
			else if (codeLevel == 8)
			{
				symbolRate = 15000;
			}
			else if (codeLevel == 9)
			{
				symbolRate = 7500;
			}
			else
			{
				Debug.Assert(false, "Unexpected Code Level");
				symbolRate = 7500;
			}

			return symbolRate;
        }

        /// <summary>
        /// Display text in ksps with one decimal, as used by GetChannelConfigString.
        /// </summary>
        public static string GetSymbolRateString(int symbolRate)
        {
            string symbolRateStr;

            if (symbolRate == 1920000)
            {
                symbolRateStr = "1920.0 ksps";
            }
            else if (symbolRate == 960000)
            {
                symbolRateStr = "960.0 ksps";
            }
			else if (symbolRate == 480000)
			{
				symbolRateStr = "480.0 ksps";
			}
			else if (symbolRate == 240000)
			{
				symbolRateStr = "240.0 ksps";
			}
			else if (symbolRate == 120000)
			{
				symbolRateStr = "120.0 ksps";
			}
			else if (symbolRate == 60000)
			{
				symbolRateStr = "60.0 ksps";
			}
			else if (symbolRate == 30000)
			{
				symbolRateStr = "30.0 ksps";
			}
			else if (symbolRate == 15000)
			{
				symbolRateStr = "15.0 ksps";
			}
			else if (symbolRate == 7500)
			{
				symbolRateStr = "7.5 ksps";
			}
			else
			{
				// An unknown rate yields an empty string, so a caller's label simply loses its
				// rate suffix.
				symbolRateStr = "";
				Debug.Assert(false, "Unexpected Symbol Rate");
			}

			return symbolRateStr;
        }

        /// <summary>
        /// Builds labels such as "C3(5)" from the level and index. A level of zero or less, or a
        /// negative index, gives the placeholder "C-(-)".
        /// </summary>
        public static string GenChannelInfoText(int codeLevel, int codeIndex)
        {
            string channelInfo;

            if (codeLevel > 0 && codeIndex >= 0)
            {
                channelInfo = "C" + codeLevel.ToString() + "(" + codeIndex.ToString() + ")";
            }
            else
            {
                channelInfo = "C-(-)";
            }

            return channelInfo;
        }

        /// <summary>
        /// Same as GenChannelInfoText plus an ":I" or ":Q" branch suffix; the placeholder keeps the
        /// same shape as "C-(-):-".
        /// </summary>
        public static string GenChannelInfoTextIq(int codeLevel, int codeIndex, bool isI)
        {
            string channelInfo;
            string iqStr = isI ? "I" : "Q";

            if (codeLevel > 0 && codeIndex >= 0)
            {
                channelInfo = "C" + codeLevel.ToString() + "(" + codeIndex.ToString() + "):" + iqStr;
            }
            else
            {
                channelInfo = "C-(-):-";
            }

            return channelInfo;
        }

        /// <summary>
        /// Derives the level from the rate. For symbolRate 30,000, code 3 and Q_PHASE: the base
        /// form is "C7(3) 30.0 ksps" and the branch form is "C7(3):Q 30.0 ksps".
        /// </summary>
        public static string GetChannelConfigString(int symbolRate, int codeNumber, DemodIqBranchType iqPhase, bool isBase)
        {
            string channelConfig;
            int codeLevel = GetCodeLevel(symbolRate);
            string symbolRateStr = GetSymbolRateString(symbolRate);

	        if (isBase)
	        {
		        channelConfig = "C" + codeLevel.ToString() + "(" + codeNumber.ToString() + ") " + symbolRateStr;
	        }
	        else
	        {
		        string iqStr = GetIqPhaseString(iqPhase);
		        channelConfig = "C" + codeLevel.ToString() + "(" + codeNumber.ToString() + "):" + iqStr + " " + symbolRateStr;
	        }

	        return channelConfig;
        }

        /// <summary>
        /// Only I_PHASE and Q_PHASE get single letters; every other branch value maps to "IQ".
        /// </summary>
        public static string GetIqPhaseString(DemodIqBranchType iqPhase)
        {
	        if (iqPhase == DemodIqBranchType.I_PHASE)
	        {
		        return "I";
	        }
	        else if (iqPhase == DemodIqBranchType.Q_PHASE)
	        {
		        return "Q";
	        }
	        else
	        {
		        return "IQ";
	        }
        }

        // convert seconds to frame
        public static double ConvertFromSecToFrame(double second)
        {
            // With 10 ms frames, seconds times 100 gives a frame count. The result is then snapped
            // down to the nearest allowed step.
            double frame = second * 100.0;  // to centi-sec
            double frameUnits;

            // return discrete values from 1/15 to 16 frames.
            if (frame < 0.2)
            {
                // Everything below 0.2 frames, including negative input, maps to the smallest step
                // of about 1/15 frame. For example 0.035 s gives 3.5 frames, which snaps to 3.0,
                // and 0.1 s gives 10 frames, which snaps to 8.0.
                frameUnits = 0.067;
            }
            else if ((frame >= 0.2) && (frame < 1.0))
            {
                frameUnits = 0.2;
            }
            else if ((frame >= 1.0) && (frame < 2.0))
            {
                frameUnits = 1.0;
            }
            else if ((frame >= 2.0) && (frame < 3.0))
            {
                frameUnits = 2.0;
            }
            else if ((frame >= 3.0) && (frame < 4.0))
            {
                frameUnits = 3.0;
            }
            else if ((frame >= 4.0) && (frame < 8.0))
            {
                frameUnits = 4.0;
            }
            else if ((frame >= 8.0) && (frame < 16.0))
            {
                frameUnits = 8.0;
            }
            else if (frame >= 16)
            {
                frameUnits = 16.0;
            }
            else
            {
                // Only NaN reaches this branch, since the earlier ranges cover every other value;
                // it also gets the smallest step.
                frameUnits = 0.067;
            }

            return frameUnits;
        }

        /// <summary>
        /// Capture length in seconds, minus a guard time. For example 100,000 points at 10 MHz give
        /// 10 ms, minus 0.667 ms, leaving about 9.333 ms.
        /// </summary>
        public static double GetAdjustedCaptureInterval(int numOfIQPoints, double samplingRate, bool isDesiedSlotSync)
        {
            double interval = numOfIQPoints / samplingRate;

            // This guard equals 1/1500 s, one 2/3 ms slot, matching the 1500-slots-per-second
            // divisor in GetNumberOfSymbolPerSlot.
            double guardTime = 0.0006666666666666666;
            if (isDesiedSlotSync)
            {
                // When the flag is set, another 10 ms (one frame) is reserved. Nothing clamps the
                // result, so the 10 ms capture above would come out at about -0.667 ms.
                guardTime += 10e-3;
            }

            interval -= guardTime;
            return interval;
        }

        /// <summary>
        /// Subtracts the floor log2 of the width from the maximum level. For example maxCodeLevel 9
        /// with a width of 256 gives 9 - 8 = 1.
        /// </summary>
        public static short CalcBarValue(int maxCodeLevel, int symbolWidth)
        {
            short barValue = (short)(maxCodeLevel - CalcIntLog2(symbolWidth));
            return barValue;
        }

        public static void SetTextDisplayString(TextDisplay tx, string text)
        {
            tx.UseExternalFormat = true;
            tx.FormatedString = text;
        }

        /// <summary>
        /// Values of -999 or below are treated as "no value" and shown as "---". Otherwise the
        /// display formats the number itself, using the given format.
        /// </summary>
        public static void SetTextDisplayDoubleValue(TextDisplay tx, double txValue, string format)
        {
            // The bound is strict, so exactly -999.0 also shows "---".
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

        /// <summary>
        /// Integer version of SetTextDisplayDoubleValue; -999 and anything lower also show "---".
        /// No format is set here.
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

        /// <summary>
        /// Reads a pair from activeChInfo: the symbol rate at index and the code number at index +
        /// 1. The caller must ensure both positions exist.
        /// </summary>
        public static string CreateCodeInfo(double[] activeChInfo, int index)
        {
            StringBuilder codeInfo = new StringBuilder();

            // C
            codeInfo.Append("C");
            double code = activeChInfo[index];
            int codeLevel = GetCodeLevel((int)code);
            int codeNumber = (int)activeChInfo[index + 1];
            // For the pair 30,000 and 5 this gives "C7(005)"; D3 pads the code number to at least
            // three digits.
            codeInfo.AppendFormat("{0:D1}({1:D3})", codeLevel, codeNumber);

            return codeInfo.ToString();
        }

        public static string CreateIqPartInfo(double iqCode)
        {
            if (iqCode == 1.0)
            {
                return "I";
            }
            else if (iqCode == -1.0)
            {
                return "Q";
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Allocates only when the buffer is missing or has the wrong length. A new array is
        /// zero-filled; a reused one keeps its old contents.
        /// </summary>
        public static void AllocateArray(ref double[] original, int newLength)
        {
            if (original == null || original.Length != newLength)
            {
                original = new double[newLength];
            }
        }

        /// <summary>
        /// Unlike the array versions, Resize is called every time, even right after a new buffer is
        /// created with the requested length.
        /// </summary>
        public static void AllocateArray(ref SpannedArray<float> original, int newLength)
        {
            if (original == null)
            {
                original = new SpannedArray<float>(newLength);
            }
            original.Resize(newLength);
        }

        /// <summary>
        /// Ensures trace matches the list in length and content. When the length differs, trace is
        /// replaced by the list's own array cast to double[].
        /// </summary>
        public static void CopyToArray(ListValue listValueTrace, ref double[] trace)
        {
            int lengthOfListValueTrace = listValueTrace.Length;

            // When the length already matches, the existing buffer is filled in place, converting
            // each element with the invariant culture.
            if (trace == null || trace.Length != lengthOfListValueTrace)
            {
                trace = (double[])listValueTrace.ToArray();
            }
            else
            {
                // Calc the trace value.
                for (int i = 0; i < lengthOfListValueTrace; i++)
                {
                    trace[i] = Convert.ToDouble(listValueTrace[i], CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Float version of the double CopyToArray, with the same reallocate-or-refill rule.
        /// </summary>
        public static void CopyToArray(ListValue listValueTrace, ref float[] trace)
        {
            int lengthOfListValueTrace = listValueTrace.Length;

            if (trace == null || trace.Length != lengthOfListValueTrace)
            {
                trace = (float[])listValueTrace.ToArray();
            }
            else
            {
                // Calc the trace value.
                for (int i = 0; i < lengthOfListValueTrace; i++)
                {
                    trace[i] = Convert.ToSingle(listValueTrace[i], CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Does not resize: trace must be at least as long as the list, or indexing past its end
        /// throws. Extra elements of trace are left unchanged.
        /// </summary>
        public static void CopyToArrayNoAllocate(ListValue listValueTrace, double[] trace)
        {
            int lengthOfListValueTrace = listValueTrace.Length;
            for (int i = 0; i < lengthOfListValueTrace; i++)
            {
                trace[i] = Convert.ToDouble(listValueTrace[i], CultureInfo.InvariantCulture);
            }
        }

        public static void CopyToArrayNoAllocate(ListValue listValueTrace, float[] trace)
        {
            int lengthOfListValueTrace = listValueTrace.Length;
            for (int i = 0; i < lengthOfListValueTrace; i++)
            {
                trace[i] = Convert.ToSingle(listValueTrace[i], CultureInfo.InvariantCulture);
            }
        }

        public static void CopyToArrayNoAllocate(ListValue listValueTrace, SpannedArray<float> trace)
        {
            int lengthOfListValueTrace = listValueTrace.Length;
            for (int i = 0; i < lengthOfListValueTrace; i++)
            {
                trace[i] = Convert.ToSingle(listValueTrace[i], CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Writes the list into trace starting at offset and stops when either the list or trace
        /// runs out. An offset at or past trace.Length copies nothing.
        /// </summary>
        public static void CopyToArrayOffset(ListValue listValueTrace, double[] trace, int offset)
        {
            int lengthOfListValueTrace = listValueTrace.Length;

            int lengthOfTrace = trace.Length;

            int srcIdx = 0;
            int dstIdx = offset;
            // With a 10-element trace, offset 8 and a 5-element list, only list items 0 and 1
            // land, at positions 8 and 9.
            while (srcIdx < lengthOfListValueTrace && dstIdx < lengthOfTrace)
            {
                trace[dstIdx++] = Convert.ToDouble(listValueTrace[srcIdx++], CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Fills the whole array with padValue. A null or empty array is first replaced by a new
        /// 2-element one, so the caller always gets at least two points back.
        /// </summary>
        public static void PadTraceArray(ref double[] traceArray, double padValue)
        {
            // Deal with first point.
            if (traceArray == null || traceArray.Length == 0)
            {
                traceArray = new double[2];
            }

            // traceLen should be at least 2.
            int traceLen = traceArray.Length;

            // Set them all to padValue.
            for (int i = 0; i < traceLen; i++)
            {
                traceArray[i] = padValue;
            }
        }

        /// <summary>
        /// Widens element by element over the shorter length; elements of dArray beyond that length
        /// keep their old values.
        /// </summary>
        public static void CopyFromFloatToDouble(float[] fArray, double[] dArray)
        {
            int compareLen = Math.Min(fArray.Length, dArray.Length);
            for (int i = 0; i < compareLen; i++)
            {
                dArray[i] = fArray[i];
            }
        }

        public static void CopyFromDoubleToFloat(double[] dArray, float[] fArray)
        {
            int compareLen = Math.Min(fArray.Length, dArray.Length);
            for (int i = 0; i < compareLen; i++)
            {
                fArray[i] = (float)dArray[i];
            }
        }

        public static void AllocateArray(ref float[] original, int newLength)
        {
            if (original == null || original.Length != newLength)
            {
                original = new float[newLength];
            }
        }

        public static void PadTraceArray(ref float[] traceArray, float padValue)
        {
            // Deal with first point.
            if (traceArray == null || traceArray.Length == 0)
            {
                traceArray = new float[2];
            }

            // traceLen should be at least 2.
            int traceLen = traceArray.Length;

            // Set them all to padValue.
            for (int i = 0; i < traceLen; i++)
            {
                traceArray[i] = padValue;
            }
        }

        public static void AllocateArray(ref int[] original, int newLength)
        {
            if (original == null || original.Length != newLength)
            {
                original = new int[newLength];
            }
        }

		/// <summary>
		/// Unlike the double and float versions, this one allocates a fresh int array when the
		/// length differs and then always converts element by element with the invariant culture.
		/// </summary>
		public static void CopyToArray(ListValue listValueTrace, ref int[] trace)
		{
			int lengthOfListValueTrace = listValueTrace.Length;
			if (trace == null || trace.Length != lengthOfListValueTrace)
			{
				trace = new int[lengthOfListValueTrace];
			}

			// Calc the trace value.
			for (int i = 0; i < lengthOfListValueTrace; i++)
			{
				trace[i] = Convert.ToInt32(listValueTrace[i], CultureInfo.InvariantCulture);
			}
		}

        /// <summary>
        /// Copies ints into a double buffer, reallocating it only when its length differs.
        /// </summary>
        public static void CopyToArray(int[] original, ref double[] target)
        {
            // A null or empty source returns early, leaving target as it was, even if that is null
            // or a different length.
            if (original == null || original.Length == 0)
            {
                return;
            }

            if (target == null || target.Length != original.Length)
            {
                target = new double[original.Length];
            }

            for (int i = 0; i < original.Length; i++)
            {
                target[i] = original[i];
            }
        }


        /// <summary>
        /// Like the other NoAllocate versions, trace must already be at least as long as the list.
        /// </summary>
        public static void CopyToArrayNoAllocate(ListValue listValueTrace, int[] trace)
        {
            int lengthOfListValueTrace = listValueTrace.Length;

            // Calc the trace value.
            for (int i = 0; i < lengthOfListValueTrace; i++)
            {
                trace[i] = Convert.ToInt32(listValueTrace[i], CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Same rule as the double PadTraceArray: null or empty becomes two elements, and every
        /// element is set to padValue.
        /// </summary>
        public static void PadTraceArray(ref int[] traceArray, int padValue)
        {
            // Deal with first point.
            if (traceArray == null || traceArray.Length == 0)
            {
                traceArray = new int[2];
            }

            // traceLen should be at least 2.
            int traceLen = traceArray.Length;

            // Set them all to padValue.
            for (int i = 0; i < traceLen; i++)
            {
                traceArray[i] = padValue;
            }
        }

        /// <summary>
        /// Int16 counterpart of the other AllocateArray versions: it reallocates only when the
        /// buffer is null or its length differs.
        /// </summary>
        public static void AllocateArray(ref Int16[] original, int newLength)
        {
            if (original == null || original.Length != newLength)
            {
                original = new Int16[newLength];
            }
        }

        /// <summary>
        /// Int16 counterpart of PadTraceArray, with the same two-element minimum.
        /// </summary>
        public static void PadTraceArray(ref Int16[] traceArray, Int16 padValue)
        {
            // Deal with first point.
            if (traceArray == null || traceArray.Length == 0)
            {
                traceArray = new Int16[2];
            }

            // traceLen should be at least 2.
            int traceLen = traceArray.Length;

            // Set them all to padValue.
            for (int i = 0; i < traceLen; i++)
            {
                traceArray[i] = padValue;
            }
        }

        /// <summary>
        /// Ascending 1, 1.5, 2, 3, 5, 7.5 steps per decade, from 0.001 to 7.5e6: 10 decades of 6
        /// entries, 60 values in all.
        /// </summary>
        private static readonly double[] scalePerDivTable = new double[]
        {
			0.001,
            0.0015,
            0.002,
            0.003,
            0.005,
            0.0075,

            0.01,
            0.015,
            0.02,
            0.03,
            0.05,
            0.075,

            0.1,
            0.15,
            0.2,
            0.3,
            0.5,
            0.75,

            1.0,
            1.5,
            2.0,
            3.0,
            5.0,
            7.5,

            10.0,
            15.0,
            20.0,
            30.0,
            50.0,
            75.0,

            100.0,
            150.0,
            200.0,
            300.0,
            500.0,
            750.0,

            1000.0,
            1500.0,
            2000.0,
            3000.0,
            5000.0,
            7500.0,

            10000.0,
            15000.0,
            20000.0,
            30000.0,
            50000.0,
            75000.0,

            100000.0,
            150000.0,
            200000.0,
            300000.0,
            500000.0,
            750000.0,

            1000000,    // 1 MHz
            1500000,
            2000000,
            3000000,
            5000000,
            7500000};

        /// <summary>
        /// Wraps the scale-per-division table in a step provider, creating a new sequence and
        /// provider on each call.
        /// </summary>
        public static ExplicitSequenceProvider CreateScalePDivStepProvider()
        {
            ExplicitSequence explicitSequence = new ExplicitSequence(scalePerDivTable);
            return new ExplicitSequenceProvider(explicitSequence);
        }
    }
}
