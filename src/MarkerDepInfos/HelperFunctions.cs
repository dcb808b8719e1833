/*
 * Inclusive range checks used for marker placement: a frequency window given by center and span,
 * and a time window given by start and stop.
 */
using BriroDor.GpsaEngine;

namespace BriroDor.Measurements.MarkerDepInfos
{
    public class HelperFunctions
    {
        public static bool IsInTheFrequencyRange(double targetFreq, double centerFreq, double span)
        {
            // Example: center 100 and span 20 accept 90 through 110, with both ends included.
            if (targetFreq >= (centerFreq - span / 2) && targetFreq <= (centerFreq + span / 2))
            {
                return true;
            }
            return false;
        }

        public static bool IsInTheTimeRange(double targetTime, double startTime, double stopTime)
        {
            if (targetTime >= startTime && targetTime <= stopTime)
            {
                return true;
            }
            return false;
        }
    }
}
