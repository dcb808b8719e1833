/*
 * Ties an auto flag to ActiveSetThresholdBafDepInfo, whose instigated changes clear it; the
 * threshold argument is not stored.
 */
using Keysight.SA.Data;

namespace BriroDor.Measurements.WcdmaDeps
{
    public class ActiveSetThresholdBafAutoDepInfo : BafParameterAutoDepInfo
    {
        public ActiveSetThresholdBafAutoDepInfo(IBooleanParameter isAuto, IDoubleParameter activeSetThreshold) 
            : base(isAuto, typeof(ActiveSetThresholdBafDepInfo))
        {
        }
    }
}
