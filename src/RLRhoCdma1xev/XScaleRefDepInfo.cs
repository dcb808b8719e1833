/*
 * Places the X-axis reference value at a chosen point between 0 and an upper bound. In the plain,
 * magnitude-error, phase-error and EVM families the upper bound is the measurement interval, and
 * the value is written only while X auto-scaling is on. Each of those classes reacts to its own
 * reference-position, auto-scaling and interval types and calls the shared double overload. The
 * CDP family uses the integer overload, takes its bound from the integer scale-div parameter and
 * writes on every Adjust. The remaining classes only wrap a single parameter and serve as
 * dependency types named by the reference classes.
 */
using Common.DR;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
    //this is used for updating XscaleRef based on given conditions.
    //XscaleRef depends on XAutoScaling, which is its sibling. See the definition in XAutoScalingDepInfo.cs.
    //XscaleRef depends on _xScaleRefPos, which is its sibling. See the definition in XScaleRefPosDepInfo.
    //XscaleRef depends on Step Changed, just like Meas Interval is changed.
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:File name should match first type name", Justification = "This is needed.")]
    public class XScaleRefDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_xScaleRef;
        private readonly IEnumParameter m_xScaleRefPos;
        private readonly IBooleanParameter m_xAutoScaling;

        //its dependence is Meas Interval
        private readonly IIntParameter m_MeasInterval;

        /// <summary>
        /// The three dependency types correspond to the three inputs Adjust reads besides the
        /// target parameter itself.
        /// </summary>
        public XScaleRefDepInfo(IDoubleParameter xScaleRef, IEnumParameter xScaleRefPos, IBooleanParameter xAutoScaling, IIntParameter measInterval)
            : base(
            xScaleRef, 
            new Type[] { typeof(XScaleRefPosDepInfo), typeof(XAutoScalingDepInfo), typeof(MeasIntervalDepInfo) })
        {
            m_xScaleRef = xScaleRef;
            m_xScaleRefPos = xScaleRefPos;
            m_xAutoScaling = xAutoScaling;
            m_MeasInterval = measInterval;
        }

        public override void Adjust()
        {
            SetScaleRefValue(m_xAutoScaling, m_MeasInterval, m_xScaleRefPos, m_xScaleRef);
        }

        /// <summary>
        /// Interpolates linearly: left is weighted by (10 - position) and right by position, then
        /// the sum is divided by 10.0. Position 0 therefore yields left and position 10 yields
        /// right. Because left is 0, the result reduces to interval * position / 10; an interval of
        /// 200 at position 3 gives 60.0. The enum value is used as a raw integer, so the numbering
        /// of its members decides where the reference lands.
        /// </summary>
        public static void SetScaleRefValue(IBooleanParameter autoScaling, IIntParameter measInterval, IEnumParameter scaleRefPos, IDoubleParameter scaleRef)
        {
            if (autoScaling.Value)
            {
                double left = 0;
                double right = measInterval.Value;
                int position = (int)scaleRefPos.Value;

                scaleRef.Value = (left * (10 - position) + right * position) / 10.0;
            }
        }

        /// <summary>
        /// Integer counterpart for parameters held as ints. Unlike the double overload it has no
        /// auto-scaling check, and its upper bound is the scaleDiv value passed in rather than an
        /// interval. All arithmetic is integer, so the quotient truncates toward zero: a scaleDiv
        /// of 25 at position 3 gives 75 / 10 = 7.
        /// </summary>
        public static void SetScaleRefValue(IIntParameter scaleDiv, IEnumParameter scaleRefPos, IIntParameter scaleRef)
        {
            int left = 0;
            int right = scaleDiv.Value;
            int position = (int)scaleRefPos.Value;

            scaleRef.Value = (left * (10 - position) + right * position) / 10;
        }
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:File name should match first type name", Justification = "This is needed.")]
    public class XScaleRefMagErrorDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_xScaleRef;
        private readonly IEnumParameter m_xScaleRefPos;
        private readonly IBooleanParameter m_xAutoScaling;
        private readonly IIntParameter m_MeasInterval;


        /// <summary>
        /// Same inputs as XScaleRefDepInfo, but wired to the magnitude-error position and
        /// auto-scaling types. The measurement interval type is shared with the other families.
        /// </summary>
        public XScaleRefMagErrorDepInfo(IDoubleParameter xScaleRef, IEnumParameter xScaleRefPos, IBooleanParameter xAutoScaling, IIntParameter measInterval)
            : base(xScaleRef, new Type[] { typeof(XScaleRefPosMagErrorDepInfo), typeof(XAutoScalingMagErrorDepInfo), typeof(MeasIntervalDepInfo) })
        {
            m_xScaleRef = xScaleRef;
            m_xScaleRefPos = xScaleRefPos;
            m_xAutoScaling = xAutoScaling;
            m_MeasInterval = measInterval;
        }

        public override void Adjust()
        {
            XScaleRefDepInfo.SetScaleRefValue(m_xAutoScaling, m_MeasInterval, m_xScaleRefPos, m_xScaleRef);
        }
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:File name should match first type name", Justification = "This is needed.")]
    public class XScaleRefPhaseErrorDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_xScaleRef;
        private readonly IEnumParameter m_xScaleRefPos;
        private readonly IBooleanParameter m_xAutoScaling;
        private readonly IIntParameter m_MeasInterval;


        public XScaleRefPhaseErrorDepInfo(IDoubleParameter xScaleRef, IEnumParameter xScaleRefPos, IBooleanParameter xAutoScaling, IIntParameter measInterval)
            : base(xScaleRef, new Type[] { typeof(XScaleRefPosPhaseErrorDepInfo), typeof(XAutoScalingPhaseErrorDepInfo), typeof(MeasIntervalDepInfo) })
        {
            m_xScaleRef = xScaleRef;
            m_xScaleRefPos = xScaleRefPos;
            m_xAutoScaling = xAutoScaling;
            m_MeasInterval = measInterval;
        }

        public override void Adjust()
        {
            XScaleRefDepInfo.SetScaleRefValue(m_xAutoScaling, m_MeasInterval, m_xScaleRefPos, m_xScaleRef);
        }
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:File name should match first type name", Justification = "This is needed.")]
    public class XScaleRefEvmDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_xScaleRef;
        private readonly IEnumParameter m_xScaleRefPos;
        private readonly IBooleanParameter m_xAutoScaling;
        private readonly IIntParameter m_MeasInterval;

        public XScaleRefEvmDepInfo(IDoubleParameter xScaleRef, IEnumParameter xScaleRefPos, IBooleanParameter xAutoScaling, IIntParameter measInterval)
            : base(xScaleRef, new Type[] { typeof(XScaleRefPosEvmDepInfo), typeof(XAutoScalingEvmDepInfo), typeof(MeasIntervalDepInfo) })
        {
            m_xScaleRef = xScaleRef;
            m_xScaleRefPos = xScaleRefPos;
            m_xAutoScaling = xAutoScaling;
            m_MeasInterval = measInterval;
        }

        public override void Adjust()
        {
            XScaleRefDepInfo.SetScaleRefValue(m_xAutoScaling, m_MeasInterval, m_xScaleRefPos, m_xScaleRef);
        }
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:File name should match first type name", Justification = "This is needed.")]
    public class XScaleRefCDPDepInfo : DataObjDepInfo
    {
        private readonly IIntParameter m_xScaleRef;
        private readonly IEnumParameter m_xScaleRefPos;
        private readonly IIntParameter m_xScaleDiv;

        /// <summary>
        /// Argument order is reference, div, position, while the integer helper takes div,
        /// position, reference. Both int parameters share a type, so a swapped mapping in Adjust
        /// would still compile.
        /// </summary>
        public XScaleRefCDPDepInfo(IIntParameter xScaleRef, IIntParameter xScaleDiv, IEnumParameter xScaleRefPos)
            : base(
            xScaleRef, 
            new Type[] { typeof(XScaleRefPosCDPDepInfo), typeof(XScaleDivCDPDepInfo) })
        {
            m_xScaleRef = xScaleRef;
            m_xScaleRefPos = xScaleRefPos;
            m_xScaleDiv = xScaleDiv;
        }

        /// <summary>
        /// Writes on every call, since this class holds no auto-scaling switch to check.
        /// </summary>
        public override void Adjust()
        {
            XScaleRefDepInfo.SetScaleRefValue(m_xScaleDiv, m_xScaleRefPos, m_xScaleRef);
        }
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:File name should match first type name", Justification = "This is needed.")]
    public class XScaleRefPosDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Wraps the reference-position parameter with no dependencies of its own. XScaleRefDepInfo
        /// names this type, and the family subclasses below give the other reference classes a
        /// distinct type to name.
        /// </summary>
        public XScaleRefPosDepInfo(IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
        {
        }
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:File name should match first type name", Justification = "This is needed.")]
    public class XScaleRefPosMagErrorDepInfo : XScaleRefPosDepInfo
    {
        /// <summary>
        /// Inherits the base wrapper unchanged; XScaleRefMagErrorDepInfo lists this subtype.
        /// </summary>
        public XScaleRefPosMagErrorDepInfo(IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
        {
        }
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:File name should match first type name", Justification = "This is needed.")]
    public class XScaleRefPosPhaseErrorDepInfo : XScaleRefPosDepInfo
    {
        public XScaleRefPosPhaseErrorDepInfo(IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
        {
        }
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:File name should match first type name", Justification = "This is needed.")]
    public class XScaleRefPosEvmDepInfo : XScaleRefPosDepInfo
    {
        public XScaleRefPosEvmDepInfo(IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
        {
        }
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:File name should match first type name", Justification = "This is needed.")]
    public class XScaleRefPosCDPDepInfo : XScaleRefPosDepInfo
    {
        public XScaleRefPosCDPDepInfo(IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
        {
        }
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:File name should match first type name", Justification = "This is needed.")]
    public class MeasIntervalDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Wraps the measurement interval. Every double-valued X div and ref class in these files
        /// lists this one type, so all four families share it as a dependency.
        /// </summary>
        public MeasIntervalDepInfo(IIntParameter measInterval)
            : base(measInterval)
        {
        }
    }
}
