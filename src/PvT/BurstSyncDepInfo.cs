/*
 * Binds the "PvT_BurstSync" enum parameter through DicUtil.SafeBind and wraps it as a node;
 * PvTRestartDepInfo lists it as a default superior.
 */
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;
using MeasCore; 

namespace BriroDor.Measurements.PvT
{
    public class BurstSyncDepInfo : DataObjDepInfo
    {
        public BurstSyncDepInfo(IDataDictionary data)
            : base(DicUtil.SafeBind(data, "PvT_BurstSync",
                               typeof(IEnumParameter)) as IEnumParameter, data)
        {
        }
    }
}
