/*
 * Binds each table's start-time list to its start-time array as doubles. BS uses element 0 of
 * PvT_StartTimeListArray and MS uses element 1. Each depends on the matching start-time array
 * item, so list contents follow array changes.
 */
using System;
using BriroDor.Utils;
using Keysight.SA.Data;
using global::Common.DR;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.PvT
{
    public class RegionStartTimeListDepInfo_BS : RegionLimitListDepInfoBase
    {
        public RegionStartTimeListDepInfo_BS(IDataDictionary data)
            : base((data["PvT_StartTimeListArray"] as IListParameterArray)[0],
                   data["PvT_StartTimeArray_BS"] as IParameterArray,
                   typeof(double),
                   new Type[] { typeof(RegionStartTimeArrayDepInfo_BS) })
        { }
    }

    public class RegionStartTimeListDepInfo_MS : RegionLimitListDepInfoBase
    {
        public RegionStartTimeListDepInfo_MS(IDataDictionary data)
            : base((data["PvT_StartTimeListArray"] as IListParameterArray)[1],
                   data["PvT_StartTimeArray_MS"] as IParameterArray,
                   typeof(double),
                   new Type[] { typeof(RegionStartTimeArrayDepInfo_MS) })
        { }
    }
}
