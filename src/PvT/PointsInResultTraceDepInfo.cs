/*
 * Wraps the "PVT_PointsInResultTrace" integer parameter; it is one of PvTRestartDepInfo's default
 * superiors, so a change can restart the measurement.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;


namespace BriroDor.Measurements.PvT
{
    public class PointsInResultTraceDepInfo : DataObjDepInfo
    {
        public PointsInResultTraceDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("PVT_PointsInResultTrace"), data)
        {

        }
    }
}
