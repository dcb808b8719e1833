// Stand-in for the host platform's services: AcquisitionDataType (Keysight.SA.Measurements.MeasurementOperation).
namespace Keysight.SA.Measurements.MeasurementOperation
{
    public enum AcquisitionDataType
    {
    }
}
