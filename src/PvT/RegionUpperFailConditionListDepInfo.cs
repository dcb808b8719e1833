using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.PvT
{
    /// <summary>
    /// Dependency class that handles the maintainence of the list parameter
    /// that shows the upper fail conditions in the PvT on-screen dialog for burst on and
    /// off regions.  It depends on the parameter array created by the
    /// RegionUpperFailConditionArrayDepInfo class.
    /// </summary>
    public class RegionUpperFailConditionListDepInfo_BS : RegionLimitListDepInfoBase
    {
        /// <summary>
        /// Index 0 of the fail condition list array holds BS rows.
        /// </summary>
        public RegionUpperFailConditionListDepInfo_BS(IDataDictionary data)
            : base((data["PvT_UpperFailConditionListArray"] as IListParameterArray)[0],
                   data["PvT_UpperFailConditionArray_BS"] as IParameterArray,
                   typeof(AbsRelAndOrType),
                   new Type[] { typeof(RegionUpperFailConditionArrayDepInfo_BS) })
        { }
    }
    /// <summary>
    /// Dependency class that handles the maintainence of the list parameter
    /// that shows the upper fail conditions in the PvT on-screen dialog for measurement regions.
    /// </summary>
    public class RegionUpperFailConditionListDepInfo_MS : RegionLimitListDepInfoBase
    {
        /// <summary>
        /// Index 1 holds MS rows, built with the same enum type.
        /// </summary>
        public RegionUpperFailConditionListDepInfo_MS(IDataDictionary data)
            : base((data["PvT_UpperFailConditionListArray"] as IListParameterArray)[1],
                   data["PvT_UpperFailConditionArray_MS"] as IParameterArray,
                   typeof(AbsRelAndOrType),
                   new Type[] { typeof(RegionUpperFailConditionArrayDepInfo_MS) })
        { }
    }
}
