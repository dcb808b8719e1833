/*
 * Binds the "PvT_LimitMaskType" enum parameter through DicUtil.SafeBind; PvTRestartDepInfo lists
 * it as a default superior, so a change can restart the measurement.
 */
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;


namespace BriroDor.Measurements.PvT
{
    public class LimitMaskTypeDepInfo : DataObjDepInfo
    {
        public LimitMaskTypeDepInfo(IDataDictionary data)
            : base(DicUtil.SafeBind(data, "PvT_LimitMaskType",
                               typeof(IEnumParameter)) as IEnumParameter, data)
        {
        }
    }
}
