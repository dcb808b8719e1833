/*
 * Passes the "Average Type PvT" enum parameter, fetched with SafeGet, and the dictionary to the
 * DataObjDepInfo base.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WlanPvT
{
    public class AvgTypeDepInfo : DataObjDepInfo
    {
        public AvgTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Average Type PvT"), data)
        {

        }
    }
}
