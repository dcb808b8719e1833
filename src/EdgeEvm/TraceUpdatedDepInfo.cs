/*
 * Turns the measurement's TraceUpdataDepInfoOnChangedEvent into a dependency trigger by
 * subscribing this node's OnChanged handler to it in the constructor.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.EdgeEvm
{
    public class TraceUpdatedDepInfo : DependencyInfo
    {
        public TraceUpdatedDepInfo(EdgeEvmMeasurement edgeEvmMeas)
        {
            edgeEvmMeas.TraceUpdataDepInfoOnChangedEvent += this.OnChanged;
        }
    }
}
