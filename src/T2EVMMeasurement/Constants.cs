/*
 * Holds two named double delay constants: -50e-6 and zero.
 */
namespace BriroDor.Measurements.T2EVMMeasurement
{
    public class Constants
    {
        public const double TriggerDelayMagicNumber = -50e-6;
        public const double BebopDelayMagicNumber = 0;
    }
}
