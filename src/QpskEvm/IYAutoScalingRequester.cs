/*
 * Declares one standard EventHandler event, YAutoScalingRequested, which IEvmMeasurement inherits.
 */
namespace BriroDor.Measurements.QpskEvm
{
    using System;

    public interface IYAutoScalingRequester
    {
        event EventHandler YAutoScalingRequested;
    }
}
