/*
 * Static helpers for the NR5G measurements. They map the LTE bandwidth enum to channel spacing and
 * to base and mobile transmission bandwidths in Hz, pick softpanel header and frequency strings,
 * register mode-setup restart parameters with a dependency resolver, and query licensing. The
 * mode-setup helpers share four static key arrays, so the same names become both PureSuperior dep
 * infos and entries in instigator lists. The bandwidth lookups never throw on an unmatched enum
 * value; they return a preset default instead.
 */
using System;
using System.Collections.Generic;
using BriroDor.Types;
using BriroDor.LicenseHandlerInterfaces;
using BriroDor.LogicalLicenseInterfaces;
using Keysight.SA.Data;
using BriroDor.Measurements;
using BriroDor.Utils;
using BriroDor.Application.ResourceCatalog;
using BriroDor.InstInterfaces;

namespace BriroDor.NR5G
{
    public static class NR5GUtils
    {
        /// <summary>
        /// Return Channel Spacing by the parameter value of LTE Bw setting
        /// </summary>
        /// <param name="bandwidth">[i] Type of Bandwidth</param>
        /// <returns>Channel Spacing Value</returns>
        public static double GetChannelSpacing(IEnumParameter bandwidth)
        {
            // Default for any enum value without a case; it equals the 5 MHz result.
            double ret = 5e6;

            switch ((LteBWType)bandwidth.Value)
            {
                case LteBWType.BW20MHz:
                    ret = 20e6;
                    break;
                case LteBWType.BW15MHz:
                    ret = 15e6;
                    break;
                case LteBWType.BW1_4MHz:
                    ret = 1.4e6;
                    break;
                case LteBWType.BW10MHz:
                    ret = 10e6;
                    break;
                case LteBWType.BW3MHz:
                    ret = 3e6;
                    break;
                case LteBWType.BW5MHz:
                    ret = 5e6;
                    break;
                case LteBWType.BW200KHz:
                    ret = 200e3;
                    break;
            }

            return ret;
        }


