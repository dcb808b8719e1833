// Stand-in for the host platform's services: AutoPowerRanging (Keysight.SA.Measurements.MeasurementOperation).
namespace Keysight.SA.Measurements.MeasurementOperation
{
    public class AutoPowerRanging
    {
    }
}
