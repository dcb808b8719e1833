/*
 * Declares dependency-info wrappers for PvT lower relative-limit settings and the active-slot
 * masks, each built from parameters looked up by key in the data dictionary given to its
 * constructor. The array wrappers pass one parameter array to RegionLimitArrayDepInfoBase. The
 * list wrappers pair one element of a shared list parameter array with a per-device array. They
 * also name the element type, double for limit values and bool for auto-stop flags. Each list
 * wrapper lists the array wrapper of the same device as its dependency.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Vsa;
using Agilent.SAPhysics;
using BriroDor.Dsp;
using BriroDor.Data;
using Keysight.SA.Data;
using static BriroDor.MAC.PvT1xev;
using BriroDor.GpsaEngine;
using BriroDor.MacUtilities;
using BriroDor.InstConfInterfaces;
using Keysight.SA.InstConfInterfaces;



namespace BriroDor.Measurements.PvT1xev
{
    /// <summary>
    /// Takes element 0 of the shared lower relative start list, and the _MS class below takes
    /// element 1, so that list array must hold at least two entries.
    /// </summary>
    public class RegionLowerRelStartListDepInfo_BS : RegionLimitListDepInfoBase
    {
        public RegionLowerRelStartListDepInfo_BS(IDataDictionary data)
            : base(data.SafeGet<ListParameterArray>("PvT_LowerRelStartListArray")[0],
                    data.SafeGet<IParameterArray>("PvT_LowerRelStartArray_BS"),
                    typeof(double),
                    new System.Type[] { typeof(RegionLowerRelStartArrayDepInfo_BS), })
        {
        }
    }
    /// <summary>
    /// Same shape as the _BS class, but bound to list element 1, the _MS array, and the _MS array
    /// wrapper as its dependency.
    /// </summary>
    public class RegionLowerRelStartListDepInfo_MS : RegionLimitListDepInfoBase
    {
        public RegionLowerRelStartListDepInfo_MS(IDataDictionary data)
            : base(data.SafeGet<ListParameterArray>("PvT_LowerRelStartListArray")[1],
                    data.SafeGet<IParameterArray>("PvT_LowerRelStartArray_MS"),
                    typeof(double),
                    new System.Type[] { typeof(RegionLowerRelStartArrayDepInfo_MS), })
        {
        }
    }

    /// <summary>
    /// The active-slot masks have one array shared by both radio devices, so unlike the region
    /// limits there is no _BS/_MS pair here.
    /// </summary>
    public class ActiveSlotUpperMaskDepInfo : RegionLimitArrayDepInfoBase
    {
        public ActiveSlotUpperMaskDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("PVT_ActiveSlotUpperMask"))
        {
        }
    }

    public class ActiveSlotLowerMaskDepInfo : RegionLimitArrayDepInfoBase
    {
        public ActiveSlotLowerMaskDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("PVT_ActiveSlotLowerMask"))
        {
        }
    }

    /// <summary>
    /// Wraps the per-device boolean flags that RegionLimitPackageDepInfo copies into the
    /// IsLowerRelLimitStopSame field of each region.
    /// </summary>
    public class RegionLowerRelStopAutoArrayDepInfo_BS : RegionLimitArrayDepInfoBase
    {
        public RegionLowerRelStopAutoArrayDepInfo_BS(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("PvT_LowerRelStopAutoArray_BS"))
        {
        }
    }
    public class RegionLowerRelStopAutoArrayDepInfo_MS : RegionLimitArrayDepInfoBase
    {
        public RegionLowerRelStopAutoArrayDepInfo_MS(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("PvT_LowerRelStopAutoArray_MS"))
        {
        }
    }

    /// <summary>
    /// Auto-stop lists declare bool as their element type because the arrays they pair with hold
    /// boolean flags, while the start and stop lists declare double.
    /// </summary>
    public class RegionLowerRelStopAutoListDepInfo_BS : RegionLimitListDepInfoBase
    {
        public RegionLowerRelStopAutoListDepInfo_BS(IDataDictionary data)
            : base(data.SafeGet<IListParameterArray>("PvT_LowerRelStopAutoListArray")[0],
                    data.SafeGet<IParameterArray>("PvT_LowerRelStopAutoArray_BS"),
                    typeof(bool),
                    new System.Type[] { typeof(RegionLowerRelStopAutoArrayDepInfo_BS), })
        {
        }
    }
    public class RegionLowerRelStopAutoListDepInfo_MS : RegionLimitListDepInfoBase
    {
        public RegionLowerRelStopAutoListDepInfo_MS(IDataDictionary data)
            : base(data.SafeGet<IListParameterArray>("PvT_LowerRelStopAutoListArray")[1],
                    data.SafeGet<IParameterArray>("PvT_LowerRelStopAutoArray_MS"),
                    typeof(bool),
                    new System.Type[] { typeof(RegionLowerRelStopAutoArrayDepInfo_MS), })
        {
        }
    }

    /// <summary>
    /// Wraps the explicit lower relative stop values; they are read for every region whatever the
    /// matching auto-stop flag says.
    /// </summary>
    public class RegionLowerRelStopArrayDepInfo_BS : RegionLimitArrayDepInfoBase
    {
        public RegionLowerRelStopArrayDepInfo_BS(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("PvT_LowerRelStopArray_BS"))
        {
        }
    }
    public class RegionLowerRelStopArrayDepInfo_MS : RegionLimitArrayDepInfoBase
    {
        public RegionLowerRelStopArrayDepInfo_MS(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("PvT_LowerRelStopArray_MS"))
        {
        }
    }

    /// <summary>
    /// Same pairing as the start lists: element 0 of the stop list goes with the BS array, and
    /// element 1 (next class) with the MS array.
    /// </summary>
    public class RegionLowerRelStopListDepInfo_BS : RegionLimitListDepInfoBase
    {
        public RegionLowerRelStopListDepInfo_BS(IDataDictionary data)
            : base(data.SafeGet<ListParameterArray>("PvT_LowerRelStopListArray")[0],
                    data.SafeGet<IParameterArray>("PvT_LowerRelStopArray_BS"),
                    typeof(double),
                    new System.Type[] { typeof(RegionLowerRelStopArrayDepInfo_BS), })
        {
        }
    }
    public class RegionLowerRelStopListDepInfo_MS : RegionLimitListDepInfoBase
    {
        public RegionLowerRelStopListDepInfo_MS(IDataDictionary data)
            : base(data.SafeGet<ListParameterArray>("PvT_LowerRelStopListArray")[1],
                    data.SafeGet<IParameterArray>("PvT_LowerRelStopArray_MS"),
                    typeof(double),
                    new System.Type[] { typeof(RegionLowerRelStopArrayDepInfo_MS), })
        {
        }
    }
}
