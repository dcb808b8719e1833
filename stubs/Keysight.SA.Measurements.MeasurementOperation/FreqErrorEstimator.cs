// Stand-in for the host platform's services: FreqErrorEstimator (Keysight.SA.Measurements.MeasurementOperation).
namespace Keysight.SA.Measurements.MeasurementOperation
{
    public class FreqErrorEstimator
    {
    }
}
