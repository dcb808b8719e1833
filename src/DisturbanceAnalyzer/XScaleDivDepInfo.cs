using System;
using System.Collections.Generic;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    /// <summary>
    /// Dependency class to handle Scale Per div for Mxt
    /// </summary>
    public class XScaleDivDepInfo : DataObjDepInfo
    {
        //Added for Dependency Info  to enable the field for AutoScalling
        private readonly Keysight.SA.Data.IDoubleParameter m_xScaleDiv;
        private readonly Keysight.SA.Data.IBooleanParameter m_xAutoScaling;
        private readonly Keysight.SA.Data.ITimeParameter m_SweepTime;
        private readonly Keysight.SA.Data.IDoubleParameter m_danMaxDuration;

        /// <summary>
        /// Declared as a superior so this class is ordered against the auto-scale setting, which
        /// turns auto scaling off when this scale changes.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(XAutoScalingDepInfo) };

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        public XScaleDivDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.IDoubleParameter>(NameStrings.XScalePerDiv), data, m_superiors)
        {
            m_xScaleDiv = data.SafeGet<Keysight.SA.Data.IDoubleParameter>(NameStrings.XScalePerDiv);
            m_xAutoScaling = data.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrings.XAutoScale);
            m_SweepTime = data.SafeGet<Keysight.SA.Data.ITimeParameter>(NameStrings.MeasTime);
            m_danMaxDuration = _data[NameStrings.DanMaxDuration] as Keysight.SA.Data.IDoubleParameter;
        }

        /// <summary>
        /// First Change of minimum scale per division
        /// </summary>        
        public override void FirstChange()
        {
            // The base handling runs before the clamp, so the clamp is applied to the value it
            // leaves.
            base.FirstChange();

            // Ten divisions must not span more than the maximum duration; a max duration of 10.0
            // limits the scale per division to 1.0.
            if (m_xScaleDiv.Value > (m_danMaxDuration.Value / 10))
            {
                m_xScaleDiv.Value = m_danMaxDuration.Value / 10;
            }
        }
    }
}
