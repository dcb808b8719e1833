// Stand-in for the host platform's data model: MAMDetectorTypeDepInfo (BriroDor.Types), the dependency that follows the detector type of a measurement.
namespace BriroDor.Types
{
    public class MAMDetectorTypeDepInfo : global::Common.DR.DependencyInfo
    {
        public MAMDetectorTypeDepInfo(global::BriroDor.InstInterfaces.IDataDictionary data, global::BriroDor.Application.MeasurementBase measurement) { Data = data; Measurement = measurement; }
        public global::BriroDor.InstInterfaces.IDataDictionary Data { get; }
        public global::BriroDor.Application.MeasurementBase Measurement { get; }
    }
}
