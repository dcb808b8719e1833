/*
 * Static lookups that turn audio filter, de-emphasis and range enumerations into numbers or
 * digitizer gain settings. Each ref-parameter method returns whether the setting has a value and
 * writes the value only then. The one exception is de-emphasis Off, which writes zero. The
 * nullable overload wraps the low-pass lookup. GetLpfEnumsAboveHwMax uses it to list low-pass
 * choices whose cutoff is above a hardware limit. The two range methods convert between the audio
 * range enumeration and the digitizer gain setting in both directions.
 */
using BriroDor.Types;
using Keysight.SA.Data;
using System;
using System.Collections.Generic;

namespace BriroDor.Measurements.Audio
{
    public static class AudioUtils
    {
        /// <summary>
        /// Writes the cutoff in Hz. Blocked and unlisted members return false and leave value
        /// unchanged.
        /// </summary>
        public static bool GetLpfValue(LowPassFilter lpf, ref float value)
        {
            switch (lpf)
            {
                case LowPassFilter._3kHz:
                    value = 3000f;
                    return true;
                case LowPassFilter._15kHz:
                    value = 15000f;
                    return true;
                case LowPassFilter._30kHz:
                    value = 30000f;
                    return true;
                case LowPassFilter._80kHz:
                    value = 80000f;
                    return true;
                case LowPassFilter._Off300kHz:
                    value = 300000f;
                    return true;
                case LowPassFilter._OffBlocked:
                    return false;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Gives null when the member has no cutoff.
        /// </summary>
        public static float? GetLpfValue(LowPassFilter lpf)
        {
            float value = 0;
            if (GetLpfValue(lpf, ref value))
            {
                return value;
            }

            return null;
        }


        /// <summary>
        /// Lists members whose cutoff is above maxHwFreq; with a limit of 100000, only the 300 kHz
        /// member is listed. A member without a cutoff gives null, and comparing null is false, so
        /// it is never listed. The result is empty when no member exceeds the limit.
        /// </summary>
        public static List<EnumMemberInfo> GetLpfEnumsAboveHwMax(double maxHwFreq, IEnumParameter<LowPassFilter> lpf)
        {
            var badVals = new List<EnumMemberInfo>();

            foreach (LowPassFilter val in Enum.GetValues(typeof(LowPassFilter)))
            {
                if (val == LowPassFilter._OffBlocked)
                {
                    continue;
                }
                double? testFreq = GetLpfValue(val);
                double maxFreq = maxHwFreq;
                if (testFreq > maxFreq)
                {
                    badVals.Add(lpf.GetEnumMemberInfo(val));
                }
            }
            return badVals;
        }


        /// <summary>
        /// Cutoff in Hz. Off and unlisted members return false and leave value unchanged.
        /// </summary>
        public static bool GetHpfValue(HighPassFilter hpf, ref float value)
        {
            switch (hpf)
            {
                case HighPassFilter._Off:
                    return false;
                case HighPassFilter._50Hz:
                    value = 50f;
                    return true;
                case HighPassFilter._300Hz:
                    value = 300f;
                    return true;
                case HighPassFilter._400Hz:
                    value = 400f;
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Time constant in seconds, so 25e-6 is 25 microseconds. Off writes 0 and still returns
        /// false.
        /// </summary>
        public static bool GetDeEmphasisValue(MmrDeEmphasis de, ref float value)
        {
            switch (de)
            {
                case MmrDeEmphasis.Off:
                    value = 0f;
                    return false;
                case MmrDeEmphasis.TwentyFiveUs:
                    value = 25e-6f;
                    return true;
                case MmrDeEmphasis.FiftyUs:
                    value = 50e-6f;
                    return true;
                case MmrDeEmphasis.SeventyFiveUs:
                    value = 75e-6f;
                    return true;
                case MmrDeEmphasis.Us750:
                    value = 750e-6f;
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// On maps to 3. Off and any unlisted member map to 0.
        /// </summary>
        public static int GetBpfBebopTypeNumber(BandPassFilter bpf)
        {
            switch (bpf)
            {
                case BandPassFilter.Off:
                    return 0;
                case BandPassFilter.On:
                    return 3;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Unlisted members fall back to PN14_M13. For the five listed pairs, this method and the
        /// next are inverses.
        /// </summary>
        public static Agilent.SAPhysics.MMRXInputDigitizer.GainRangeSetting GetPhyAudioRange(AudioRange range)
        {
            switch (range)
            {
                case AudioRange._Pos14_to_Neg13dBV:
                    return Agilent.SAPhysics.MMRXInputDigitizer.GainRangeSetting.PN14_M13;
                case AudioRange._Pos2_to_Neg25dBV:
                    return Agilent.SAPhysics.MMRXInputDigitizer.GainRangeSetting.PN2_M25;
                case AudioRange._Pos12_to_Neg15dBV:
                    return Agilent.SAPhysics.MMRXInputDigitizer.GainRangeSetting.PN12_M15;
                case AudioRange._Pos22_to_Neg5dBV:
                    return Agilent.SAPhysics.MMRXInputDigitizer.GainRangeSetting.PN22_M5;
                case AudioRange._Pos32_to_Pos5dBV:
                    return Agilent.SAPhysics.MMRXInputDigitizer.GainRangeSetting.PN32_PN5;
                default:
                    return Agilent.SAPhysics.MMRXInputDigitizer.GainRangeSetting.PN14_M13;
            }
        }
        /// <summary>
        /// Unlisted settings fall back to _Pos14_to_Neg13dBV.
        /// </summary>
        public static AudioRange GetAudioRangeFromPhysicsRange(Agilent.SAPhysics.MMRXInputDigitizer.GainRangeSetting range)
        {
            switch (range)
            {
                case Agilent.SAPhysics.MMRXInputDigitizer.GainRangeSetting.PN14_M13:
                    return AudioRange._Pos14_to_Neg13dBV;
                case Agilent.SAPhysics.MMRXInputDigitizer.GainRangeSetting.PN2_M25:
                    return AudioRange._Pos2_to_Neg25dBV;
                case Agilent.SAPhysics.MMRXInputDigitizer.GainRangeSetting.PN12_M15:
                    return AudioRange._Pos12_to_Neg15dBV;
                case Agilent.SAPhysics.MMRXInputDigitizer.GainRangeSetting.PN22_M5:
                    return AudioRange._Pos22_to_Neg5dBV;
                case Agilent.SAPhysics.MMRXInputDigitizer.GainRangeSetting.PN32_PN5:
                    return AudioRange._Pos32_to_Pos5dBV;
                default:
                    return AudioRange._Pos14_to_Neg13dBV;
            }
        }
    }
}
