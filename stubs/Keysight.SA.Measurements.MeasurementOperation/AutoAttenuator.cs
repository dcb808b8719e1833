// Stand-in for the host platform's services: AutoAttenuator (Keysight.SA.Measurements.MeasurementOperation).
namespace Keysight.SA.Measurements.MeasurementOperation
{
    public class AutoAttenuator
    {
        public class AttenAndMaxPowerValueResult
        {
        }
    }
}
