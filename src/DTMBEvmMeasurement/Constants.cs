/*
 * Defines two fixed delay offsets: one negative, one zero.
 */
namespace BriroDor.Measurements.DTMBEvmMeasurement
{
    public class Constants 
    {
        public const double TriggerDelayMagicNumber = -50e-6;
        public const double BebopDelayMagicNumber = 0;

        /// <summary>
        /// Const fields are read through the type, so an instance adds nothing.
        /// </summary>
        public Constants()
        {
        }

    }
}
