using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Key names shared by import/export and state lookups. Each value is the stored key text, so
    /// changing one breaks reading settings written with the old text.
    /// </summary>
    public class McNameStrings
    {
        public const string CarrierFreqType = "CarrierFreqType";
        public const string McChpCenterFrequency = "McChpCenterFrequency";
        public const string McAcpCenterFrequency = "McAcpCenterFrequency";
        public const string CommonParametersAdapterRef = "CommonParametersAdapterRef";
        public const string EntireCarrierInfo = "EntireCarrierInfo";

        public const string ApplyCarrConfToRangeTableForSpur = "ApplyCarrConfToRangeTableForSpur";
        public const string PowerReferenceType = "PowerReferenceType";
        public const string CarrierIndex = "CarrierIndex";

        public const string ApplyCarrConfToOffsLimitforAcp = "ApplyCarrConfToOffsLimitForAcp";
        public const string ApplyCarrConfToOffsLimitForSem = "ApplyCarrConfToOffsLimitForSem";

        /// <summary>
        /// The constant name and its value differ, so use the value as written when matching stored
        /// keys.
        /// </summary>
        public const string McRFBW = "MsrRFBW";

        public const string OperatingBand = "OperatingBand";
        public const string OBStartFreq = "OBStartFreq";
        public const string OBStartFreqAuto = "OBStartFreqAuto";
        public const string OBStopFreq = "OBStopFreq";
        public const string OBStopFreqAuto = "OBStopFreqAuto";
        public const string BandCategory = "BandCategory";
        public const string BandCategoryAuto = "BandCategoryAuto";

        public const string SemCarrierPowers = "SemCarrierPowers";
        public const string SemCarrierPSDs = "SemCarrierPSDs";
        public const string MaxCarrierPowerIndex = "MaxCarrierPowerIndex";
        public const string MaxCarrierPowerIndexSB2 = "MaxCarrierPowerIndexSB2";

        public const string CarrierTotalPower = "CarrierTotalPower";
        public const string CarrierTotalPsdBandwidth = "CarrierTotalPsdBandwidth";
        public const string CarrierTotalPsd = "CarrierTotalPsd";

        public const string BWCCChanPwrRefAuto = "BWCCChannelPowerReferenceAuto";
        public const string BWCCRefCarrierFreqArray = "BWCCRefCarrierFreqArray";
        public const string BWCCRefCarrierFreqStateArray = "BWCCRefCarrierFreqStateArray";

        public const string SemChanSpanAutoMan = "SemChanSpanAutoMan";
        public const string SemChanSpanAutoDepInfo_BtsRefCh = "ChanSpanAutoDepInfo_BtsRefCh";
        public const string SemChanSpanAutoDepInfo_MsRefCh = "ChanSpanAutoDepInfo_MsRefCh";

        public const string ChpSpanAutoMan = "ChpSpanAutoMan";

        public const string MonAdjustSpan = "MonAdjustSpan";

    }

    /// <summary>
    /// Filters the pending input-overload status bits so the ADC and USB preamp overload states
    /// never conflict when sent to the instrument.
    /// </summary>
    public static class InputOverloadMessageUtil
    {
        /// <summary>
        /// When ADC overloaded and USB proampoverload occur at the same time
        /// The status 0x34472E message will be floating between message 0x34475C and 0x34472E
        /// message 2013-8-22 15:43:38.109 0x34475C will send to SA500 instrument to clearAndSetStatus, this will lead to clear the USB overload even is exits
        /// 2013-8-22 15:43:40.459 0x34472E will send to SA500 instrument to set USB overload again.
        /// 0x34475C clear all adc overload but 0x34472E set usb overload only, 
        /// the final result is: clear the adc overload but not set the USB overload
        /// 
        /// The preferred way to do this is that the shield should only send the updated status.
        /// But the shield can not make sure that clear ADC overload and the USB overload can come in the same time.
        /// So do a status filter before send the status to instrument.
        /// </summary>
        /// <param name="statusBits"></param>
        public static void PreviewInputOverload(System.Collections.Hashtable statusBits, IMeasurementStatusBitsManager statusBitsManager, IMessageService msgService)
        {
            // Both bits are pending. USB preamp overload wins: the ADC bit is dropped from the
            // batch, and any ADC state already set is cleared so the two are not both reported.
            if (statusBits.Contains(StatusQuestionableIntegrity.UsbPreampOverload)
                && statusBits.Contains(StatusQuestionableIntegrity.ADCOverRange))
            {
                statusBits.Remove(StatusQuestionableIntegrity.ADCOverRange);
                if (statusBitsManager.AdcOverloadState)
                {
                    statusBitsManager.AdcOverloadState = false;
                    msgService.ClearStatusBit(StatusQuestionableIntegrity.ADCOverRange);
                }
            }
            else if (!statusBits.Contains(StatusQuestionableIntegrity.UsbPreampOverload)
                     && statusBits.Contains(StatusQuestionableIntegrity.ADCOverRange))
            {
                // Only the ADC bit is pending, so a USB preamp overload left from before is
                // cleared to keep one overload source at a time.
                if (statusBitsManager.UsbPreampOverloadState)
                {
                    statusBitsManager.UsbPreampOverloadState = false;
                    msgService.ClearStatusBit(StatusQuestionableIntegrity.UsbPreampOverload);
                }
            }
            else if (statusBits.Contains(StatusQuestionableIntegrity.UsbPreampOverload)
                     && !statusBits.Contains(StatusQuestionableIntegrity.ADCOverRange))
            {
                // Only the USB bit is pending, so a stale ADC overload is cleared. When neither
                // bit is present, nothing changes.
                if (statusBitsManager.AdcOverloadState)
                {
                    statusBitsManager.AdcOverloadState = false;
                    msgService.ClearStatusBit(StatusQuestionableIntegrity.ADCOverRange);
                }
            }
        }
    }
    /// <summary>
    /// Common import/export functionality
    /// </summary>
    public class ImportExportCommon
    {
        /// <summary>
        /// Convert unit-based frequency or time to string being frequency values
        /// </summary>
        /// <param name="numString">frequency values</param>
        /// <param name="unitString">unit string</param>
        /// <returns>frequency string</returns>
        public static string UnitToNumber(string numString, string unitString)
        {
            string strValue = "";
            const string us = "µs" ;

            // Order matters because the checks use Contains. "ms" has to be tested after "Ms", and
            // "s" suffixes are tested before bare units. For example, ("2.5", "MHz") gives
            // "2.5E+06".
            if (unitString.Contains("GHz") || unitString.Contains("Gs"))
            {
                strValue = numString + "E+09";
            }
            else if (unitString.Contains("MHz") || unitString.Contains("Ms"))
            {
                strValue = numString + "E+06";
            }
            else if (unitString.Contains("kHz") || unitString.Contains("ks"))
            {
                strValue = numString + "E+03";
            }
            else if (unitString.Contains("ms"))
            {
                strValue = numString + "E-03";
            }
            else if (unitString.Contains(us) || unitString.Contains("us"))// we can sometimes get us, due to textwriter encoding.
            {
                strValue = numString + "E-06";
            }
            else if (unitString.Contains("ns"))
            {
                strValue = numString + "E-09";
            }
            else if (unitString.Contains("ps"))
            {
                strValue = numString + "E-12";
            }
            else
            {
                // Unknown or bare units (Hz, s, dBm) pass the number through unchanged. The number
                // text itself is never validated.
                strValue = numString;
            }

            return strValue;
        }

        /// <summary>
        /// Override ToString() for enum type with getting the custom name 
        /// </summary>
        /// <param name="enumValue"></param>
        /// <returns></returns>
        public static string ConvertEnumToString(object enumValue)
        {
            Type type = enumValue.GetType();
            // Gets the enum member field by name. A combined-flags or undefined value has no such
            // field, so it falls back to ToString.
            FieldInfo sInfo = type.GetField(enumValue.ToString());
            if (sInfo == null)
            {
                return enumValue.ToString();
            }

            object[] attributes = sInfo.GetCustomAttributes(typeof(  ExportNameAttribute  ), true); 
            ExportNameAttribute attr = (attributes != null && attributes.Length > 0) ? attributes[0] as  ExportNameAttribute  : null;
            if (attr == null)
            {
                return enumValue.ToString();
            }

            return attr.Value;
        }

        /// <summary>
        /// Get the enum value with a string
        /// The strDisplay is exported as the custom name, like: SFM0_5_Fast
        /// </summary>
        /// <param name="stringValue"></param>
        /// <param name="enumType"></param>
        /// <returns></returns>
        public static object ConvertStringToEnum(string stringValue, Type enumType)
        {
            // Export names and aliases are checked before the member names, so a custom name that
            // equals another member's name resolves to the custom one.
            Array arr = enumType.GetEnumValues();

            foreach (var enumValue in arr)
            {
                // GetField is given the member name, so each enum value maps to its declaring
                // field. Members that share one value resolve to the same field.
                FieldInfo sInfo = enumType.GetField(enumValue.ToString()); // sInfo is the field holding the value of custom attribute
                object[] attributes = sInfo.GetCustomAttributes(typeof(  ExportNameAttribute  ), true);
                ExportNameAttribute attr = (attributes != null && attributes.Length > 0) ? attributes[0] as  ExportNameAttribute  : null;
                // attr's name is the name of custom attribute, attr.Value is the value of custom attribute.

                bool match = attr != null && (attr.Value == stringValue || attr.AliasValues.Contains(stringValue));

                if (match)
                {
                    return enumValue;
                }
            }

            // Falls back to the plain member name. Enum.Parse also accepts numeric text, so "3"
            // gives the member with value 3 even if none is defined. A failed parse returns null
            // rather than throwing.
            try
            {
                return Enum.Parse(enumType, stringValue);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Adjust Y and X data of Trace Result
        /// </summary>
        /// <param name="dictionary">dictionary holding frequency offset, impedance and Y axis unit</param>
        /// <param name="xData">xdata</param>
        /// <param name="yData">ydata</param>
        public static void AdjustTraceResult(IDataDictionary dictionary,IList<double> xData,IList<double> yData)
        {
            // Each key must exist in the dictionary. Y Axis Unit must be an IEnumParameter, or the
            // cast dereferences null.
            var xDisplayOffset = dictionary["Frequency Offset"] as IFrequencyParameter;
            var impedance = dictionary["Impedance"] as IImpedanceParameter;
            var unit = (AntennaAmplitudeUnit) (dictionary["Y Axis Unit"] as IEnumParameter).Value;

            // Trace Y data is assumed to be in dBm and is converted in place only when another
            // unit is selected.
            if (unit != AntennaAmplitudeUnit.dBm)
            {
                YAxisConversion.ConvertFromDbm(yData, unit, impedance);
            }

            var offsetValue = xDisplayOffset != null ? xDisplayOffset.Value : 0;
            // Shifts every X point by the display offset. For example, an offset of 1e6 turns
            // 900e6 into 901e6.
            if (offsetValue != 0) // if ZERO nothing to do
            {
                for (int i = 0; i < xData.Count; i++)
                {
                    xData[i] += offsetValue;
                }
            }
        }
    }
}
