using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.PvT
{
    /// <summary>
    /// Dependency class that handles the maintainence of the list parameter
    /// that shows the upper absolute start limits in the PvT on-screen dialog for burst on and
    /// off regions.  It depends on the parameter array created by the
    /// RegionUpperAbsStartArrayDepInfo class.
    /// </summary>
    public class RegionUpperAbsStartListDepInfo_BS : RegionLimitListDepInfoBase
    {
        /// <summary>
        /// Index 0 of the absolute start list array is the BS list, stored as double values.
        /// </summary>
        public RegionUpperAbsStartListDepInfo_BS(IDataDictionary data)
            : base((data["PvT_UpperAbsStartListArray"] as IListParameterArray)[0],
                   data["PvT_UpperAbsStartArray_BS"] as IParameterArray,
                   typeof(double),
                   new Type[] { typeof(RegionUpperAbsStartArrayDepInfo_BS) })
        { }
    }
    /// <summary>
    /// Dependency class that handles the maintainence of the list parameter
    /// that shows the upper absolute start limits in the PvT on-screen dialog for measurement regions.
    /// </summary>
    public class RegionUpperAbsStartListDepInfo_MS : RegionLimitListDepInfoBase
    {
        /// <summary>
        /// Index 1 of the absolute start list array is the MS list, stored as double values.
        /// </summary>
        public RegionUpperAbsStartListDepInfo_MS(IDataDictionary data)
            : base((data["PvT_UpperAbsStartListArray"] as IListParameterArray)[1],
                   data["PvT_UpperAbsStartArray_MS"] as IParameterArray,
                   typeof(double),
                   new Type[] { typeof(RegionUpperAbsStartArrayDepInfo_MS) })
        { }
    }
}
