/*
 * Quantizes a requested sweep time with SweepTimeRule.CalcQuantizedSweepTime, using the current
 * sweep point count and span. Span and points may be passed to the constructor. If they are not,
 * they are read from the state dictionary under "Span" and "Sweep Points" on the first call and
 * kept. The constructor that also takes a maximum and minimum switches to the overload that
 * receives those limits.
 */
using Keysight.Ccl.Api.UI;

using BriroDor.Data;
using BriroDor.Instrument;
using BriroDor.Graph;
using Keysight.SA.Measurements;
using Keysight.SA.Data;
using Keysight.SA.Graph;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
    //----------------------------------------------------------------------------
    // Provider for Sweep Time during in-scope GMSK/PSK/QAM/OQPSK measurements
    //----------------------------------------------------------------------------
    public class SweepTimeSetProvider : INumericQuantizationProvider
    {
        IDataDictionary m_state;
        IFrequencyParameter m_span;
        IIntParameter m_pts;
        double m_sweepTimeMaxValue;
        double m_sweepTimeMinValue;
        /// <summary>
        /// True only when the constructor with explicit limits was used; otherwise the two limit
        /// fields stay zero and are not passed.
        /// </summary>
        bool m_checkMinMax;

        public SweepTimeSetProvider(IDataDictionary state)
        {
            m_state = state;
            m_checkMinMax = false;
        }

        public SweepTimeSetProvider(IDataDictionary state, IFrequencyParameter span, IIntParameter points): this(state)
        {
            m_span = span;
            m_pts = points;
            m_checkMinMax = false;		
		}

        public SweepTimeSetProvider(IDataDictionary state, IFrequencyParameter span, IIntParameter points, double sweepTimeMaxValue, double sweepTimeMinValue): this(state)
		{
			m_span = span;
			m_pts = points;
			m_sweepTimeMaxValue = sweepTimeMaxValue;
			m_sweepTimeMinValue = sweepTimeMinValue;
            m_checkMinMax = true;		
		}

        public double AdjustValue(double candidate)
        {
            // A null span means none was supplied, so span and points are fetched together here
            // and reused on later calls.
            if (m_span == null)
            {
                m_span = m_state.SafeGet<IFrequencyParameter>("Span");
                m_pts = m_state.SafeGet<IIntParameter>("Sweep Points");
            }

            double retVal;
            if (m_checkMinMax)
            {
                retVal = GPSA.Rules.SweepTimeRule.CalcQuantizedSweepTime(candidate, m_pts.Value, m_span.Value, m_sweepTimeMaxValue, m_sweepTimeMinValue);
            }
            else
            {
                retVal = GPSA.Rules.SweepTimeRule.CalcQuantizedSweepTime(candidate, m_pts.Value, m_span.Value);
            }
            return retVal;
        }
    }
}
