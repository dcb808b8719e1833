// Stand-in for the host platform's data model: RadioDeviceRestrictDepFactory (BriroDor.Types).
namespace BriroDor.Types
{
    public class RadioDeviceRestrictDepFactory
    {
        public static void AddDeps(global::BriroDor.Application.MeasurementBase p0, global::Keysight.SA.Data._dependencyResolver p1, string p2, global::BriroDor.Types.LteLinkType p3, global::BriroDor.Types.LteLinkType p4) { }
        public static void SetPresetValue(global::BriroDor.Application.MeasurementBase p0, string p1, global::BriroDor.Types.LteLinkType p2, global::BriroDor.Types.LteLinkType p3) { }
    }
}
