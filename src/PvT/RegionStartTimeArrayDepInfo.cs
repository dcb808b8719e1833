/*
 * Concrete start-time array items for the BS and MS region tables. Each pairs its start array with
 * the stop array of the same table and names the matching stop-time array item as its superior.
 */
using System;
using BriroDor.Utils;
using Keysight.SA.Data;
using global::Common.DR;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.PvT
{
    public class RegionStartTimeArrayDepInfo_BS : RegionStartTimeArrayDepInfoBase
    {
        public RegionStartTimeArrayDepInfo_BS(IDataDictionary data)
            : base(data["PvT_StartTimeArray_BS"] as ITimeParameterArray,
                   data["PvT_StopTimeArray_BS"] as ITimeParameterArray,
                   new Type[] { typeof(RegionStopTimeArrayDepInfo_BS) })
        { }
    }

    /// <summary>
    /// Same wiring as the BS class, but on the _MS start and stop arrays.
    /// </summary>
    public class RegionStartTimeArrayDepInfo_MS : RegionStartTimeArrayDepInfoBase
    {
        public RegionStartTimeArrayDepInfo_MS(IDataDictionary data)
            : base(data["PvT_StartTimeArray_MS"] as ITimeParameterArray,
                   data["PvT_StopTimeArray_MS"] as ITimeParameterArray,
                   new Type[] { typeof(RegionStopTimeArrayDepInfo_MS) })
        { }
    }
}
