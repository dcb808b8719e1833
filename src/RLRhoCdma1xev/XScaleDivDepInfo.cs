/*
 * Recomputes the X-axis division width from the measurement interval whenever X auto-scaling is
 * on. Four classes, one per display family, hold the same three parameters and all delegate to the
 * shared static SetScaleDivValue. They differ only in which auto-scaling type they list as a
 * dependency next to MeasIntervalDepInfo. When auto-scaling is off nothing is written, so a
 * manually entered division survives interval changes. XScaleDivCDPDepInfo only wraps an integer
 * parameter and adds no adjustment of its own; XScaleRefCDPDepInfo names it as a dependency.
 */
using Common.DR;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
    //this is used for updating XscaleDiv based on given conditions.
    //XScaleDiv depends on Total Step from instigator
    //XscaleDiv depends on XAutoScaling, which is its sibling, see the definition in XAutoScalingDepInfo.cs.
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:File name should match first type name", Justification = "This is needed.")]
    public class XScaleDivDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_xScaleDiv;
        private readonly IBooleanParameter m_xAutoScaling;

        //its dependence is Meas Interval
        private readonly IIntParameter m_MeasInterval;

        /// <summary>
        /// Registers xScaleDiv as the owned parameter and names the auto-scaling switch and the
        /// measurement interval as the types this object reacts to. The stored references are read
        /// later by Adjust.
        /// </summary>
        public XScaleDivDepInfo(IDoubleParameter xScaleDiv, IBooleanParameter xAutoScaling, IIntParameter measInterval)
            : base(xScaleDiv, new Type[] { typeof(XAutoScalingDepInfo), typeof(MeasIntervalDepInfo) })
        {
            m_xScaleDiv = xScaleDiv;
            m_xAutoScaling = xAutoScaling;
            m_MeasInterval = measInterval;
        }

        public override void Adjust()
        {
            SetScaleDivValue(m_xAutoScaling, m_MeasInterval, m_xScaleDiv);
        }

        /// <summary>
        /// Static so that every family shares one formula. The span runs from 0 to the interval
        /// value, and one division is a tenth of that span less one. An interval of 101 gives (101
        /// - 0 - 1) / 10.0 = 10.0, and an interval of 0 gives -0.1. The division is floating point,
        /// so an interval of 55 yields 5.4 without truncation.
        /// </summary>
        public static void SetScaleDivValue(IBooleanParameter autoScaling, IIntParameter measInterval, IDoubleParameter scaleDiv)
        {
            if (autoScaling.Value)
            {
                double left = 0;
                double right = measInterval.Value;
                scaleDiv.Value = (right - left - 1) / 10.0;
            }
        }
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:File name should match first type name", Justification = "This is needed.")]
    public class XScaleDivMagErrorDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_xScaleDiv;
        private readonly IBooleanParameter m_xAutoScaling;

        //its dependence is Meas Interval
        private readonly IIntParameter m_MeasInterval;

        public XScaleDivMagErrorDepInfo(IDoubleParameter xScaleDiv, IBooleanParameter xAutoScaling, IIntParameter measInterval)
            : base(xScaleDiv, new Type[] { typeof(XAutoScalingMagErrorDepInfo), typeof(MeasIntervalDepInfo) })
        {
            m_xScaleDiv = xScaleDiv;
            m_xAutoScaling = xAutoScaling;
            m_MeasInterval = measInterval;
        }

        public override void Adjust()
        {
            // Reuses the plain family's helper, so any change to the formula there applies to
            // magnitude error as well.
            XScaleDivDepInfo.SetScaleDivValue(m_xAutoScaling, m_MeasInterval, m_xScaleDiv);
        }
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:File name should match first type name", Justification = "This is needed.")]
    public class XScaleDivPhaseErrorDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_xScaleDiv;
        private readonly IBooleanParameter m_xAutoScaling;

        //its dependence is Meas Interval
        private readonly IIntParameter m_MeasInterval;

        public XScaleDivPhaseErrorDepInfo(IDoubleParameter xScaleDiv, IBooleanParameter xAutoScaling, IIntParameter measInterval)
            : base(xScaleDiv, new Type[] { typeof(XAutoScalingPhaseErrorDepInfo), typeof(MeasIntervalDepInfo) })
        {
            m_xScaleDiv = xScaleDiv;
            m_xAutoScaling = xAutoScaling;
            m_MeasInterval = measInterval;
        }

        public override void Adjust()
        {
            // Phase-error variant; the same helper and the same auto-scaling guard apply.
            XScaleDivDepInfo.SetScaleDivValue(m_xAutoScaling, m_MeasInterval, m_xScaleDiv);
        }
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:File name should match first type name", Justification = "This is needed.")]
    public class XScaleDivEvmDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_xScaleDiv;
        private readonly IBooleanParameter m_xAutoScaling;

        //its dependence is Meas Interval
        private readonly IIntParameter m_MeasInterval;

        public XScaleDivEvmDepInfo(IDoubleParameter xScaleDiv, IBooleanParameter xAutoScaling, IIntParameter measInterval)
            : base(xScaleDiv, new Type[] { typeof(XAutoScalingEvmDepInfo), typeof(MeasIntervalDepInfo) })
        {
            m_xScaleDiv = xScaleDiv;
            m_xAutoScaling = xAutoScaling;
            m_MeasInterval = measInterval;
        }

        public override void Adjust()
        {
            XScaleDivDepInfo.SetScaleDivValue(m_xAutoScaling, m_MeasInterval, m_xScaleDiv);
        }
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:File name should match first type name", Justification = "This is needed.")]
    public class XScaleDivCDPDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Lists no dependency types and overrides nothing. XScaleRefCDPDepInfo names this type
        /// among its dependencies.
        /// </summary>
        public XScaleDivCDPDepInfo(IIntParameter xScaleDiv)
            : base(xScaleDiv)
        {
        }
    }
}
