namespace BriroDor.Measurements.TransmitAnalysisMeasurement
{
    using System;
    using BriroDor.InstInterfaces;
    using global::Common.DR;
    using Keysight.SA.Data;
    /// <summary>
    /// This class handles the y scaling operations for demod display.
    /// Feel free to haggle its abilities with other scaling parameters 
    /// that don't have an effect on the acutal result of this parameter.
    /// It is desired to avoid too many adjust calls in the system.
    /// </summary>
    internal class YScaleRefLevelDemodDepInfo : DataObjDepInfo
    {
        IFrequencyParameter m_YScaleRefLevel = null;
        IEnumParameter m_YScaleRefPos = null;
        IFrequencyParameter m_YScaleDiv = null;
        IBooleanParameter m_YAutoScaling = null;

        private static Type[] m_superiors =
            new Type[]
            {
                typeof(YScaleRefPosDemodDepInfo),
                typeof(YAutoScalingDemodDepInfo),
                typeof(YScaleDivDemodDepInfo)
            };

        /// <summary>
        /// CTOR
        /// </summary>
        public YScaleRefLevelDemodDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>(ParameterNames.ReferenceLevel_Demod), data, m_superiors)
        {
            // Reads the division and position because the reference level in auto mode is derived
            // from them.
            m_YScaleRefLevel = data.SafeGet<IFrequencyParameter>(ParameterNames.ReferenceLevel_Demod);
            m_YScaleDiv = data.SafeGet<IFrequencyParameter>(ParameterNames.ScalePerDivision_Demod);
            m_YScaleRefPos = data.SafeGet<IEnumParameter>(ParameterNames.YRefPosition_Demod);
            m_YAutoScaling = data.SafeGet<IBooleanParameter>(ParameterNames.YAutoScale_Demod);
        }

        /// <summary>
        /// Adjust 
        /// </summary>
        public override void Adjust()
        {
            // execute dependincy framework adjustment
            base.Adjust();

            // In auto scaling mode, calculate the reference level.
            if (m_YAutoScaling.Value)
            {
                // The division must already be final, which is why the division dep info is a
                // superior of this one.
                m_YScaleRefLevel.Value = YAutoScalingUtilities.CalculateRefValue(m_YScaleDiv.Value, m_YScaleRefPos);
            }
        }
    }
}
