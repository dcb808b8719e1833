/*
 * Binds each table's stop-time list to its stop-time array as doubles. BS uses element 0 of
 * PvT_StopTimeListArray and MS uses element 1. Each depends on the matching stop-time array item,
 * so the list follows array edits.
 */
using System;
using BriroDor.Utils;
using Keysight.SA.Data;
using global::Common.DR;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.PvT
{
    public class RegionStopTimeListDepInfo_BS : RegionLimitListDepInfoBase
    {
        public RegionStopTimeListDepInfo_BS(IDataDictionary data)
            : base((data["PvT_StopTimeListArray"] as IListParameterArray)[0],
                   data["PvT_StopTimeArray_BS"] as IParameterArray,
                   typeof(double),
                   new Type[] { typeof(RegionStopTimeArrayDepInfo_BS) })
        { }
    }

    public class RegionStopTimeListDepInfo_MS : RegionLimitListDepInfoBase
    {
        public RegionStopTimeListDepInfo_MS(IDataDictionary data)
            : base((data["PvT_StopTimeListArray"] as IListParameterArray)[1],
                   data["PvT_StopTimeArray_MS"] as IParameterArray,
                   typeof(double),
                   new Type[] { typeof(RegionStopTimeArrayDepInfo_MS) })
        { }
    }
}
