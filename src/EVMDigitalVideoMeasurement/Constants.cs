/*
 * Holds two fixed delay offsets as double constants shared by this measurement.
 */
namespace BriroDor.Measurements.EVMDigitalVideoMeasurement
{
    public class Constants
    {
        public const double TriggerDelayMagicNumber = -.00005;
        public const double BebopDelayMagicNumber = 0;
    }
}
