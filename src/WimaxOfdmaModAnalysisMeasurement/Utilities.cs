/*
 * Static helpers that read WiMAX OFDMA setup parameters from a data dictionary. IsBase and
 * GetAutoManPrefix pick the downlink or uplink variant and the Auto or Manual variant of a key;
 * getColorIndex and GetBurstOffset join them into map parameter keys. The offset helpers combine
 * zone, burst and symbol settings into integer positions. GetSymTime supplies the symbol duration
 * that GetLastSymInFrame divides the frame by.
 */
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using BriroDor.Types;
using System.Collections;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class Utilities
    {
        /// <summary>
        /// True only when Radio Device is Base. Every other device value takes the UL keys and the
        /// 1 - ratio branch in the helpers below.
        /// </summary>
        public static bool IsBase(IDataDictionary dic)
        {
            IEnumParameter<RadioDevice> radioDeviceType =
                dic.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            return radioDeviceType.Value.Equals(RadioDevice.Base);
        }

        /// <summary>
        /// Gets the formatted portrayal of the value of a given parameter.
        /// </summary>
        /// <param name="dic">The data dictionary</param>
        /// <param name="dataKey">The key of data</param>
        /// <returns>Returns the parameter formatted in string when given a valid parameter.  Returns empty string otherwises</returns>
        public static string GetFormattedValue(IDataDictionary dic, string dataKey)
        {
            IParameter iParam = dic[dataKey] as IParameter;
            if (iParam != null)
            {
                return iParam.FormattedValue;
            }
            return string.Empty;
        }

        /// <summary>
        /// Get the List Value.
        /// </summary>
        public static ListValue GetListValueFromMapParameters(
            IListParameter list,
            bool isDefault
            ) 
        {
            // isDefault selects the parameter's default list instead of its current value.
            // GetBurstOffset passes true when only the FCH map is selected.
            if (isDefault)
            {
                return list.DefaultValue;
            }
            return list.Value;
        }

        /// <summary>
        /// Get the Auto/Manual prefix from the current settings.
        /// </summary>
        /// <param name="dic">The data dictionary</param>
        /// <returns>If Burst Map Selection is set to Auto-Detect, Auto is returned. Manual is otherwise returned</returns>
        public static string GetAutoManPrefix(IDataDictionary dic)
        {
            // The prefix is put in front of map keys, so Auto on a base device reads
            // AutoDemodOfdmaMap_DL_ColorIndex. FCH-only and every other selection except
            // auto-detect fall under Manual.
            IEnumParameter burstMapSelect = dic.SafeGet<IEnumParameter>("SetupBurstMapSelect");
            string prefix;
            if (burstMapSelect.Value.Equals(BurstMapSelection.AutoDetectedMap))
            {
                prefix = "Auto";
            }
            else
            {
                prefix = "Manual";
            }
            return prefix;
        }

        /// <summary>
        /// Combines IsBase and the prefix into one of four keys. For example, a manual map on a
        /// non-base device reads ManualDemodOfdmaMap_UL_ColorIndex.
        /// </summary>
        public static IListParameter getColorIndex(IDataDictionary dic)
        {
            bool isBase = IsBase(dic);
            string prefix = GetAutoManPrefix(dic);
            IListParameter colorIndexParameter;
            if (isBase)
            {
                colorIndexParameter = 
                    (IListParameter)dic[prefix+"DemodOfdmaMap_DL_ColorIndex"];
            }
            else
            {
                colorIndexParameter = 
                    (IListParameter)dic[prefix+"DemodOfdmaMap_UL_ColorIndex"];
            }
            return colorIndexParameter;
        }

        /// <summary>
        /// Counts the bursts in zones 1 to SetupZoneNumber - 1. For example, zone 3 with counts {4,
        /// 2, 5} gives 4 + 2 = 6. Zone 1 or lower gives 0, and any analysis method other than
        /// BurstMap returns 0 without reading the map.
        /// </summary>
        public static int GetBurstOffset(IDataDictionary dic)
        {
            bool isBase = IsBase(dic);
            BurstAnalysisMethod burstAnalysisMethod =
                (BurstAnalysisMethod)dic.SafeGet<IEnumParameter>(
                    "SetupBurstAnalysisMethod").Value;
            if (burstAnalysisMethod.Equals(BurstAnalysisMethod.BurstMap))
            {
                string prefix = GetAutoManPrefix(dic);
                BurstMapSelection burstMapSelection = 
                    (BurstMapSelection)dic.SafeGet<IEnumParameter>("SetupBurstMapSelect").Value;
                bool isFch = burstMapSelection.Equals(BurstMapSelection.FchOnly);
                int zoneNumber = 
                    dic.SafeGet<IIntParameter>("SetupZoneNumber").Value;
                IListParameter burstCount;
                if (isBase)
                {
                    burstCount = dic.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_BurstCount");
                }
                else
                {
                    burstCount = dic.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_BurstCount");
                }
                int offset = 0;
                for (int i = 0; i < zoneNumber - 1; i++)
                {
                    // With FCH-only selection the default burst-count list is read instead of the
                    // current one. The list must hold at least SetupZoneNumber - 1 entries.
                    offset += (int)GetListValueFromMapParameters(burstCount, isFch)[i];
                }
                return offset;
            }
            return 0;
        }

        /// <summary>
        /// Calculate the current symbol offset
        /// </summary>
        public static int getCurrentSymbolOffset(IDataDictionary dic)
        {
            int symOffset = 0;
            IIntParameter symbolOffset0;
            IIntParameter zoneOffset = dic["SetupZoneOffset"] as IIntParameter;
            IEnumParameter burstMode = dic["SetupBurstAnalysisMethod"] as IEnumParameter;
            IEnumParameter<RadioDevice> radioDeviceType = (IEnumParameter<RadioDevice>)dic["Radio Device"];
            bool isBase = radioDeviceType.Value.Equals(RadioDevice.Base);
            // Adds SetupZoneOffset to a symbol offset that depends on the mode. Single-burst
            // analysis uses the BS or MS single-burst offset, and every other method uses
            // SymbolOffset. For example, zone offset 10 and symbol offset 3 give 13.
            if ((BurstAnalysisMethod)burstMode.Value == BurstAnalysisMethod.SingleBurst)
            {
                if (isBase)
                {
                    symbolOffset0 = dic["SetupSingleBurstSymbolOffsetBs"] as IIntParameter;
                }
                else
                {
                    symbolOffset0 = dic["SetupSingleBurstSymbolOffsetMs"] as IIntParameter;
                }
                symOffset = zoneOffset.Value + symbolOffset0.Value;
            }
            else
            {
                symbolOffset0 = (IIntParameter)dic["SymbolOffset"];
                symOffset = zoneOffset.Value + symbolOffset0.Value;
            }
            return symOffset;
        }


        /// <summary>
        /// Calculate the symbol offset to be used for the symbol trace axis
        /// </summary>
        public static int GetSymbolOffsetForSymbolTraceAxis(IDataDictionary dic)
        {
            int symOffset = 0;
            IListParameter symbolMap = (IListParameter)dic["MapBurstSymbolList"];
            // The map values are copied into an ArrayList before sorting, so the parameter's own
            // order is unchanged. The smallest entry is returned: {7, 3, 5} gives 3. The list must
            // not be empty.
            ArrayList list = new ArrayList(symbolMap.Value);
            list.Sort();
            symOffset = (int)list[0];
            return symOffset;
        }


        /// <summary>
        /// Calculate the subcarrier offset to be used for the subcarrier trace axis
        /// </summary>
        public static int GetSubcarrierOffsetForSubcarrierTraceAxis(IDataDictionary dic)
        {
            int subcarrierOffset = 0;
            return subcarrierOffset;
        }

        /// <summary>
        /// Calculate the Symbol Time for the OFDMA radio
        /// </summary>
        public static double GetSymTime(IDataDictionary dic)
        {
            // Symbol time = (1 + guard fraction) * FFT size / (nominal BW * BW ratio). For
            // example, 10 MHz, ratio 1/1, FFT 1000 and guard 1/4 give 1.25 / 10000 = 1.25e-4 s.
            int FFTSize = ((IIntParameter)dic["WimaxOfdmaFFTSize"]).Value;
            double FrameDuration = ((IDoubleParameter)dic["WimaxOfdmaFrameDuration"]).Value;
            double NominalBW = ((IFrequencyParameter)dic["WimaxOfdmaNominalBW"]).Value;
            // Both fractions are stored as two-element lists, numerator then denominator. They are
            // divided as doubles, so 1/8 stays 0.125 instead of truncating to 0.
            int BwRatioFctnNum1 = Convert.ToInt32(((IListParameter)dic["WimaxOfdmaBwRatioFraction"]).Value[0]);
            int BwRatioFctnNum2 = Convert.ToInt32(((IListParameter)dic["WimaxOfdmaBwRatioFraction"]).Value[1]);

            double BwRatioFctn = (double)BwRatioFctnNum1 / (double)BwRatioFctnNum2;

            int GuardFctnNum1 = Convert.ToInt32(((IListParameter)dic["WimaxOfdmaGuardIntervalFraction"]).Value[0]);
            int GuardFctnNum2 = Convert.ToInt32(((IListParameter)dic["WimaxOfdmaGuardIntervalFraction"]).Value[1]);
            double GuardFctn = (double)GuardFctnNum1 / (double)GuardFctnNum2;

            double sampleRateRatio = NominalBW * BwRatioFctn / FFTSize;
            double SymTime = (1 + GuardFctn) / sampleRateRatio;

            return SymTime;
        }

        /// <summary>
        /// Calculate the Last Sym in Frame for the OFDMA radio
        /// </summary>
        public static int GetLastSymInFrame(IDataDictionary dic)
        {
            IEnumParameter burstMap = (IEnumParameter)dic["SetupBurstMapSelect"];
            // DownlinkRatio is a percentage and is scaled to a fraction. A base device uses it as
            // is, or the whole frame when the map is auto-detected; any other device uses the
            // remaining 1 - ratio part.
            double DlRatio = ((IDoubleParameter)dic["WimaxOfdmaDownlinkRatio"]).Value * 0.01;
            if (IsBase(dic))
            {
                if (burstMap.Value.Equals(BurstMapSelection.AutoDetectedMap))
                {
                    DlRatio = 1;
                }
            }
            else
            {
                DlRatio = 1 - DlRatio;
            }
            double FrameDuration = ((IDoubleParameter)dic["WimaxOfdmaFrameDuration"]).Value;
            double SymTime = GetSymTime(dic);
            // Counts the whole symbols that fit, then subtracts 1 to give a zero-based index. For
            // example, a non-base device with a 50 % ratio, a 5.1e-3 s frame and 1.25e-4 s symbols
            // gives floor(20.4) - 1 = 19.
            int lastSymInFrame = (int)Math.Floor(DlRatio * FrameDuration / SymTime) - 1;
            return lastSymInFrame;
        }
    }
}
