/*
 * Concrete stop-time array items for the BS and MS tables. Each pairs its stop array with the same
 * table's start array and lists the matching start-time array item as superior, so the start and
 * stop items depend on each other.
 */
using System;
using BriroDor.Utils;
using Keysight.SA.Data;
using global::Common.DR;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.PvT
{
    public class RegionStopTimeArrayDepInfo_BS : RegionStopTimeArrayDepInfoBase
    {
        public RegionStopTimeArrayDepInfo_BS(IDataDictionary data)
            : base(data["PvT_StopTimeArray_BS"] as ITimeParameterArray,
                   data["PvT_StartTimeArray_BS"] as ITimeParameterArray,
                   new Type[] { typeof(RegionStartTimeArrayDepInfo_BS) })
        { }
    }

    public class RegionStopTimeArrayDepInfo_MS : RegionStopTimeArrayDepInfoBase
    {
        public RegionStopTimeArrayDepInfo_MS(IDataDictionary data)
            : base(data["PvT_StopTimeArray_MS"] as ITimeParameterArray,
                   data["PvT_StartTimeArray_MS"] as ITimeParameterArray,
                   new Type[] { typeof(RegionStartTimeArrayDepInfo_MS) })
        { }
    }
}
