// Stand-in for the host platform's services: AttenRangeType (Keysight.SA.Measurements.MeasurementOperation).
namespace Keysight.SA.Measurements.MeasurementOperation
{
    public enum AttenRangeType
    {
        TOI,
    }
}
