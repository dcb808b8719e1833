/*
 * Exposes the PVT_IFFilterType enum as a dependency item, passing no superior types, so bandwidth
 * items can list it.
 */
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using Keysight.SA.Data;
using global::Common.DR;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.PvT
{
    public class InfoBWTypeDepInfo : DataObjDepInfo
    {
        public InfoBWTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("PVT_IFFilterType"), data)
        {
        }
    }
}
