// Stand-in for the host platform's services: AutoFeGain (Keysight.SA.Measurements.MeasurementOperation).
namespace Keysight.SA.Measurements.MeasurementOperation
{
    public class AutoFeGain
    {
        public class AutoRangeResults
        {
        }
    }
}
