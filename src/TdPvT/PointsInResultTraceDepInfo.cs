/*
 * Binds the "PVT_PointsInResultTrace" integer parameter as a dependency node with no adjustment of
 * its own; the restart node lists it as a superior.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.TdPvT
{
    public class PointsInResultTraceDepInfo : global::Common.DR.DataObjDepInfo
    {
        public PointsInResultTraceDepInfo(IDataDictionary data) : base((IParameter)data.SafeGet<IIntParameter>("PVT_PointsInResultTrace"), data) { }
    }
}
