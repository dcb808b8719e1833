/*
 * Keeps the X-axis reference level in step with the other X-scale settings through the dependency
 * base class. The constructor hands the XRefLevel parameter to the base, then fetches the
 * reference position, auto-scale flag, measurement time, maximum duration and scale per division
 * from the data dictionary. FirstChange sets the upper bound of the reference level. When auto
 * scale is on, Adjust moves the level to the start, middle or end of the measurement time,
 * depending on the reference position. When this class is the instigator, XAutoScalingDepInfo
 * switches auto scale off.
 */
using System;
using System.Collections.Generic;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    /// <summary>
    /// Dependency class to handle Refer-level-minimum for Mxt
    /// </summary>
    public class XScaleRefLevelDepInfo : DataObjDepInfo
    {
        //Added for Dependency Info  to enable the field for AutoScalling
        private readonly Keysight.SA.Data.IDoubleParameter m_xScaleRefLevel;
        private readonly Keysight.SA.Data.IDoubleParameter m_xScaleDiv;
        private readonly Keysight.SA.Data.IEnumParameter m_xScaleRefPos;
        private readonly Keysight.SA.Data.IBooleanParameter m_xAutoScaling;
        private readonly Keysight.SA.Data.ITimeParameter m_SweepTime;
        private readonly Keysight.SA.Data.IDoubleParameter m_danMaxDuration;

        /// <summary>
        /// These are given to the base constructor as superiors, and XAutoScalingDepInfo also names
        /// this type in its own superiors list.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(XAutoScalingDepInfo) };

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        public XScaleRefLevelDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.IDoubleParameter>(NameStrings.XRefLevel), data, m_superiors)
        {
            m_xScaleRefLevel = data.SafeGet<Keysight.SA.Data.IDoubleParameter>(NameStrings.XRefLevel);
            m_xScaleRefPos = data.SafeGet<Keysight.SA.Data.IEnumParameter>(NameStrings.XRefPosition);
            m_xAutoScaling = data.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrings.XAutoScale);
            m_SweepTime = data.SafeGet<Keysight.SA.Data.ITimeParameter>(NameStrings.MeasTime);
            m_danMaxDuration = _data[NameStrings.DanMaxDuration] as Keysight.SA.Data.IDoubleParameter;
            m_xScaleDiv = data.SafeGet<Keysight.SA.Data.IDoubleParameter>(NameStrings.XScalePerDiv);
        }

        /// <summary>
        /// This happens after set happens
        /// </summary>
        public override void Adjust()
        {
            // With no instigator recorded by the resolver, the reference level is left as it is.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }
            string instigator = _dependencyResolver.Instigator.Name;

            // The level is recalculated only while auto scale is on; otherwise the value already
            // set stays.
            if (m_xAutoScaling.Value == true)
            {
                double top = 0.0; ;
                double centre = m_SweepTime.Value / 2.0;
                double bottom = m_SweepTime.Value;
                int temp = (int)m_xScaleRefPos.Value;

                double temp9 = 0;
                // Example: with a measurement time of 2.0, Center gives 1.0, Right gives 2.0, and
                // Left or any other position gives 0.0.
                switch ((XRefPosition)m_xScaleRefPos.Value)
                {
                    case XRefPosition.Center:
                        {
                            temp9 = centre;
                            break;
                        }
                    case XRefPosition.Right:
                        {
                            temp9 = bottom;
                            break;
                        }
                    case XRefPosition.Left:
                    default:
                        {
                            temp9 = top;
                            break;
                        }
                }
                m_xScaleRefLevel.Value = temp9;
            }
        }

        /// <summary>
        /// First Change of minimum RefLevel
        /// </summary>
        public override void FirstChange()
        {
            // This leaves room for ten divisions at the smallest scale: with DanMaxDuration at 10
            // and a minimum scale per division of 0.5, the reference level can go up to 5.
            m_xScaleRefLevel.MaxValue = m_danMaxDuration.Value - (m_xScaleDiv.MinValue * 10);
        }
    }
}
