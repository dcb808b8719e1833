/*
 * Static helpers that work out capture durations in seconds for LTE and NB-IoT demodulation,
 * reading settings from the data dictionary by name. LteGetCaptureTime starts from the result
 * length counted in 0.5 ms slots and adds time for the analysis boundary. For MS (uplink) it then
 * adds the time from GetExtraCaptureTimeForUplink and 1 ms for transient exclusion, and for TDD
 * two-frame analysis it adds 10 ms. NBIoTGetCaptureTime has separate branches for uplink PRACH,
 * other uplink traffic (using NBIoTUlMinimumCaptureTime as a floor) and downlink. GetCaptureMargin
 * and IsExtraFrameAddedForPrach are independent lookups.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Lte;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvEvmCommon
{
    public static class MacSetupCommonHelper
    {
        /// <summary>
        /// Returns only the time to add, not a total. In auto-detect mode the user-1 channel flags
        /// are read directly. Otherwise the per-user arrays are OR-ed over DemodLTE_UL_Count
        /// entries, and only that manual path adds 10 ms for active PUSCH.
        /// </summary>
        public static double GetExtraCaptureTimeForUplink(IDataDictionary data, double captureLength, bool isTDD)
        {          
            bool prachActive = false;
            bool puschActive = false;
            bool pucchActive = false;
            double extraCaptureTime = 0;
            int prachConfigIdx = 0;

            bool autoDetect = ((IParameter<bool>)data.SafeGet<IBooleanParameter>("DemodLTERbAutoDetectEnabled")).Value;
            if (autoDetect)
            {
                puschActive = ((IParameter<bool>)data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUSCH_Active")).Value;
                pucchActive = ((IParameter<bool>)data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUCCH_Active")).Value;
                prachActive = ((IParameter<bool>)data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PRACH_Active")).Value;
                prachConfigIdx = ((IParameter<int>)data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PRACH_ConfigIdx")).Value;
            }
            else
            {
                int rbCount = ((IParameter<int>)data.SafeGet<IIntParameter>("DemodLTE_UL_Count")).Value;
                bool tmpPrachActive = false;
                bool tmpPucchActive = false;
                bool tmpPuschActive = false;
                // A channel counts as active if any user has it on; a count of zero leaves all
                // three flags false.
                for (int i = 0; i < rbCount; i++)
                {
                    tmpPucchActive = ((IParameter<bool>)data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUCCH_Active_Array")[i]).Value;
                    pucchActive |= tmpPucchActive;
                    
                    tmpPuschActive = ((IParameter<bool>)data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUSCH_Active_Array")[i]).Value;
                    puschActive |= tmpPuschActive;
                    
                    tmpPrachActive = ((IParameter<bool>)data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PRACH_Active_Array")[i]).Value;
                    prachActive |= tmpPrachActive;
                }

                if (puschActive)
                {
                    // Additional adjacent PUSCH sub frame
                    extraCaptureTime += 0.010;
                }
            }

            // PUCCH needs at least 2 ms. Example: captureLength 0.0015 and extra 0 give tmp
            // 0.0015, so 0.0005 is added and the caller's total becomes 0.002. With the manual 10
            // ms PUSCH addition, tmp is already 0.010 and nothing is added.
            if (pucchActive)
            {
                double minCaptureTime = 0.002;
                double tmp = Math.Max(captureLength, extraCaptureTime);
                if (tmp < minCaptureTime)
                {
                    extraCaptureTime += minCaptureTime - tmp;
                }
            }
            
            return extraCaptureTime;
        }

        /// <summary>
        /// FDD: the format is prachConfig / 16 (integer division), and formats 0, 1, 2 and 15
        /// return true; e.g. config 35 gives format 2 (true) and config 50 gives format 3 (false).
        /// TDD: only the listed config indices return true.
        /// </summary>
        public static bool IsExtraFrameAddedForPrach(int prachConfig, bool isTDD)
        {
            bool isAnalysis2Act = false;
            if (!isTDD)
            {
                int PRFormat = prachConfig / 16;
                if (PRFormat == 0 || PRFormat == 1 || PRFormat == 2 || PRFormat == 15)
                {
                    isAnalysis2Act = true;
                }
            }
            else
            {
                switch (prachConfig)
                {
                    case 0:
                    case 1:
                    case 2:
                    case 20:
                    case 21:
                    case 22:
                    case 30:
                    case 31:
                    case 32:
                    case 40:
                    case 41:
                    case 42:
                    case 48:
                    case 49:
                    case 50: isAnalysis2Act = true;
                        break;
                }
            }

            return isAnalysis2Act;
        }

        /// <summary>
        /// Returns 50 microseconds normally and 180 microseconds when PRACH is analysed.
        /// </summary>
        public static double GetCaptureMargin(bool isLteUlPrach)
        {
            // Add a bit more capture margin for prach. This is to fix the read boundary issue for prach and ACLR capture modes.
            double captureMargin = 0.000050;
            if (isLteUlPrach)
            {
                captureMargin = 0.000180;
            }

            return captureMargin;
        }

        /// <summary>
        /// Base time is resLen half-millisecond slots; e.g. resLen 20 gives 0.01 s, and a Frame
        /// boundary adds 0.01 s for 0.02 s before the uplink and TDD additions.
        /// </summary>
        public static double LteGetCaptureTime(IDataDictionary data, bool isTDD)
        {
            int resLen = data.SafeGet<IntParameter>("DemodLTEResLen").Value;
            double captureTime = resLen * 0.0005;
            bool twoFrameAnalysisEnabled = false;
            if (isTDD)
            {
                twoFrameAnalysisEnabled = data.SafeGet<BooleanParameter>("DemodLTETwoFrameAnalysisEnabled").Value;
            }

            RadioDevice radioDevice = (RadioDevice)(data.SafeGet<EnumParameter>("Radio Device")).Value;
            // An analysis boundary not listed here adds nothing.
            switch ((LteAnalysisBound)data.SafeGet<EnumParameter>("DemodLTEAnalysisBoundary").Value)
            {
                case LteAnalysisBound.Frame:
                    captureTime += 0.01;
                    break;
                case LteAnalysisBound.HalfFrame:
                    captureTime += 0.005;
                    break;
                case LteAnalysisBound.SubFrame:
                    captureTime += 0.001;
                    break;
                case LteAnalysisBound.Slot:
                    // For a Slot boundary, BTS adds a full 10 ms frame while MS adds only one 0.5
                    // ms slot.
                    if (radioDevice == RadioDevice.BTS)
                    {
                        captureTime += 0.01;
                    }
                    else
                    {
                        captureTime += 0.0005;
                    }
                    break;
            }
            
            // Adjust captureTime due to Adj SubFrame. Cannot capture subframe 10,0; subframe9,2; subframe 4,5 alone  
            if (radioDevice == RadioDevice.MS)
            {
                // The running total is passed as captureLength so that the 2 ms PUCCH floor
                // accounts for the time already accumulated.
                captureTime += GetExtraCaptureTimeForUplink(data, captureTime, isTDD);

                LteAnalysisBound analysisBnd = (LteAnalysisBound)data.SafeGet<EnumParameter>("DemodLTEAnalysisBoundary").Value;
                // A Frame boundary with transient-time exclusion enabled needs one extra
                // millisecond.
                if (analysisBnd == LteAnalysisBound.Frame
                    && data.SafeGet<BooleanParameter>("DemodLTEEvmTransTimeExclude").Value)
                {
                    captureTime += 1e-3;
                }
            }

            // This flag can only be true for TDD, because it is read only when isTDD is set.
            if (twoFrameAnalysisEnabled)
            {
                // 2 frames activated, need extra 10ms
                captureTime += 0.01;
            }

            return captureTime;
        }

        // The min capture length is reset when there are only RU-1, or RU-3 with frequency hopping active.
        private static bool NBIoTUlMinimumCaptureTime(NBIoTRUTonesType ruTones, NBIoTPuschFormat format
            , bool hoppingEnabled, ref double minimumTime)
        {
            // minimumTime is always reset to 0 first, so a false return leaves it at 0; the PUSCH
            // format does not affect the result. Single-tone units get an 80 ms floor, and 3-tone
            // units get 20 ms only with hopping.
            bool changeLength = false;
            minimumTime = 0;

            if (ruTones == NBIoTRUTonesType.T1)
            {
                minimumTime = 0.08;
                changeLength = true;
            }
            else if (ruTones == NBIoTRUTonesType.T3)
            {
                if (hoppingEnabled)
                {
                    minimumTime = 0.02;
                    changeLength = true;
                }
            }

            return changeLength;
        }

        /// <summary>
        /// Returns seconds. Uplink PRACH scales with the preamble duration, other uplink traffic
        /// scales with a per-unit length that may be raised to 2 ms and is floored by
        /// NBIoTUlMinimumCaptureTime, and downlink follows the LTE boundary rules plus a fixed 10
        /// ms.
        /// </summary>
        public static double NBIoTGetCaptureTime(IDataDictionary data)
        {
            int resLen = data.SafeGet<IntParameter>("DemodLTEResLen").Value;
            double captureTime = 0;
            double subFrameLength = 0.0005;
            bool changeLength = false;
            double tempTimeRequest = 0;

            // MS in UL
            RadioDevice radioDevice = (RadioDevice)data.SafeGet<EnumParameter>("Radio Device").Value;
            if (radioDevice == RadioDevice.MS)
            {
                bool prachActive = ((IParameter<bool>)data.SafeGet<IBooleanParameter>("DemodNBIoT_PRACH_Active")).Value;
                if (prachActive)
                {
                    // Computing the capture length for preamble capture mode
                    double prachPreambleDuration = 0;
                    IEnumParameter prachPreambleFormat = data.SafeGet<IEnumParameter>("DemodNBIoT_PRACH_Preamble_Format");
                    NBIoTPrachPreambleFormat preambleFormat = (NBIoTPrachPreambleFormat)(prachPreambleFormat.Value);
                    // Example: Fmt0 with resLen 2 gives 2 × 1.4 ms + 8 × 1.4 ms = 14 ms.
                    prachPreambleDuration = preambleFormat == NBIoTPrachPreambleFormat.Fmt0 ? 0.0014 : 0.0016;
                    captureTime = resLen * prachPreambleDuration;
                    captureTime += 8 * prachPreambleDuration;
                }
                else
                {
                    bool autoDetect = ((IParameter<bool>)data.SafeGet<IBooleanParameter>("DemodLTERbAutoDetectEnabled")).Value;
                    if (autoDetect)
                    {
                        NBIoTSubCarrierSpacingMode fixedAutoModeSpacing = (NBIoTSubCarrierSpacingMode)data.SafeGet<IEnumParameter>("DemodNBIoT_Auto_UL_U1_SubCar_Spacing").Value;
                        NBIoTPuschFormat fixedAutoPuschFormat = (NBIoTPuschFormat)data.SafeGet<IEnumParameter>("DemodNBIoT_Auto_UL_U1_Pusch_Format").Value;
                        bool fixedAutoGroupHop = ((IParameter<bool>)data.SafeGet<IBooleanParameter>("DemodNBIoT_Auto_UL_U1_Pusch_GroupHopping_Enabled")).Value;
                        NBIoTRUTonesType fixedAutoRUType = (NBIoTRUTonesType)data.SafeGet<IEnumParameter>("DemodNBIoT_Auto_UL_U1_RUTones_Type").Value;

                        // A single-tone user at fixed 15 kHz spacing raises the per-unit length
                        // from 0.5 ms to 2 ms.
                        if (fixedAutoRUType == NBIoTRUTonesType.T1 && fixedAutoModeSpacing == NBIoTSubCarrierSpacingMode.Fix15kHz)
                        {
                            subFrameLength = 0.002;
                        }

                        changeLength = NBIoTUlMinimumCaptureTime((NBIoTRUTonesType)fixedAutoRUType
                        , (NBIoTPuschFormat)fixedAutoPuschFormat, fixedAutoGroupHop, ref tempTimeRequest);
                    }
                    else
                    {
                        int numOfUsersUplink = ((IParameter<int>)data.SafeGet<IIntParameter>("DemodNBIoT_UL_Count")).Value;
                        IEnumParameterArray mulUserUlSubCarrierMode = data.SafeGet<IEnumParameterArray>("DemodNBIoT_UL_U_SubCar_Spacing_Array");
                        IEnumParameterArray mulUserUlPuschFormat = data.SafeGet<IEnumParameterArray>("DemodNBIoT_UL_U_Pusch_Format_Array");
                        IBooleanParameterArray multiUserGroupHopping = data.SafeGet<IBooleanParameterArray>("DemodNBIoT_UL_U_Pusch_GroupHopping_Enabled_Array");
                        IEnumParameterArray multiUserRUTypeUl = data.SafeGet<IEnumParameterArray>("DemodNBIoT_UL_U_RUTones_Type_Array");


                        // Any one qualifying user is enough to switch to 2 ms, so the loop stops
                        // at the first match.
                        for (int i = 0; i < numOfUsersUplink; i++)
                        {
                            if (((NBIoTRUTonesType)multiUserRUTypeUl[i].Value) == NBIoTRUTonesType.T1 && ((NBIoTSubCarrierSpacingMode)mulUserUlSubCarrierMode[i].Value) == NBIoTSubCarrierSpacingMode.Fix15kHz)
                            {
                                subFrameLength = 0.002;
                                break;
                            }
                        }

                        // The floor is taken from the first user's entries only, and index 0 is
                        // read whatever the user count is.
                        changeLength = NBIoTUlMinimumCaptureTime((NBIoTRUTonesType)multiUserRUTypeUl[0].Value, (NBIoTPuschFormat)mulUserUlPuschFormat[0].Value, multiUserGroupHopping[0].Value, ref tempTimeRequest);
                    }

                    // One extra unit is added after resLen units; e.g. resLen 10 at 2 ms gives 22
                    // ms, which a single-tone 80 ms floor then raises to 80 ms.
                    captureTime = resLen * subFrameLength;
                    captureTime += subFrameLength;

                    // Set the min capture length for only RU-1 or RU-3 with freq hopping enabled cases 
                    if (changeLength)
                    {
                        // The floor only raises the capture time and never shortens it.
                        if (captureTime < tempTimeRequest)
                        {
                            captureTime = tempTimeRequest;
                        }
                    }

                }
            }
            // BTS in DL
            else
            {
                // Example: resLen 20 with a Frame boundary gives 0.01 + 0.01, plus the fixed 0.01
                // below, for 30 ms; an unlisted boundary adds nothing.
                captureTime = resLen * 0.0005;

                switch ((NBIoTAnalysisBound)(data.SafeGet<EnumParameter>("DemodNBIoTAnalysisBoundary")).Value)
                {
                    case NBIoTAnalysisBound.Frame:
                        captureTime += 0.01;
                        break;
                    case NBIoTAnalysisBound.HalfFrame:
                        captureTime += 0.005;
                        break;
                    case NBIoTAnalysisBound.SubFrame:
                        captureTime += 0.001;
                        break;
                    case NBIoTAnalysisBound.Slot:
                        captureTime += 0.0005;
                        break;
                    case NBIoTAnalysisBound.TwoFrames:
                        captureTime += 0.02;
                        break;
                }

                captureTime += 0.01;
            }

            return captureTime;
        }
    }
}
