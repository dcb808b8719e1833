/*
 * Holds fixed limits for points per chip and total slots, plus a default auto-attenuation
 * acquisition time.
 */
using BriroDor.Measurements.QpskEvm;

namespace BriroDor.Measurements.QpskEvm
{
    public class Constants
    {
        public const int MaxPtsPerChip = 4;
        public const int MaxTotalSlotsNum = 2;
        public const double AUTO_ATTEN_DEFAULT_ACQ_TIME = 0.001;
    }
}
