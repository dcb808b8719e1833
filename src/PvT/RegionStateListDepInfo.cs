using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.PvT
{
    /// <summary>
    /// Dependency class that handles the maintainence of the list parameter
    /// that shows the states in the PvT on-screen dialog for burst on and
    /// off regions.  It depends on the parameter array created by the
    /// RegionStateArrayDepInfo class.
    /// </summary>
    public class RegionStateListDepInfo_BS : RegionLimitListDepInfoBase
    {
        /// <summary>
        /// Index 0 of the shared list array is the BS list; it must stay aligned with the BS state
        /// array.
        /// </summary>
        public RegionStateListDepInfo_BS(IDataDictionary data)
            : base((data["PvT_RegionStateListArray"] as IListParameterArray)[0],
                   data["PvT_RegionStateArray_BS"] as IParameterArray,
                   typeof(bool),
                   new Type[] { typeof(RegionStateArrayDepInfo_BS) })
        { }
    }
    /// <summary>
    /// Dependency class that handles the maintainence of the list parameter
    /// that shows the states in the PvT on-screen dialog for measurement regions.
    /// </summary>
    public class RegionStateListDepInfo_MS : RegionLimitListDepInfoBase
    {
        /// <summary>
        /// Index 1 of the shared list array is the MS list, paired with the MS state array.
        /// </summary>
        public RegionStateListDepInfo_MS(IDataDictionary data)
            : base((data["PvT_RegionStateListArray"] as IListParameterArray)[1],
                   data["PvT_RegionStateArray_MS"] as IParameterArray,
                   typeof(bool),
                   new Type[] { typeof(RegionStateArrayDepInfo_MS) })
        { }
    }
}
