/*
 * Steps a sweep time along the six-points-per-decade sequence from CommonPPDSequence.NextVal, then
 * quantizes the result for the current point count and span. Span and points come from the
 * constructor or, lazily, from the state dictionary. Only the sign of stepCount is used. A
 * downward step is taken a second time when it lands within SweepTimeRule.GetSTQM for the point
 * count of the current value.
 */
using Keysight.Ccl.Api.UI;
using BriroDor.Data;
using BriroDor.Instrument;
using BriroDor.Instrument.Shared;
using BriroDor.Measurements;
using BriroDor.Data;
using BriroDor.GPSA.Rules;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using System.Globalization;

namespace BriroDor.Measurements
{
    //----------------------------------------------------------------------------
    // Provider for Sweep Time during in-scope GMSK/PSK/QAM/OQPSK measurements
    //----------------------------------------------------------------------------
    public class SweepTimeStepProvider : INumericStepProvider, INumericSequenceProvider
    {
        double resolution;
        IDataDictionary m_state;
        IFrequencyParameter m_span;
        IIntParameter m_pts;

        public SweepTimeStepProvider(IDataDictionary state)
        {
            m_state = state;
            // The sequence resolution is the sweep-time minimum from SweepTimeRule and does not
            // change.
            resolution = GPSA.Rules.SweepTimeRule.MIN_SWEEPTIME;
        }

        public SweepTimeStepProvider(IDataDictionary state, IFrequencyParameter span, IIntParameter points): this(state)
        {
            m_span = span;
            m_pts = points;
        }

        public double GetNextValue(double curVal, int stepCount)
        {
            if (m_span == null)
            {
                m_span = m_state.SafeGet<IFrequencyParameter>("Span");
                m_pts = m_state.SafeGet<IIntParameter>("Sweep Points");
            }

            StepDirection dir = stepCount >= 0 ? StepDirection.StepUp : StepDirection.StepDown;
            double nextVal = CommonPPDSequence.NextVal(curVal, resolution, CommonPPDSequence.sixPPD, dir);

            if (dir == StepDirection.StepDown)
            {
                double sweepTimeQuantizedMin = GPSA.Rules.SweepTimeRule.GetSTQM(m_pts.Value);
                // testVal is nextVal plus GetSTQM for this point count; if that still reaches
                // curVal, the step is repeated from nextVal.
                double testVal = nextVal + sweepTimeQuantizedMin;
                
                //Sometimes calculated result exceeds the converged value reserving 12 decimal digits, to avoid this happening, we can truncate to some digits.
                string testValString = testVal.ToString("F12", CultureInfo.InvariantCulture); //No funny char will happen with F12!
                // The F12 round trip rounds testVal to 12 decimal places, so binary residue cannot
                // lift it past an equal curVal.
                testVal = double.Parse(testValString, CultureInfo.InvariantCulture);

                if (testVal >= curVal)
                {
                    nextVal = CommonPPDSequence.NextVal(nextVal, resolution, CommonPPDSequence.sixPPD, dir);
                }
            }

            double retVal = GPSA.Rules.SweepTimeRule.CalcQuantizedSweepTime(nextVal, m_pts.Value, m_span.Value);

            return retVal;
        }
    }
}
