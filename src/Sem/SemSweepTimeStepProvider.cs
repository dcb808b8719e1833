/*
 * Produces the next SEM sweep time for up and down step keys. It moves along the sixPPD sequence
 * of CommonPPDSequence at MIN_SWEEPTIME resolution, then snaps the result with
 * SweepTimeRule.CalcQuantizedSweepTime using the point count and the offset frequency extent.
 */
using System.ComponentModel;
using System.Globalization;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.GPSA.Rules;

namespace BriroDor.Measurements.Sem
{
    [DesignerCategory("")]  //attribute must be present in all Descriptor driven instruments
    internal class SemSweepTimeStepProvider : INumericStepProvider, INumericSequenceProvider
    {
        private double resolution;
        private IIntParameter m_pts;
        private IFrequencyParameter m_offsetStartFrequency;
        private IFrequencyParameter m_offsetStopFrequency; 
        private IIntParameter m_offsetMeasBw;
        private IFrequencyParameter m_offsetResolutionBw; 

        internal SemSweepTimeStepProvider(
            IIntParameter points,
            IFrequencyParameter offsetStartFrequency,
            IFrequencyParameter offsetStopFrequency,
            IIntParameter offsetMeasBw,
            IFrequencyParameter offsetResolutionBw)
        {
            resolution = SweepTimeRule.MIN_SWEEPTIME;
            m_pts = points;
            m_offsetStartFrequency = offsetStartFrequency;
            m_offsetStopFrequency = offsetStopFrequency;
            m_offsetMeasBw = offsetMeasBw;
            m_offsetResolutionBw = offsetResolutionBw;
        }

        public double GetNextValue(double curVal, int stepCount)
        {
            // A zero step count is treated as a step up.
            StepDirection direction = (stepCount >= 0) ? StepDirection.StepUp : StepDirection.StepDown;

            double result = CommonPPDSequence.NextVal(curVal, resolution, CommonPPDSequence.sixPPD, direction);

            // On a step down, the stepped value plus one sweep time quantum for the current point
            // count is checked against curVal. If it reaches curVal or above, the sequence steps
            // down once more, so the value sits more than one quantum below curVal before
            // snapping.
            if (direction == StepDirection.StepDown)
            {
                double quantizedSweepTime = SweepTimeRule.GetSTQM(m_pts.Value);
                double addRes = result + quantizedSweepTime;
                // Round-tripping through twelve fixed decimals with invariant culture trims
                // floating-point residue before comparing with curVal.
                string addResString = addRes.ToString("F12", CultureInfo.InvariantCulture);
                addRes = double.Parse(addResString, CultureInfo.InvariantCulture);

                if (addRes >= curVal)
                {
                    result = CommonPPDSequence.NextVal(result, resolution, CommonPPDSequence.sixPPD, direction);
                }
            }
            double lowestOffset = m_offsetStopFrequency.Value - m_offsetStartFrequency.Value +
                                        (m_offsetMeasBw.Value - 1) * m_offsetResolutionBw.Value;
            double correctedSweep = SweepTimeRule.CalcQuantizedSweepTime(result, m_pts.Value, lowestOffset);
            return correctedSweep;
        }
    }
}
