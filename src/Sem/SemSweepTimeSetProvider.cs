/*
 * Snaps a typed-in SEM sweep time to a legal value by passing it, the current sweep point count
 * and an offset frequency extent to SweepTimeRule.CalcQuantizedSweepTime. The offset parameters
 * are kept by reference and read on every call, so the result follows their current values.
 */
using System.ComponentModel;

using Keysight.Ccl.Api.UI;

using Keysight.SA.Data;
using BriroDor.GPSA.Rules;


namespace BriroDor.Measurements.Sem
{
    [DesignerCategory("")]  //attribute must be present in all Descriptor driven instruments
    internal class SemSweepTimeSetProvider : INumericQuantizationProvider
    {
        private IIntParameter           m_pts;
        private IFrequencyParameter     m_offsetStartFrequency;
        private IFrequencyParameter     m_offsetStopFrequency; 
        private IIntParameter           m_offsetMeasBw;
        private IFrequencyParameter     m_offsetResolutionBw; 
        internal SemSweepTimeSetProvider(IIntParameter points,
                                         IFrequencyParameter offsetStartFrequency,
                                         IFrequencyParameter offsetStopFrequency,
                                         IIntParameter offsetMeasBw,
                                         IFrequencyParameter offsetResolutionBw)
        {
            m_pts                   = points;
            m_offsetStartFrequency  = offsetStartFrequency;
            m_offsetStopFrequency   = offsetStopFrequency;
            m_offsetMeasBw          = offsetMeasBw;
            m_offsetResolutionBw    = offsetResolutionBw;
        }

        /// <inheritdoc />
        public double AdjustValue(double candidate)
        {
            // Same extent as the step and knob providers, for example 2 MHz - 0.5 MHz + (1 - 1) x
            // 100 kHz = 1.5 MHz.
            double lowestOffset = m_offsetStopFrequency.Value - m_offsetStartFrequency.Value +
                                      (m_offsetMeasBw.Value - 1) * m_offsetResolutionBw.Value;
            double correctedSweep = SweepTimeRule.CalcQuantizedSweepTime(candidate, m_pts.Value, lowestOffset);
            return correctedSweep;
        }
    }
}
