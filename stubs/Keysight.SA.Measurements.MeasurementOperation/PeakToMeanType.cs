// Stand-in for the host platform's services: PeakToMeanType (Keysight.SA.Measurements.MeasurementOperation).
namespace Keysight.SA.Measurements.MeasurementOperation
{
    public enum PeakToMeanType
    {
        Measured,
    }
}
