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
    //This class is for the DR'd arrays for UpperAbsStart
    public class RegionUpperAbsStartArrayDepInfo_BS : RegionLimitArrayDepInfoBase
    {
        /// <summary>
        /// Each limit has a per-station array class, and the matching list class depends on it so
        /// that a change to the array reaches the editable list.
        /// </summary>
        public RegionUpperAbsStartArrayDepInfo_BS(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("PvT_UpperAbsStartArray_BS")) 
        { }
    }

    //This class is for the DR'd arrays for UpperAbsStart
    public class RegionUpperAbsStartArrayDepInfo_MS : RegionLimitArrayDepInfoBase
    {
        public RegionUpperAbsStartArrayDepInfo_MS(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("PvT_UpperAbsStartArray_MS"))
        { }
    }

    //This class is for the DR'd lists for UpperAbsStart
    public class RegionUpperAbsStartListDepInfo_BS : RegionLimitListDepInfoBase
    {
        /// <summary>
        /// Index 0 is the base station; its only dependency is the _BS array class, so the list
        /// follows that array alone.
        /// </summary>
        public RegionUpperAbsStartListDepInfo_BS(IDataDictionary data)
            : base(data.SafeGet<ListParameterArray>("PvT_UpperAbsStartListArray")[0],data.SafeGet<IParameterArray>("PvT_UpperAbsStartArray_BS"), 
                                            typeof(System.Double),
                                            new Type[] { typeof(RegionUpperAbsStartArrayDepInfo_BS) }) { }
    }

    //This class is for the DR'd lists for UpperAbsStart
    public class RegionUpperAbsStartListDepInfo_MS : RegionLimitListDepInfoBase
    {
        /// <summary>
        /// Index 1 is the mobile station, tied only to the _MS array so that a change to one
        /// station never touches the other.
        /// </summary>
        public RegionUpperAbsStartListDepInfo_MS(IDataDictionary data)
            : base(data.SafeGet<ListParameterArray>("PvT_UpperAbsStartListArray")[1],data.SafeGet<IParameterArray>("PvT_UpperAbsStartArray_MS"), 
                                            typeof(System.Double),
                                            new Type[] { typeof(RegionUpperAbsStartArrayDepInfo_MS) }) { }
    }

    //This class is for the DR'd arrays for UpperAbsStopAuto
    public class RegionUpperAbsStopAutoArrayDepInfo_BS : RegionLimitArrayDepInfoBase
    {
        public RegionUpperAbsStopAutoArrayDepInfo_BS(IDataDictionary data) 
            : base(data.SafeGet<IParameterArray>("PvT_UpperAbsStopAutoArray_BS")) { }
    }

    //This class is for the DR'd arrays for UpperAbsStopAuto
    public class RegionUpperAbsStopAutoArrayDepInfo_MS : RegionLimitArrayDepInfoBase
    {
        public RegionUpperAbsStopAutoArrayDepInfo_MS(IDataDictionary data) 
            : base(data.SafeGet<IParameterArray>("PvT_UpperAbsStopAutoArray_MS")) 
        { }
    }

    //This class is for the DR'd lists for UpperAbsStopAuto
    public class RegionUpperAbsStopAutoListDepInfo_BS : RegionLimitListDepInfoBase
    {
        /// <summary>
        /// The stop-auto flags are Boolean, unlike the Double start and stop values, so the type
        /// passed here has to match the list contents.
        /// </summary>
        public RegionUpperAbsStopAutoListDepInfo_BS(IDataDictionary data)
            : base(data.SafeGet<IListParameterArray>("PvT_UpperAbsStopAutoListArray")[0],  data.SafeGet<IParameterArray>("PvT_UpperAbsStopAutoArray_BS"), 
                                            typeof(System.Boolean),
                                            new Type[] { typeof(RegionUpperAbsStopAutoArrayDepInfo_BS) })
        { }
    }

    //This class is for the DR'd lists for UpperAbsStopAuto
    public class RegionUpperAbsStopAutoListDepInfo_MS : RegionLimitListDepInfoBase
    {
        /// <summary>
        /// Mobile station stop-auto flags, read from index 1 of the same list array.
        /// </summary>
        public RegionUpperAbsStopAutoListDepInfo_MS(IDataDictionary data)
            : base(data.SafeGet<IListParameterArray>("PvT_UpperAbsStopAutoListArray")[1], data.SafeGet<IParameterArray>("PvT_UpperAbsStopAutoArray_MS"), 
                                            typeof(System.Boolean),
                                            new Type[] { typeof(RegionUpperAbsStopAutoArrayDepInfo_MS) })
        { }
    }

    //This class is for the DR'd arrays for UpperAbsStop
    public class RegionUpperAbsStopArrayDepInfo_BS : RegionLimitArrayDepInfoBase
    {
        public RegionUpperAbsStopArrayDepInfo_BS(IDataDictionary data) 
            : base(data.SafeGet<IParameterArray>("PvT_UpperAbsStopArray_BS")) 
        { }
    }

    //This class is for the DR'd arrays for UpperAbsStop
    public class RegionUpperAbsStopArrayDepInfo_MS : RegionLimitArrayDepInfoBase
    {
        public RegionUpperAbsStopArrayDepInfo_MS(IDataDictionary data) 
            : base(data.SafeGet<IParameterArray>("PvT_UpperAbsStopArray_MS")) 
        { }
    }

    //This class is for the DR'd lists for UpperAbsStop
    public class RegionUpperAbsStopListDepInfo_BS : RegionLimitListDepInfoBase
    {
        /// <summary>
        /// Index 0 of the stop list is bound to the base station stop array.
        /// </summary>
        public RegionUpperAbsStopListDepInfo_BS(IDataDictionary data)
            : base(data.SafeGet<ListParameterArray>("PvT_UpperAbsStopListArray")[0],  data.SafeGet<IParameterArray>("PvT_UpperAbsStopArray_BS"), 
                                            typeof(System.Double),
                                            new Type[] { typeof(RegionUpperAbsStopArrayDepInfo_BS) })
        { }
    }

    // This class is for the DR'd lists for UpperAbsStop
    public class RegionUpperAbsStopListDepInfo_MS : RegionLimitListDepInfoBase
    {
        /// <summary>
        /// Index 1 of the stop list is bound to the mobile station stop array.
        /// </summary>
        public RegionUpperAbsStopListDepInfo_MS(IDataDictionary data)
            : base(data.SafeGet<ListParameterArray>("PvT_UpperAbsStopListArray")[1], data.SafeGet<IParameterArray>("PvT_UpperAbsStopArray_MS"), 
                                            typeof(System.Double),
                                            new Type[] { typeof(RegionUpperAbsStopArrayDepInfo_MS) })
        { }
    }
    
    //This class is for the DR'd arrays for UpperRelStart
    public class RegionUpperRelStartArrayDepInfo_BS : RegionLimitArrayDepInfoBase
    {
        public RegionUpperRelStartArrayDepInfo_BS(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("PvT_UpperRelStartArray_BS")) { }
    }

    //This class is for the DR'd arrays for UpperRelStart
    public class RegionUpperRelStartArrayDepInfo_MS : RegionLimitArrayDepInfoBase
    {
        public RegionUpperRelStartArrayDepInfo_MS(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("PvT_UpperRelStartArray_MS")) { }
    }

    // This class is for the DR'd lists for UpperRelStart
    public class RegionUpperRelStartListDepInfo_BS : RegionLimitListDepInfoBase
    {
        /// <summary>
        /// Relative limits follow the same base station index 0 rule as the absolute ones.
        /// </summary>
        public RegionUpperRelStartListDepInfo_BS(IDataDictionary data)
            : base(data.SafeGet<ListParameterArray>("PvT_UpperRelStartListArray")[0], data.SafeGet<IParameterArray>("PvT_UpperRelStartArray_BS"), 
                                            typeof(System.Double),
                                            new Type[] { typeof(RegionUpperRelStartArrayDepInfo_BS) }) { }
    }

    //This class is for the DR'd lists for UpperRelStart
    public class RegionUpperRelStartListDepInfo_MS : RegionLimitListDepInfoBase
    {
        /// <summary>
        /// Relative start for the mobile station, index 1.
        /// </summary>
        public RegionUpperRelStartListDepInfo_MS(IDataDictionary data)
            : base(data.SafeGet<ListParameterArray>("PvT_UpperRelStartListArray")[1], data.SafeGet<IParameterArray>("PvT_UpperRelStartArray_MS"), 
                                            typeof(System.Double),
                                            new Type[] { typeof(RegionUpperRelStartArrayDepInfo_MS) }) { }
    }

    //This class is for the DR'd arrays for UpperRelStopAuto
    public class RegionUpperRelStopAutoArrayDepInfo_BS : RegionLimitArrayDepInfoBase
    {
        public RegionUpperRelStopAutoArrayDepInfo_BS(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("PvT_UpperRelStopAutoArray_BS")) { }
    }

    //This class is for the DR'd arrays for UpperRelStopAuto
    public class RegionUpperRelStopAutoArrayDepInfo_MS : RegionLimitArrayDepInfoBase
    {
        public RegionUpperRelStopAutoArrayDepInfo_MS(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("PvT_UpperRelStopAutoArray_MS")) { }
    }

    // This class is for the DR'd lists for UpperRelStopAuto
    public class RegionUpperRelStopAutoListDepInfo_BS : RegionLimitListDepInfoBase
    {
        /// <summary>
        /// Relative stop-auto flags for the base station, typed Boolean.
        /// </summary>
        public RegionUpperRelStopAutoListDepInfo_BS(IDataDictionary data)
            : base(data.SafeGet<IListParameterArray>("PvT_UpperRelStopAutoListArray")[0],  data.SafeGet<IParameterArray>("PvT_UpperRelStopAutoArray_BS"), 
                                            typeof(System.Boolean),
                                            new Type[] { typeof(RegionUpperRelStopAutoArrayDepInfo_BS) }) { }
    }

    //This class is for the DR'd lists for UpperRelStopAuto
    public class RegionUpperRelStopAutoListDepInfo_MS : RegionLimitListDepInfoBase
    {
        /// <summary>
        /// Relative stop-auto flags for the mobile station, typed Boolean, at index 1.
        /// </summary>
        public RegionUpperRelStopAutoListDepInfo_MS(IDataDictionary data)
            : base(data.SafeGet<IListParameterArray>("PvT_UpperRelStopAutoListArray")[1],  data.SafeGet<IParameterArray>("PvT_UpperRelStopAutoArray_MS"), 
                                            typeof(System.Boolean),
                                            new Type[] { typeof(RegionUpperRelStopAutoArrayDepInfo_MS) }) { }
    }

    //This class is for the DR'd arrays for UpperRelStop
    public class RegionUpperRelStopArrayDepInfo_BS : RegionLimitArrayDepInfoBase
    {
        public RegionUpperRelStopArrayDepInfo_BS(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("PvT_UpperRelStopArray_BS")) { }
    }

    //This class is for the DR'd arrays for UpperRelStop
    public class RegionUpperRelStopArrayDepInfo_MS : RegionLimitArrayDepInfoBase
    {
        public RegionUpperRelStopArrayDepInfo_MS(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("PvT_UpperRelStopArray_MS")) { }
    }

    //This class is for the DR'd lists for UpperRelStop
    public class RegionUpperRelStopListDepInfo_BS : RegionLimitListDepInfoBase
    {
        /// <summary>
        /// Relative stop for the base station, typed Double.
        /// </summary>
        public RegionUpperRelStopListDepInfo_BS(IDataDictionary data)
            : base(data.SafeGet<ListParameterArray>("PvT_UpperRelStopListArray")[0], data.SafeGet<IParameterArray>("PvT_UpperRelStopArray_BS"), 
                                            typeof(System.Double),
                                            new Type[] { typeof(RegionUpperRelStopArrayDepInfo_BS) }) { }
    }

    // This class is for the DR'd lists for UpperRelStop
    public class RegionUpperRelStopListDepInfo_MS : RegionLimitListDepInfoBase
    {
        /// <summary>
        /// Relative stop for the mobile station; if the list index and the array suffix fall out of
        /// step, the two stations' values get crossed.
        /// </summary>
        public RegionUpperRelStopListDepInfo_MS(IDataDictionary data)
            : base(data.SafeGet<ListParameterArray>("PvT_UpperRelStopListArray")[1], data.SafeGet<IParameterArray>("PvT_UpperRelStopArray_MS"), 
                                            typeof(System.Double),
                                            new Type[] { typeof(RegionUpperRelStopArrayDepInfo_MS) }) { }
    }

}
