/*
 * Reads the radio device and radio config enums from a data dictionary by name and turns them into
 * three Rho decisions: whether the setup is an IS-95 mobile, whether it is a base station, and the
 * lowest allowed spreading code level.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using Common;
using BriroDor.Utils;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Types;

namespace BriroDor.Measurements.Cdma2kRho
{
    public class RhoCommon
    {
        public RhoCommon()
        {
        }

        /// <summary>
        /// True only when the device is Mobile and the config is IS95; either condition alone gives
        /// false.
        /// </summary>
        public static bool IsIs95Reverse(IDataDictionary data)
        {
            RadioDevice radioDevice = (RadioDevice)DDUtil.ExtractEnumVal(data, "Radio Device");
            bool reverse = radioDevice == RadioDevice.Mobile;
            RadioConfig radioConfig = (RadioConfig)DDUtil.ExtractEnumVal(data, "Radio Config");
            bool IS95 = radioConfig == RadioConfig.IS95;
            return reverse && IS95;
        }

        public static bool IsBase(IDataDictionary data)
        {
            RadioDevice radioDevice = (RadioDevice)DDUtil.ExtractEnumVal(data, "Radio Device");
            return radioDevice == RadioDevice.Base;
        }

        /// <summary>
        /// Returns 2 for a base station and 1 for any other device; unlike the other checks, it is
        /// an instance method.
        /// </summary>
        public Int32 MinSpreadingCodeLevel(IDataDictionary data)
        {
            Int32 ret;
            //Restricting the mimimum spreading code level boundary to 2^2 for forward - Per SSB7
            RadioDevice radioDevice = (RadioDevice)DDUtil.ExtractEnumVal(data, "Radio Device");
            bool Base = (radioDevice == RadioDevice.Base);
            if (Base)
                ret = 2;
            else
                ret = 1;
            return ret;
	    }
    }
}
