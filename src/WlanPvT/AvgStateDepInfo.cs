/*
 * Passes the "Average State" boolean parameter, fetched with SafeGet, and the dictionary to the
 * DataObjDepInfo base.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WlanPvT
{
    public class AvgStateDepInfo : DataObjDepInfo
    {
        public AvgStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Average State"), data)
        {

        }
    }
}
