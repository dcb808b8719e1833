/*
 * Turns the measurement's RestartedDepInfoOnChangedEvent into a dependency trigger by subscribing
 * this node's OnChanged handler to it in the constructor.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.EdgeEvm
{
    public class MeasRestartedDepInfo : DependencyInfo
    {
        public MeasRestartedDepInfo(EdgeEvmMeasurement edgeEvmMeas)
        {
            edgeEvmMeas.RestartedDepInfoOnChangedEvent += this.OnChanged;
        }
    }
}
