using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Utils;
using global::Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using ResourceCatalogCommon = BriroDor.Application.ResourceCatalog.files.Common.CommonResources;

namespace BriroDor.Measurements.PvT
{
    /// <summary>
    /// Dependency info class for the upper absolute start limits of the
    /// regions that are shown in the dialog for a particular mode.
    /// </summary>
    public class RegionUpperAbsStartArrayDepInfo_BS : RegionLimitArrayDepInfoBase
    {
        /// <summary>
        /// Per-row upper absolute start limits for BS rows.
        /// </summary>
        public RegionUpperAbsStartArrayDepInfo_BS(IDataDictionary data)
            : base(data["PvT_UpperAbsStartArray_BS"] as IParameterArray)
        { }
    }
    /// <summary>
    /// MS dependency info - for the measurement rows.
    /// </summary>
    public class RegionUpperAbsStartArrayDepInfo_MS : RegionLimitArrayDepInfoBase
    {
        /// <summary>
        /// Per-row upper absolute start limits for MS rows.
        /// </summary>
        public RegionUpperAbsStartArrayDepInfo_MS(IDataDictionary data)
            : base(data["PvT_UpperAbsStartArray_MS"] as IParameterArray)
        { }
    }
}
