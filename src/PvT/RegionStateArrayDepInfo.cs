using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.PvT
{
    /// <summary>
    /// Dependency info class that handles the arbitrary selection of passing or 
    /// failing regions that are shown in the dialog for a particular mode.
    /// </summary>
    public class RegionStateArrayDepInfo_BS : RegionLimitArrayDepInfoBase
    {
        /// <summary>
        /// Burst-on/off rows use the BS state array.
        /// </summary>
        public RegionStateArrayDepInfo_BS(IDataDictionary data)
            : base(data["PvT_RegionStateArray_BS"] as IParameterArray)
        { }
    }
    /// <summary>
    /// MS dependency info - for the measurement rows.
    /// </summary>
    public class RegionStateArrayDepInfo_MS : RegionLimitArrayDepInfoBase
    {
        /// <summary>
        /// Measurement rows use the MS state array.
        /// </summary>
        public RegionStateArrayDepInfo_MS(IDataDictionary data)
            : base(data["PvT_RegionStateArray_MS"] as IParameterArray)
        { }
    }
}
