/*
 * Binds the "PvT_CaptureNumFrames" integer parameter through DicUtil.SafeBind; PvTRestartDepInfo
 * lists it as a default superior, so a change can restart the measurement.
 */
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.PvT
{
    public class CaptureNumFramesDepInfo : DataObjDepInfo
    {
        public CaptureNumFramesDepInfo(IDataDictionary data)
            : base(DicUtil.SafeBind(data, "PvT_CaptureNumFrames",
                                    typeof(IIntParameter)) as IIntParameter, data)
        {
        }
    }
}
