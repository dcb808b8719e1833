using System;
using BriroDor .Measurements.WlanEvm;
using BriroDor.Types;
using BriroDor.LogicalLicenseInterfaces;
using BriroDor.MAC.Msr;
using BriroDor.Utils;
using BriroDor.Measurements.Misc;
using Agilent.Common.MemoryManager;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.GpsaEngine;
using BriroDor.Data;             //SwSaRes : DataObject stuff
using BriroDor.FrameworkPresentation;
using Keysight.Ccl.Api.UI;
namespace BriroDor.Measurements.WLANMeasUtil
{
    /// <summary>
    /// Shared helpers for WLAN measurements.
    /// </summary>
    public static class WLANMeasUtilities
    {
        public static bool CheckWLANLicense(LogicalLicenseInterfaces.WLANType Type)
        {
            return BriroDor.Utils.LicenseUtil.IsFlagLicensed("WLAN", Type);
        }


        /// <summary>
        /// radioStd bebop value has to be converted to windows value raw data from BEBOP via EVM tester is shared with Analzyer
        /// so radio std value has to be exchanged.
        /// </summary>
        /// <param name="stdModeFromBebop"></param>
        /// <param name="is11axModeFromBebop"></param>
        /// <param name="fftLenFromBebop"></param>
        /// <param name="subcarrierSpacingFromBebop"></param>
        public static WLANRadioStandard ConvertRadioStd(StdModeEnum stdModeFromBebop, bool is11axModeFromBebop, int fftLenFromBebop, double subcarrierSpacingFromBebop)
        {
            // Returned whenever no branch below matches, including bandwidths above the last
            // threshold in a branch.
            WLANRadioStandard res = WLANRadioStandard.a11nOFDM;
            //we don't know the radio std from BEBOP 89600. But we know FFT length and subcarirer spacing. We can judge based on these two parameters.
            //ofdma
            StdModeEnum modeFromBebop = stdModeFromBebop;
            int fftLen = fftLenFromBebop;
            double scSpacing = subcarrierSpacingFromBebop;
            bool is11axMode = is11axModeFromBebop;
            // Subcarrier spacing times FFT length gives the occupied bandwidth, e.g. 312.5 kHz *
            // 64 = 20 MHz, 78.125 kHz * 256 = 20 MHz.
            double bwTimesN = scSpacing * fftLen; //20,40,80,160,320
            //802.11ax
            if (is11axMode)
            {
                // Each threshold is 0.1 MHz above the nominal width so small rounding of the
                // product still lands in the intended band.
                if (bwTimesN < 20.1E6)
                {
                    res = WLANRadioStandard.a11axOFDM;
                }
                else if (bwTimesN < 40.1E6)
                {
                    res = WLANRadioStandard.a11axOFDM40Mhz;
                }
                else if (bwTimesN < 80.1E6)
                {
                    res = WLANRadioStandard.a11axOFDM80Mhz;
                }
                else if (bwTimesN < 160.1E6)
                {
                    res = WLANRadioStandard.a11axOFDM160Mhz;
                }
            }
            else if (modeFromBebop == StdModeEnum.StdModeNonHT)
            {
                if(bwTimesN <5.1E6)
                {
                    res = WLANRadioStandard.g11nDSSS; //1Mhz; 11b
                }
                else if(bwTimesN<10.1E6)
                {
                    res = WLANRadioStandard.g11nDSSSOFDM; //5Mhz; 11n non_HT dual mode
                }
                else if (bwTimesN < 20.1E6)
                {
                    res = WLANRadioStandard.a11nOFDM; //11n non HT 20Mhz
                }
                else if (bwTimesN < 40.1E6)
                {
                    res = WLANRadioStandard.a11acOFDM40Mhz; //11ac non HT 40Mhz
                }
                else if (bwTimesN < 80.1E6)
                {
                    res = WLANRadioStandard.a11acOFDM80Mhz; //11ac non HT 80Mhz
                }
                else if (bwTimesN < 160.1E6)
                {
                    res = WLANRadioStandard.a11acOFDM160Mhz; //11ac non HT 160Mhz
                }
            }
            else if (modeFromBebop == StdModeEnum.StdModeHT_MM || modeFromBebop == StdModeEnum.StdModeHT_GF)
            {
                if (bwTimesN < 20.1E6)
                {
                    res = WLANRadioStandard.g11nOFDM; //11n HT 20Mhz
                }
                else if (bwTimesN < 40.1E6)
                {
                    res = WLANRadioStandard.g11nOFDM40Mhz; //11n HT 40Mhz
                }
            }
            else if(modeFromBebop==StdModeEnum.StdModeVHT)
            {
                if (bwTimesN < 20.1E6)
                {
                    res = WLANRadioStandard.a11acOFDM; //11ac VHT 20Mhz
                }
                else if (bwTimesN < 40.1E6)
                {
                    res = WLANRadioStandard.a11acOFDM40Mhz; //11ac VHT 40Mhz
                }
                else if (bwTimesN < 80.1E6)
                {
                    res = WLANRadioStandard.a11acOFDM80Mhz;
                }
                else if (bwTimesN < 160.1E6)
                {
                    res = WLANRadioStandard.a11acOFDM160Mhz;
                }
            }
            else
            {
                res = WLANRadioStandard.a11nOFDM; //not defined in all other cases
            }
            return res;
        }

        public static void CopyToArray(ListValue listValueTrace, ref float[] trace)
        {
            int numTracePoints = listValueTrace.Length;
            //workaround
            //I can't use new[] to allocate memory because I need to assure that trace[] provided into the Go() method is the same as in Get_SEOut_Trace() method
            if (trace == null || trace.Length != numTracePoints)
            {
                trace = (float[])(listValueTrace).ToArray();
            }
            else
            {
                for (int i = 0; i < numTracePoints; i++)
                {
                    // Invariant culture keeps the conversion independent of the regional number
                    // format.
                    trace[i] = Convert.ToSingle(listValueTrace[i], System.Globalization.CultureInfo.InvariantCulture); //convert from generic object with InvariantCulture
                }
            }
        }
        public static void CopyToArray(ListValue listValue, ref bool[] arrayValue)
        {
            int inLength = listValue.Length;
            // Same rule as the float overload: an array of matching length is reused and filled in
            // place.
            if (arrayValue == null || arrayValue.Length != inLength)
                arrayValue = (bool[])(listValue).ToArray();  //200ns
            else
            {
                for (int i = 0; i < inLength; i++)
                {
                    arrayValue[i] = Convert.ToBoolean(listValue[i]);//130ns
                }
            }
        }
      

    }
}
