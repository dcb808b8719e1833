/*
 * Passes the "Average Number" integer parameter, fetched with SafeGet, and the dictionary to the
 * DataObjDepInfo base.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WlanPvT
{
    public class AvgNumberDepInfo : DataObjDepInfo
    {
        public AvgNumberDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("Average Number"), data)
        {

        }
    }
}
