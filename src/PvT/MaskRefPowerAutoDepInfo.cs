/*
 * Binds the "PvT_MaskRefPowerAuto" boolean parameter through DicUtil.SafeBind; PvTRestartDepInfo
 * lists it as a default superior, so a change can restart the measurement.
 */
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;


namespace BriroDor.Measurements.PvT
{
    public class MaskRefPowerAutoDepInfo : DataObjDepInfo
    {
        public MaskRefPowerAutoDepInfo(IDataDictionary data)
            : base(DicUtil.SafeBind(data, "PvT_MaskRefPowerAuto",
                               typeof(IBooleanParameter)) as IBooleanParameter, data)
        {
        }
    }
}
