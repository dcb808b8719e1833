// Stand-in for the host platform's data model: SetDoubleDefaultDepInfo (Common.DR).
namespace Common.DR
{
    public class SetDoubleDefaultDepInfo
    {
        public SetDoubleDefaultDepInfo(global::Keysight.SA.Data.IBooleanParameter p0, global::Keysight.SA.Data.IDoubleParameter p1, double p2, global::System.Type p3) { }
        public SetDoubleDefaultDepInfo(global::Keysight.SA.Data.IBooleanParameter p0, global::Keysight.SA.Data.IDoubleParameter p1, double p2, string[] p3, string p4) { }
    }
}
