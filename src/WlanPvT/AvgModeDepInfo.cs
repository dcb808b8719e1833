/*
 * Passes the "Average Mode" enum parameter, fetched with SafeGet, and the dictionary to the
 * DataObjDepInfo base.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WlanPvT
{
    public class AvgModeDepInfo : DataObjDepInfo
    {
        public AvgModeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Average Mode"), data)
        {

        }
    }
}