        /// <summary>
        /// Return Base station Transmission bandwidth by the parameter value of LTE Bw setting
        /// </summary>
        /// <param name="bandwidth">[i] Type of Bandwidth</param>
        /// <returns>Transmission bandwidth</returns>
        public static double GetBsTransmissionBandwidth(IEnumParameter bandwidth)
        {
            // Default equals the 5 MHz result; each MHz case here exceeds the mobile figure by 15
            // kHz (e.g. 10 MHz gives 9.015 MHz against 9 MHz), while 200 kHz gives 180 kHz in
            // both.
            double ret = 4.515e6;

            switch ((LteBWType)bandwidth.Value)
            {
                case LteBWType.BW1_4MHz:
                    ret = 1.095e6;
                    break;
                case LteBWType.BW3MHz:
                    ret = 2.715e6;
                    break;
                case LteBWType.BW5MHz:
                    ret = 4.515e6;
                    break;
                case LteBWType.BW10MHz:
                    ret = 9.015e6;
                    break;
                case LteBWType.BW15MHz:
                    ret = 13.515e6;
                    break;
                case LteBWType.BW20MHz:
                    ret = 18.015e6;
                    break;
                case LteBWType.BW200KHz:
                    ret = 180e3;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Return Mobile station Transmission bandwidth by the parameter value of LTE Bw setting
        /// </summary>
        /// <param name="bandwidth">[i] Type of Bandwidth</param>
        /// <returns>Transmission bandwidth</returns>
        public static double GetMsTransmissionBandwidth(IEnumParameter bandwidth)
        {
            double ret = 4.5e6;

            switch ((LteBWType)bandwidth.Value)
            {
                case LteBWType.BW1_4MHz:
                    ret = 1.08e6;
                    break;
                case LteBWType.BW3MHz:
                    ret = 2.7e6;
                    break;
                case LteBWType.BW5MHz:
                    ret = 4.5e6;
                    break;
                case LteBWType.BW10MHz:
                    ret = 9e6;
                    break;
                case LteBWType.BW15MHz:
                    ret = 13.5e6;
                    break;
                case LteBWType.BW20MHz:
                    ret = 18e6;
                    break;
                case LteBWType.BW200KHz:
                    ret = 180e3;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Get Header string of Total Power Header Table on Soft panel selected by the specified index.
        /// </summary>
        /// <param name="rowIndex">Row Index</param>
        /// <returns>Header String</returns>
        public static string GetTotalPowerHeader(int rowIndex)
        {
            // Only rows 0 to 2 have headers; any other index raises a debug assertion and returns
            // the empty string.
            string ret = "";

            switch (rowIndex)
            {
                case 0:
                    ret = SoftpanelResources.TotalCarPwr;
                    break;
                case 1:
                    ret = SoftpanelResources.TotalPSD;
                    break;
                case 2:
                    ret = SoftpanelResources.RFBW;
                    break;
                default:
                    AssertUtil.DebugAssert("Unexpected Index(Row) of Row Header on TotalPowerHeaderTable", false);
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Get Offset frequency if Carrier Frequency Type is Offset, Otherwise, Absolute frequency String
        /// </summary>
        /// <param name="carrierFrequencyType">Carrier Frequency Type</param>
        /// <param name="offsetFrequency">Offset Frequency</param>
        /// <param name="absoluteFrequency">Absolute Frequency</param>
        /// <returns>Frequency String</returns>
        public static string GetOffsetOrAbsoluteFrequency(IEnumParameter carrierFrequencyType, double offsetFrequency, double absoluteFrequency)
        {
            string ret = "";

            // Offset values are formatted with five digits, while absolute values go through the
            // general frequency formatter.
            if (((McCarrierFreqType)carrierFrequencyType.Value).Equals(McCarrierFreqType.Offset))
            {
                ret = NumericStringFormatter.ToFrequencyDigitsString(offsetFrequency, 5);
            }
            else
            {
                ret = NumericStringFormatter.DoubleToFrequencyString(absoluteFrequency); 
            }

            return ret;
        }

        /// <summary>
        /// Get Offset Frequency Label if Carrier Frequency Type is Offset, Otherwise, Frequency Label
        /// </summary>
        /// <param name="carrierFrequencyType">Carrier Frequency Type</param>
        /// <returns>Label String</returns>
        public static string GetOffsetFreqOrFrequencyLabel(IEnumParameter carrierFrequencyType)
        {
            string ret = "";

            // Same Offset test as GetOffsetOrAbsoluteFrequency, so the label matches the value
            // string that method produces.
            if (((McCarrierFreqType)carrierFrequencyType.Value).Equals(McCarrierFreqType.Offset))
            {
                ret = SoftpanelResources.OffsetFreq;
            }
            else
            {
                ret = SoftpanelResources.Frequency;
            }

            return ret;
        }

        /// <summary>
        /// ModeSetup Refactoring
        /// </summary>
        public static void AddModeSetupParamRestartDepInfos(IDataDictionary dic, global::Common.DR.DependencyResolver resolver)
        {
            // Each scalar key becomes a PureSuperiorDepInfo and each array key a
            // PureSuperiorArrayDepInfo, both built from the dictionary and the key name.
            foreach (var key in ModeSetupParamRestartKeys)
            {
                resolver.Add(
                    new Measurements.VSA.PureSuperiorDepInfo(
                        dic,
                        key
                        ));
            }

            foreach (var key in ModeSetupArrayParamRestartKeys)
            {
                resolver.Add(
                    new global::Common.DR.PureSuperiorArrayDepInfo(
                        dic,
                        key
                        ));
            }
        }

        /// <summary>
        /// ModeSetup Refactoring
        /// </summary>
        public static void AddTddModeSetupParamRestartDepInfos(IDataDictionary dic, global::Common.DR.DependencyResolver resolver)
        {
        }

        /// <summary>
        /// ModeSetup Refactoring
        /// </summary>
        public static void AddModeSetupParamRestartInstigators(List<string> list)
        {
            // Appends the same keys registered by AddModeSetupParamRestartDepInfos, scalar keys
            // first; AddRange does not filter names already in the list.
            list.AddRange(ModeSetupParamRestartKeys);
            list.AddRange(ModeSetupArrayParamRestartKeys);
        }

        public static void AddTddModeSetupParamRestartInstigators(List<string> list)
        {
            // Appends the TDD scalar keys followed by the TDD array keys.
            list.AddRange(TddModeSetupParamRestartKeys);
            list.AddRange(TddModeSetupArrayParamRestartKeys);
        }

        /// <summary>
        /// Determine whether the license is present
        /// </summary>
        /// <typeparam name="T">Type of feature. MQA, LTE or LTEFDD</typeparam>
        /// <param name="appsName">Name of application</param>
        /// <param name="type">Type specifying the feature</param>
        /// <returns>True if licensed</returns>
        public static bool IsLicensed<T>(string appsName, T type)
        {
            // Resolves the license state in three steps: global handler, then info by application
            // name, then its Property cast to ILicenseState<T>; the cast throws
            // InvalidCastException if Property is another type.
            ILogicalLicenseHandler licenseHandler = LicenseHandlerHelper.GetLicenseHandler();
            ILogicalLicenseInfo licenseInfo = licenseHandler.GetLicenseInfo(appsName);
            ILicenseState<T> licenseState = (ILicenseState<T>)licenseInfo.Property;

            return licenseState.IsLicensed(type);
        }
        /// <summary>
        /// Scalar restart keys; the array keys follow separately because they need the array dep
        /// info type.
        /// </summary>
        private static readonly string[] ModeSetupParamRestartKeys = 
        { 
            "InterferencePwrPresent",
            "InterferenceFreqOffset",
            "InterferenceSpan",
            "InterferenceOffsetSide",
            "InterferenceRegion",
            "CarrierRefFreq",
            "NumComponentCarriers",
            "AllocationBreakPoint",
            "CarrierAllocation"
        };

        private static readonly string[] ModeSetupArrayParamRestartKeys =
        {
            "ComponentCarrierFreqOffsetArray",
            "MeasureCarrier",
            "MccMeasCcBWArray"
        };

        private static readonly string[] TddModeSetupParamRestartKeys =
        { 
            "AnalysisSlot",
            "PowerMeasureInterval",
            "PredefCpLengthMode",
            "PredefPRACHFormat",
            "TddConfigRelativeToComponentCarrier"
        };

        private static readonly string[] TddModeSetupArrayParamRestartKeys =
        {
            "ModeUlDlAlloc",
            "ModeDwGPUpLenConfig"
        };
    }
}
