/*
 * Keeps the demod display's X-axis reference value and per-division scale in step with the demod
 * time while X auto-scaling is on. It also defines the small dependency types that tie in the
 * reference position, auto-scale switch and demod time parameters. Both adjusting classes return
 * early when no instigator is set. They also return early when the demod time dependency is the
 * instigator but the point count moved by less than 32. Otherwise the span is taken as 0 to the
 * demod time: the reference value follows the reference position and the scale is a tenth of the
 * span.
 */
namespace BriroDor.Measurements.TransmitAnalysisMeasurement
{
    using System;
    using BriroDor.InstInterfaces;

    using global::Common.DR;
    using Keysight.SA.Data;

    public class XScaleRefLevelDemodDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors =
            new Type[]
            {
                typeof(XScaleRefPosDemodDepInfo),
                typeof(XAutoScalingDemodDepInfo),
                typeof(DemodTimeDepInfo)
            };

        private readonly IDoubleParameter m_xScaleRefLevel;
        private readonly IEnumParameter m_xScaleRefPos;
        private readonly IBooleanParameter m_xAutoScaling;

        private readonly IIntParameter m_DemodPoints;
        private readonly ITimeParameter m_DemodTime;

        public XScaleRefLevelDemodDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>(ParameterNames.XReferenceValue_Demod), data, m_superiors)
        {
            m_xScaleRefLevel = data.SafeGet<IDoubleParameter>(ParameterNames.XReferenceValue_Demod);
            m_xScaleRefPos = data.SafeGet<IEnumParameter>(ParameterNames.XRefPosition_Demod);
            m_xAutoScaling = data.SafeGet<IBooleanParameter>(ParameterNames.XAutoScale_Demod);

            m_DemodPoints = _data.SafeGet<IIntParameter>(ParameterNames.DemodPoints);
            m_DemodTime = _data.SafeGet<ITimeParameter>(ParameterNames.DemodTime);
        }

        public override void Adjust()
        {
            // A null instigator returns before any parameter is read, leaving the reference value
            // unchanged.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            if (_dependencyResolver.Instigator is DemodTimeDepInfo)
            {
                // Compares current and previous point counts: going from 1001 to 1024 points
                // (difference 23) returns early, while 1001 to 2001 (difference 1000) falls
                // through and recomputes.
                if (Math.Abs(m_DemodPoints.Value - m_DemodPoints.PreviousValue) < 32)
                {
                    // just a change in resolution, we don't need to update the 
                    // x scale settings
                    return;
                }
            }

            // With auto-scaling off the reference value is kept as set.
            if (m_xAutoScaling.Value)
            {
                double minXScale = 0;

                double centerXScale = m_DemodTime.Value / 2;
                double maxXScale = m_DemodTime.Value;

                // The reference value follows the position: with a demod time of 0.002, Left gives
                // 0, Center 0.001 and Right 0.002; an unrecognized position reaches the Left case
                // through the shared default label.
                switch ((XRefPosition)m_xScaleRefPos.Value)
                {
                    case XRefPosition.Left:
                    default:
                        m_xScaleRefLevel.Value = minXScale;
                        break;

                    case XRefPosition.Center:
                        m_xScaleRefLevel.Value = centerXScale;
                        break;

                    case XRefPosition.Right:
                        m_xScaleRefLevel.Value = maxXScale;
                        break;
                }
            }
        }
    }

    public class XScaleDivDemodDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Same triggers as the reference-level class minus the reference position, which the
        /// per-division value does not use.
        /// </summary>
        private static Type[] m_superiors =
            new Type[]
            {
                typeof(XAutoScalingDemodDepInfo),
                typeof(DemodTimeDepInfo)
            };

        private readonly IDoubleParameter m_xScaleDiv;
        private readonly IBooleanParameter m_xAutoScaling;

        private readonly IIntParameter m_DemodPoints;
        private readonly ITimeParameter m_DemodTime;

        public XScaleDivDemodDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>(ParameterNames.XScalePerDivision_Demod), data, m_superiors)
        {
            m_xScaleDiv = data.SafeGet<IDoubleParameter>(ParameterNames.XScalePerDivision_Demod);
            m_xAutoScaling = data.SafeGet<IBooleanParameter>(ParameterNames.XAutoScale_Demod);
            m_DemodPoints = _data.SafeGet<IIntParameter>(ParameterNames.DemodPoints);
            m_DemodTime = _data.SafeGet<ITimeParameter>(ParameterNames.DemodTime);
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            if (_dependencyResolver.Instigator is DemodTimeDepInfo)
            {
                if (Math.Abs(m_DemodPoints.Value - m_DemodPoints.PreviousValue) < 32)
                {
                    // just a change in resolution, we don't need to update the 
                    // x scale settings
                    return;
                }
            }

            if (m_xAutoScaling.Value)
            {
                double minXScale = 0;
                double maxXScale = m_DemodTime.Value;

                // Ten divisions span 0 to the demod time, so a demod time of 0.002 gives 0.0002
                // per division.
                m_xScaleDiv.Value = (maxXScale - minXScale) / 10;
            }
        }
    }

    public class XScaleRefPosDemodDepInfo : DataObjDepInfo
    {
        public XScaleRefPosDemodDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>(ParameterNames.XRefPosition_Demod), data)
        {
        }
    }

    public class XAutoScalingDemodDepInfo : AutoSwitchDepInfo
    {
        /// <summary>
        /// Lists the two X-scale types as superiors; each of them in turn lists this type, so the
        /// switch and the two values name each other.
        /// </summary>
        private static Type[] m_superiors =
        new Type[]
            {
                typeof(XScaleDivDemodDepInfo),
                typeof(XScaleRefLevelDemodDepInfo)
            };

        public XAutoScalingDemodDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>(ParameterNames.XAutoScale_Demod), m_superiors)
        {
        }
    }

    /// <summary>
    /// Tested by type in both Adjust methods above to apply the point-count check.
    /// </summary>
    public class DemodTimeDepInfo : DataObjDepInfo
    {
        public DemodTimeDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeParameter>(ParameterNames.DemodTime), data)
        {
        }
    }
}
