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
    //This class is for the DR'd arrays for LowerFailCondition
    public class RegionLowerFailConditionArrayDepInfo_BS : RegionLimitArrayDepInfoBase
    {
        /// <summary>
        /// Lower limits mirror the upper ones: one array class per station, and the list classes
        /// depend on them.
        /// </summary>
        public RegionLowerFailConditionArrayDepInfo_BS(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("PvT_LowerFailConditionArray_BS")) { }
    }

    //This class is for the DR'd arrays for LowerFailCondition
    public class RegionLowerFailConditionArrayDepInfo_MS : RegionLimitArrayDepInfoBase
    {
        public RegionLowerFailConditionArrayDepInfo_MS(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("PvT_LowerFailConditionArray_MS")) { }
    }

    // This class is for the DR'd lists for LowerFailCondition
    public class RegionLowerFailConditionListDepInfo_BS : RegionLimitListDepInfoBase
    {
        /// <summary>
        /// Index 0 of the lower fail condition list is the base station, and its entries are
        /// AbsRelAndOrType values.
        /// </summary>
        public RegionLowerFailConditionListDepInfo_BS(IDataDictionary data)
            : base(data.SafeGet<IListParameterArray>("PvT_LowerFailConditionListArray")[0],
                  data.SafeGet<IParameterArray>("PvT_LowerFailConditionArray_BS"),
                  typeof(AbsRelAndOrType),
                  new Type[] { typeof(RegionLowerFailConditionArrayDepInfo_BS) })
        { }
    }

    // This class is for the DR'd lists for LowerFailCondition
    public class RegionLowerFailConditionListDepInfo_MS : RegionLimitListDepInfoBase
    {
        /// <summary>
        /// Index 1 is the mobile station, tied only to the _MS fail condition array.
        /// </summary>
        public RegionLowerFailConditionListDepInfo_MS(IDataDictionary data)
            : base(data.SafeGet<IListParameterArray>("PvT_LowerFailConditionListArray")[1],
                  data.SafeGet<IParameterArray>("PvT_LowerFailConditionArray_MS"),
                  typeof(AbsRelAndOrType),
                  new Type[] { typeof(RegionLowerFailConditionArrayDepInfo_MS) })
        { }
    }

    //This class is for the DR'd arrays for LowerAbsStart
    public class RegionLowerAbsStartArrayDepInfo_BS : RegionLimitArrayDepInfoBase
    {
        /// <summary>
        /// Lower absolute start array for the base station, which the index 0 list class follows.
        /// </summary>
        public RegionLowerAbsStartArrayDepInfo_BS(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("PvT_LowerAbsStartArray_BS")) { }
    }

    //This class is for the DR'd arrays for LowerAbsStart
    public class RegionLowerAbsStartArrayDepInfo_MS : RegionLimitArrayDepInfoBase
    {
        public RegionLowerAbsStartArrayDepInfo_MS(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("PvT_LowerAbsStartArray_MS")) { }
    }

    // This class is for the DR'd lists for LowerAbsStart
    public class RegionLowerAbsStartListDepInfo_BS : RegionLimitListDepInfoBase
    {
        /// <summary>
        /// The list at index 0 depends only on the _BS array class, so the two stations stay
        /// independent.
        /// </summary>
        public RegionLowerAbsStartListDepInfo_BS(IDataDictionary data)
            : base(data.SafeGet<ListParameterArray>("PvT_LowerAbsStartListArray")[0], data.SafeGet<IParameterArray>("PvT_LowerAbsStartArray_BS"),
                                            typeof(System.Double),
                                            new Type[] { typeof(RegionLowerAbsStartArrayDepInfo_BS) }) { }
    }

    // This class is for the DR'd lists for LowerAbsStart
    public class RegionLowerAbsStartListDepInfo_MS : RegionLimitListDepInfoBase
    {
        /// <summary>
        /// Lower absolute start for the mobile station, list index 1.
        /// </summary>
        public RegionLowerAbsStartListDepInfo_MS(IDataDictionary data)
            : base(data.SafeGet<ListParameterArray>("PvT_LowerAbsStartListArray")[1], data.SafeGet<IParameterArray>("PvT_LowerAbsStartArray_MS"),
                                            typeof(System.Double),
                                            new Type[] { typeof(RegionLowerAbsStartArrayDepInfo_MS) }) { }
    }

    //This class is for the DR'd arrays for LowerAbsStopAuto
    public class RegionLowerAbsStopAutoArrayDepInfo_BS : RegionLimitArrayDepInfoBase
    {
        public RegionLowerAbsStopAutoArrayDepInfo_BS(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("PvT_LowerAbsStopAutoArray_BS")) { }
    }

    //This class is for the DR'd arrays for LowerAbsStopAuto
    public class RegionLowerAbsStopAutoArrayDepInfo_MS : RegionLimitArrayDepInfoBase
    {
        public RegionLowerAbsStopAutoArrayDepInfo_MS(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("PvT_LowerAbsStopAutoArray_MS")) { }
    }

    // This class is for the DR'd lists for LowerAbsStopAuto
    public class RegionLowerAbsStopAutoListDepInfo_BS : RegionLimitListDepInfoBase
    {
        /// <summary>
        /// Lower stop-auto flags are Boolean and take index 0 for the base station.
        /// </summary>
        public RegionLowerAbsStopAutoListDepInfo_BS(IDataDictionary data)
            : base(data.SafeGet<IListParameterArray>("PvT_LowerAbsStopAutoListArray")[0], data.SafeGet<IParameterArray>("PvT_LowerAbsStopAutoArray_BS"),
                                            typeof(System.Boolean),
                                            new Type[] { typeof(RegionLowerAbsStopAutoArrayDepInfo_BS) })
        { }
    }

    //This class is for the DR'd lists for LowerAbsStopAuto
    public class RegionLowerAbsStopAutoListDepInfo_MS : RegionLimitListDepInfoBase
    {
        /// <summary>
        /// Mobile station lower stop-auto flags are at index 1.
        /// </summary>
        public RegionLowerAbsStopAutoListDepInfo_MS(IDataDictionary data)
            : base(data.SafeGet<IListParameterArray>("PvT_LowerAbsStopAutoListArray")[1], data.SafeGet<IParameterArray>("PvT_LowerAbsStopAutoArray_MS"),
                                            typeof(System.Boolean),
                                            new Type[] { typeof(RegionLowerAbsStopAutoArrayDepInfo_MS) })
        { }
    }

    //This class is for the DR'd arrays for LowerAbsStop
    public class RegionLowerAbsStopArrayDepInfo_BS : RegionLimitArrayDepInfoBase
    {
        public RegionLowerAbsStopArrayDepInfo_BS(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("PvT_LowerAbsStopArray_BS")) { }
    }

    //This class is for the DR'd arrays for LowerAbsStop
    public class RegionLowerAbsStopArrayDepInfo_MS : RegionLimitArrayDepInfoBase
    {
        public RegionLowerAbsStopArrayDepInfo_MS(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("PvT_LowerAbsStopArray_MS")) { }
    }

    // This class is for the DR'd lists for LowerAbsStop
    public class RegionLowerAbsStopListDepInfo_BS : RegionLimitListDepInfoBase
    {
        /// <summary>
        /// Lower absolute stop for the base station, typed Double.
        /// </summary>
        public RegionLowerAbsStopListDepInfo_BS(IDataDictionary data)
            : base(data.SafeGet<ListParameterArray>("PvT_LowerAbsStopListArray")[0], data.SafeGet<IParameterArray>("PvT_LowerAbsStopArray_BS"),
                                            typeof(System.Double),
                                            new Type[] { typeof(RegionLowerAbsStopArrayDepInfo_BS) }) { }
    }

    // This class is for the DR'd lists for LowerAbsStop
    public class RegionLowerAbsStopListDepInfo_MS : RegionLimitListDepInfoBase
    {
        /// <summary>
        /// Lower absolute stop for the mobile station; the list index must match the _MS array.
        /// </summary>
        public RegionLowerAbsStopListDepInfo_MS(IDataDictionary data)
            : base(data.SafeGet<ListParameterArray>("PvT_LowerAbsStopListArray")[1], data.SafeGet<IParameterArray>("PvT_LowerAbsStopArray_MS"),
                                            typeof(System.Double),
                                            new Type[] { typeof(RegionLowerAbsStopArrayDepInfo_MS) }) { }
    }

    //This class is for the DR'd arrays for LowerRelStart
    public class RegionLowerRelStartArrayDepInfo_BS : RegionLimitArrayDepInfoBase
    {
        /// <summary>
        /// Lower relative start arrays for each station, wrapped in the same way as the other
        /// limits.
        /// </summary>
        public RegionLowerRelStartArrayDepInfo_BS(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("PvT_LowerRelStartArray_BS")) { }
    }

    //This class is for the DR'd arrays for LowerRelStart
    public class RegionLowerRelStartArrayDepInfo_MS : RegionLimitArrayDepInfoBase
    {
        public RegionLowerRelStartArrayDepInfo_MS(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("PvT_LowerRelStartArray_MS")) { }
    }
}
