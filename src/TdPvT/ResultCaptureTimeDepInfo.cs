/*
 * Binds the "PVT_CaptureTime" time parameter through DicUtil.SafeBind as a plain node; both
 * X-scale nodes for the RF envelope use it as a superior.
 */
using Keysight.SA.Data;

namespace BriroDor.Measurements.TdPvT
{
    public class ResultCaptureTimeDepInfo : global::Common.DR.DataObjDepInfo
    {
        public ResultCaptureTimeDepInfo(BriroDor.InstInterfaces.IDataDictionary data) :
            base(BriroDor.Utils.DicUtil.SafeBind(data, "PVT_CaptureTime", typeof(ITimeParameter)) as IParameter, data)
        { }
    }
}
