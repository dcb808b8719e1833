/*
 * Applies the demod display's X auto-scaling scheme to the RF envelope display, using the BT mode
 * acquisition time as the span. While RF X auto-scaling is on, the reference value is set to 0,
 * half or all of that time according to the reference position. The per-division value is set to a
 * tenth of that time. The reference-level class returns early without an instigator, and neither
 * class applies a point-count check.
 */
namespace BriroDor.Measurements.TransmitAnalysisMeasurement
{
    using System;
    using BriroDor.InstInterfaces;

    using global::Common.DR;
    using Keysight.SA.Data;

    public class XScaleRefLevelRfEnvDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors =
            new Type[]
            {
                typeof(XScaleRefPosRfEnvDepInfo),
                typeof(XAutoScalingRfEnvDepInfo),
                typeof(AcquisitionTimeDepInfo)
            };

        private readonly IDoubleParameter m_xScaleRefLevel;
        private readonly IEnumParameter m_xScaleRefPos;
        private readonly IBooleanParameter m_xAutoScaling;

        private readonly ITimeParameter m_ActualAcqTime;

        public XScaleRefLevelRfEnvDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>(ParameterNames.XReferenceValue_RF), data, m_superiors)
        {
            m_xScaleRefLevel = data.SafeGet<IDoubleParameter>(ParameterNames.XReferenceValue_RF);
            m_xScaleRefPos = data.SafeGet<IEnumParameter>(ParameterNames.XRefPosition_RF);
            m_xAutoScaling = data.SafeGet<IBooleanParameter>(ParameterNames.XAutoScale_RF);

            // The span comes from the BT mode acquisition time parameter; no separate RF time is
            // read.
            m_ActualAcqTime = data.SafeGet<ITimeParameter>(ParameterNames.BTModeAcqTime);
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            if (m_xAutoScaling.Value)
            {
                double minXScale = 0;
                double centerXScale = m_ActualAcqTime.Value / 2;
                double maxXScale = m_ActualAcqTime.Value;

                // With an acquisition time of 0.005, Left gives 0, Center 0.0025 and Right 0.005;
                // any other position value lands in the Left case via the default label.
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

    public class XScaleDivRfEnvDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The reference position is not among these superiors, since the per-division value does
        /// not depend on it.
        /// </summary>
        private static Type[] m_superiors =
            new Type[]
            {
                typeof(XAutoScalingRfEnvDepInfo),
                typeof(AcquisitionTimeDepInfo)
            };

        private readonly IDoubleParameter m_xScaleDiv;
        private readonly IBooleanParameter m_xAutoScaling;
        private readonly ITimeParameter m_ActualAcqTime;

        public XScaleDivRfEnvDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>(ParameterNames.XScalePerDivision_RF), data, m_superiors)
        {
            m_xScaleDiv = data.SafeGet<IDoubleParameter>(ParameterNames.XScalePerDivision_RF);
            m_xAutoScaling = data.SafeGet<IBooleanParameter>(ParameterNames.XAutoScale_RF);
            m_ActualAcqTime = data.SafeGet<ITimeParameter>(ParameterNames.BTModeAcqTime);
        }

        /// <summary>
        /// No instigator check here, so every call with auto-scaling on rewrites the per-division
        /// value; an acquisition time of 0.005 gives 0.0005.
        /// </summary>
        public override void Adjust()
        {
            if (m_xAutoScaling.Value)
            {
                double minXScale = 0;
                double maxXScale = m_ActualAcqTime.Value;

                m_xScaleDiv.Value = (maxXScale - minXScale) / 10;
            }
        }
    }

    public class XScaleRefPosRfEnvDepInfo : DataObjDepInfo
    {
        public XScaleRefPosRfEnvDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>(ParameterNames.XRefPosition_RF), data)
        {
        }
    }

    public class XAutoScalingRfEnvDepInfo : AutoSwitchDepInfo
    {
        /// <summary>
        /// Superiors are the two RF X-scale types, which each list this type back among their own
        /// superiors.
        /// </summary>
        private static Type[] m_superiors =
        new Type[]
                {
                    typeof(XScaleDivRfEnvDepInfo),
                    typeof(XScaleRefLevelRfEnvDepInfo)
                };

        public XAutoScalingRfEnvDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>(ParameterNames.XAutoScale_RF), m_superiors)
        {
        }
    }
}
