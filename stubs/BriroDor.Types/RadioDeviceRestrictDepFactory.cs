// Stand-in for the host platform's data model: RadioDeviceRestrictDepFactory (BriroDor.Types), which adds the
// dependencies that restrict a link-type parameter to what the radio device supports.
namespace BriroDor.Types
{
    public static class RadioDeviceRestrictDepFactory
    {
        public static void AddDeps<T>(global::BriroDor.Application.MeasurementBase measurement, global::Common.DR.DependencyResolver resolver, string key, T first, T second) where T : struct, System.Enum { }
        public static void SetPresetValue<T>(global::BriroDor.Application.MeasurementBase measurement, string key, T first, T second) where T : struct, System.Enum { }
    }
}
