// Stand-in for the host platform's services: AttenCombinationType (Keysight.SA.Measurements.MeasurementOperation).
namespace Keysight.SA.Measurements.MeasurementOperation
{
    public class AttenCombinationType
    {
    }
}
