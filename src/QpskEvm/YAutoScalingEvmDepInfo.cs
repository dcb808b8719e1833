/*
 * Auto-scale switch for the EVM Y axis, naming the EVM Y scale-division and reference node types.
 */
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.QpskEvm
{
    /// <summary>
    /// Implements Y-scaling  Error Dependency information.
    /// </summary>
    public class YAutoScalingEvmDepInfo : AutoSwitchDepInfo
    {
        public YAutoScalingEvmDepInfo(IBooleanParameter yAutoScaling)
            : base(yAutoScaling, new System.Type[] { typeof(YScaleDivEvmDepInfo), typeof(YScaleRefEvmDepInfo) })
        {
        }
    }
}
