/*
 * Binds the "PVT_CaptureTime" time parameter; StopTimeDepInfo names this type as its superior and
 * copies its value into the stop time.
 */
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;


namespace BriroDor.Measurements.PvT
{
    public class ResultCaptureTimeDepInfo : DataObjDepInfo
    {
       public ResultCaptureTimeDepInfo(IDataDictionary data)
            : base(DicUtil.SafeBind(data, "PVT_CaptureTime",
                               typeof(ITimeParameter)) as ITimeParameter, data)
        {
        }
    }
}
