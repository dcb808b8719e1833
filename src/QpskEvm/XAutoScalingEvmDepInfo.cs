/*
 * Auto-scale switch for the EVM X axis, naming the EVM X scale-division and reference nodes, which
 * in turn list this type as a superior.
 */
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.QpskEvm
{
    /// <summary>
    /// Implements X-scaling  Error Dependency information.
    /// </summary>
    public class XAutoScalingEvmDepInfo : AutoSwitchDepInfo
    {
        public XAutoScalingEvmDepInfo(IBooleanParameter xAutoScaling)
            : base(xAutoScaling, new System.Type[] { typeof(XScaleDivEvmDepInfo), typeof(XScaleRefEvmDepInfo) })
        {
        }
    }
}
