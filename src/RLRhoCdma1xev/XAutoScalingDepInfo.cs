/*
 * Declares the X-axis auto-scaling switches for four display families: plain, magnitude error,
 * phase error and EVM. Each class passes its boolean parameter to AutoSwitchDepInfo together with
 * the X scale-div and scale-ref dependency types of its own family. Those div and ref classes in
 * turn list the matching switch type among their own dependencies. No switch names another
 * family's types.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
    //this is used for updating XscaleDiv and XScaleRef dependence.
    //XscaleDiv and XScaleRef depends on XAutoScaling from instigator
    //XscaleDiv and XScaleRef depends on Step Changed, just like Meas Interval is changed.
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:File name should match first type name", Justification = "This is needed.")]
    public class XAutoScalingDepInfo : AutoSwitchDepInfo
    {
        /// <summary>
        /// The listed types must be the classes whose constructors name XAutoScalingDepInfo back,
        /// here XScaleDivDepInfo and XScaleRefDepInfo.
        /// </summary>
        public XAutoScalingDepInfo(IBooleanParameter xAutoScaling)
            : base(xAutoScaling, new System.Type[] { typeof(XScaleDivDepInfo), typeof(XScaleRefDepInfo) })
        {
        }
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:File name should match first type name", Justification = "This is needed.")]
    public class XAutoScalingMagErrorDepInfo : AutoSwitchDepInfo
    {
        /// <summary>
        /// Same pattern for magnitude error; XScaleDivMagErrorDepInfo and XScaleRefMagErrorDepInfo
        /// name this switch type in their own dependency lists.
        /// </summary>
        public XAutoScalingMagErrorDepInfo(IBooleanParameter xAutoScaling)
            : base(xAutoScaling, new System.Type[] { typeof(XScaleDivMagErrorDepInfo), typeof(XScaleRefMagErrorDepInfo) })
        {
        }
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:File name should match first type name", Justification = "This is needed.")]
    public class XAutoScalingPhaseErrorDepInfo : AutoSwitchDepInfo
    {
        /// <summary>
        /// Phase-error switch, paired with the phase-error div and ref classes, which name it back.
        /// </summary>
        public XAutoScalingPhaseErrorDepInfo(IBooleanParameter xAutoScaling)
            : base(xAutoScaling, new System.Type[] { typeof(XScaleDivPhaseErrorDepInfo), typeof(XScaleRefPhaseErrorDepInfo) })
        {
        }
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:File name should match first type name", Justification = "This is needed.")]
    public class XAutoScalingEvmDepInfo : AutoSwitchDepInfo
    {
        /// <summary>
        /// EVM switch, paired with XScaleDivEvmDepInfo and XScaleRefEvmDepInfo.
        /// </summary>
        public XAutoScalingEvmDepInfo(IBooleanParameter xAutoScaling)
            : base(xAutoScaling, new System.Type[] { typeof(XScaleDivEvmDepInfo), typeof(XScaleRefEvmDepInfo) })
        {
        }
    }
}
