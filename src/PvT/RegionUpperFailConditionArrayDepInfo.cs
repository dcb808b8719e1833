using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Utils;
using global::Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using ResourceCatalogCommon = BriroDor.Application.ResourceCatalog.files.Common.CommonResources;
using BriroDor.Types;

namespace BriroDor.Measurements.PvT
{
    /// <summary>
    /// Dependency info class for the upper limit fail conditions of the
    /// regions that are shown in the dialog for a particular mode.
    /// </summary>
    public class RegionUpperFailConditionArrayDepInfo_BS : RegionLimitArrayDepInfoBase
    {
        /// <summary>
        /// Per-row upper fail conditions for BS rows; the BS fail condition list depends on them.
        /// </summary>
        public RegionUpperFailConditionArrayDepInfo_BS(IDataDictionary data)
            : base(data["PvT_UpperFailConditionArray_BS"] as IParameterArray)
        { }
    }
    /// <summary>
    /// MS dependency info - for the measurement rows.
    /// </summary>
    public class RegionUpperFailConditionArrayDepInfo_MS : RegionLimitArrayDepInfoBase
    {
        /// <summary>
        /// Per-row upper fail conditions for MS rows.
        /// </summary>
        public RegionUpperFailConditionArrayDepInfo_MS(IDataDictionary data)
            : base(data["PvT_UpperFailConditionArray_MS"] as IParameterArray)
        { }
    }
}
