/*
 * Defines the dependency types for the upper fail condition of analysis regions, with one pair for
 * the _BS variant and one for the _MS variant. Each array type wraps its own parameter array. Each
 * list type pairs one element of the shared upper fail condition list array with the matching
 * array. The list types use AbsRelAndOrType elements and name the matching array type as their
 * superior.
 */
using System;
using BriroDor.Application;
using BriroDor.InstConfInterfaces;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Common;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.PvT1xev
{
    // This Dependency is for the Analysis Region Upper FailCondition
    public class RegionUpperFailConditionArrayDepInfo_BS : RegionLimitArrayDepInfoBase
    {
        /// <summary>
        /// Takes only the _BS fail condition parameter array and adds no behaviour of its own
        /// beyond the base class.
        /// </summary>
        public RegionUpperFailConditionArrayDepInfo_BS(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("PvT_UpperFailConditionArray_BS")) { }
    }

    // This Dependency is for the Analysis Region Upper FailCondition
    public class RegionUpperFailConditionArrayDepInfo_MS : RegionLimitArrayDepInfoBase
    {
        /// <summary>
        /// Same shape as the _BS array type, wrapping the _MS parameter array instead.
        /// </summary>
        public RegionUpperFailConditionArrayDepInfo_MS(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("PvT_UpperFailConditionArray_MS")) { }
    }

    // This Dependency is for the Analysis Region Upper FailCondition
    public class RegionUpperFailConditionListDepInfo_BS : RegionLimitListDepInfoBase
    {
        /// <summary>
        /// Uses element 0 of the shared list array, while the _MS variant uses element 1, so each
        /// variant must keep its own index.
        /// </summary>
        public RegionUpperFailConditionListDepInfo_BS(IDataDictionary data)
            : base(
                  data.SafeGet<IListParameterArray>("PvT_UpperFailConditionListArray")[0],
                  data.SafeGet<IParameterArray>("PvT_UpperFailConditionArray_BS"),
                  typeof(AbsRelAndOrType),
                  new Type[] { typeof(RegionUpperFailConditionArrayDepInfo_BS) })
        { }
    }
    // This Dependency is for the Analysis Region Upper FailCondition
    public class RegionUpperFailConditionListDepInfo_MS : RegionLimitListDepInfoBase
    {
        /// <summary>
        /// Element 1 of the same list array, paired with the _MS array and its dependency type.
        /// </summary>
        public RegionUpperFailConditionListDepInfo_MS(IDataDictionary data)
            : base(
                  data.SafeGet<IListParameterArray>("PvT_UpperFailConditionListArray")[1],
                  data.SafeGet<IParameterArray>("PvT_UpperFailConditionArray_MS"),
                  typeof(AbsRelAndOrType),
                  new Type[] { typeof(RegionUpperFailConditionArrayDepInfo_MS) })
        { }
    }
}
