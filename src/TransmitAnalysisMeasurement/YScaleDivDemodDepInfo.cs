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
    public class YScaleDivDemodDepInfo : DataObjDepInfo
    {
        IFrequencyParameter m_YScaleDiv = null;
        IBooleanParameter m_YAutoScaling = null;
        IEnumParameter m_YScaleRefPos = null;
        IBooleanParameter m_DoYAutoScale = null;
        SAListParameter<float> m_DemodWaveformTrace = null;

        private static Type[] m_superiors =
            new Type[] { typeof(YAutoScalingDemodDepInfo), typeof(DoYAutoScaleDemodDepInfo) };

        /// <summary>
        /// CTOR
        /// </summary>
        public YScaleDivDemodDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>(ParameterNames.ScalePerDivision_Demod), data, m_superiors)
        {
            m_YScaleDiv = data.SafeGet<IFrequencyParameter>(ParameterNames.ScalePerDivision_Demod);
            m_YAutoScaling = data.SafeGet<IBooleanParameter>(ParameterNames.YAutoScale_Demod);
            m_DoYAutoScale = data.SafeGet<IBooleanParameter>(ParameterNames.DoYAutoScale_Demod);
            m_YScaleRefPos = data.SafeGet<IEnumParameter>(ParameterNames.YRefPosition_Demod);
            // Looked up by a literal name, so this string must match the trace's dictionary key.
            m_DemodWaveformTrace = _data.SafeGet<SAListParameter<float>>("DemodWaveform");
        }

        /// <summary>
        /// Adjust 
        /// </summary>
        public override void Adjust()
        {
            // execute dependincy framework adjustment
            base.Adjust();

            // adjust ref level only in auto scaling mode
            if (m_YAutoScaling.Value)
            {
                // The range comes from the current demod trace, so auto scaling follows the
                // measured waveform.
                double range = YAutoScalingUtilities.CalculateRange(m_DemodWaveformTrace, m_YScaleRefPos);

                // The division is rewritten only when the check says so, which avoids extra adjust
                // calls downstream.
                if (YAutoScalingUtilities.CheckIfAdjustNeeded(range, m_YScaleDiv))
                {
                    m_YScaleDiv.Value = YAutoScalingUtilities.CalculateScaleDiv(range);
                }
                // A one-shot auto scale request is cleared after use so it does not run again on
                // the next adjust.
                if (m_DoYAutoScale.Value)
                {
                    m_DoYAutoScale.Value = false;
                }
            }
        }
    }
}
