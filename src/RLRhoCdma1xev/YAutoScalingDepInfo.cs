/*
 * Declares the Y-axis auto-scaling switches for the plain, magnitude-error, phase-error and EVM
 * families. Each passes its boolean parameter to AutoSwitchDepInfo along with that family's Y
 * scale-div and scale-ref dependency types. The matching div and ref classes name the same switch
 * type among their own dependencies. Adding a family means adding a switch here and naming it back
 * from the new div and ref classes.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
    //this is used for updating YAuto scaling dependence.
    //YAuto scaling depends on _yAutoScaling from instigator
    //YAuto scaling depends on _yAutoScaling, which is its sibling, see the definition in YAutoScalingDepInfo.cs.
    //YAuto scaling depends on each individual operation changed, see the definition in YAutoScalingDepInfo.cs.

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:File name should match first type name", Justification = "This is needed.")]
    public class YAutoScalingDepInfo : AutoSwitchDepInfo
    {
        /// <summary>
        /// YScaleDivDepInfo and YScaleRefDepInfo both name this type, and both write only while the
        /// auto-scaling flag they hold is true.
        /// </summary>
        public YAutoScalingDepInfo(IBooleanParameter yAutoScaling)
            : base(yAutoScaling,
            new System.Type[] { typeof(YScaleDivDepInfo), typeof(YScaleRefDepInfo) })
        {
        }
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:File name should match first type name", Justification = "This is needed.")]
    public class YAutoScalingMagErrorDepInfo : AutoSwitchDepInfo
    {
        /// <summary>
        /// Pairs with the magnitude-error div and ref classes, which name this type back.
        /// </summary>
        public YAutoScalingMagErrorDepInfo(IBooleanParameter yAutoScaling)
            : base(yAutoScaling, 
              new System.Type[] { typeof(YScaleDivMagErrorDepInfo), typeof(YScaleRefMagErrorDepInfo) })
        {
        }
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:File name should match first type name", Justification = "This is needed.")]
    public class YAutoScalingPhaseErrorDepInfo : AutoSwitchDepInfo
    {
        /// <summary>
        /// Phase-error switch, named back by YScaleDivPhaseErrorDepInfo and
        /// YScaleRefPhaseErrorDepInfo.
        /// </summary>
        public YAutoScalingPhaseErrorDepInfo(IBooleanParameter yAutoScaling)
            : base(yAutoScaling,
              new System.Type[] { typeof(YScaleDivPhaseErrorDepInfo), typeof(YScaleRefPhaseErrorDepInfo) })
        {
        }
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:File name should match first type name", Justification = "This is needed.")]
    public class YAutoScalingEvmDepInfo : AutoSwitchDepInfo
    {
        public YAutoScalingEvmDepInfo(IBooleanParameter yAutoScaling)
            : base(
            yAutoScaling,
            new System.Type[] { typeof(YScaleDivEvmDepInfo), typeof(YScaleRefEvmDepInfo) })
        {
        }
    }
}
