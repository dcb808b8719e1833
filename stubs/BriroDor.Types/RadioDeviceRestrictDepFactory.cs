// Stand-in for the host platform's data model: RadioDeviceRestrictDepFactory (BriroDor.Types).
namespace BriroDor.Types
{
    public class RadioDeviceRestrictDepFactory
    {
        public static void AddDeps(global::BriroDor.Application.MeasurementBase p0, global::Keysight.SA.Data._dependencyResolver p1, object p2, object p3, object p4) { }
        public static void SetPresetValue(global::BriroDor.Application.MeasurementBase p0, object p1, object p2, object p3) { }
    }
}
