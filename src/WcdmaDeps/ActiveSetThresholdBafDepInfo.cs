/*
 * Registers the active set threshold parameter as a dependency node with default adjustment.
 */
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.WcdmaDeps
{
    public class ActiveSetThresholdBafDepInfo : DataObjDepInfo
    {
        public ActiveSetThresholdBafDepInfo(IDoubleParameter activeSetThreshold)
            : base((IParameter)activeSetThreshold)
        {
        }
    }
}
