/*
 * Treats a measurement interval of 0.8 or less as half-slot mode, and anything larger as not.
 */
namespace BriroDor.Measurements.PowerStep
{
    public class PowerStepMeasUtils
    {
        public static bool IsHalfslotMode(double measIntvl)
        {
            if (measIntvl > 0.8)
                return false;
            return true;
        }
    }
}
