using System;
using Keysight.Ccl.Api.UI;
using BriroDor.Data;
using BriroDor.Instrument;
using BriroDor.Instrument.Shared;
using BriroDor.Measurements;
using BriroDor.Data;
using System.Globalization;
using BriroDor.GPSA.Rules;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Provider for Sweep Time during in-scope GMSK/PSK/QAM/OQPSK measurements
    /// </summary>
    public class SweepTimeRpgProvider : INumericStepProvider
    {
        IDataDictionary m_state;
        IFrequencyParameter m_span;
        IIntParameter m_pts;
        ITimeParameter m_time;
        private const double RPG_RAW_TICKS_PER_REV = 480.0;
        private char[] nonzero;
        
        public SweepTimeRpgProvider(IDataDictionary state)
        {
            m_state = state;
            // characters actually used in the double.ToString Method
            nonzero = new char[] { '1', '2', '3', '4', '5', '6', '7', '8', '9' };
        }

        public SweepTimeRpgProvider(IDataDictionary state, IFrequencyParameter span, IIntParameter points, ITimeParameter time) : this(state)
        {
            m_span = span;
            m_pts = points;
            m_time = time;
        }

        /// <summary>
        /// rawTicks is the raw knob count; it is scaled by 480 raw ticks per revolution and by the
        /// parameter's ticks per revolution.
        /// </summary>
        public double GetNextValue(double curVal, int rawTicks)    
        {
            if (m_span == null)
            {
                m_span = m_state.SafeGet<IFrequencyParameter>("Span");
                m_pts = m_state.SafeGet<IIntParameter>("Sweep Points");
                m_time = m_state.SafeGet<ITimeParameter>("Sweep Time");
            }
            double rpgTicks = m_time.RpgTicksPerRevolution;
            double ticks = (double)rawTicks / RPG_RAW_TICKS_PER_REV * rpgTicks;      // 480 RPG raw ticks per revolution
            double span = m_span.Value;

            // we need to the most significant digit that's not a zero.  calculating with Log gives problems at values close to 1.0
            string curStr = curVal.ToString("F12", CultureInfo.InvariantCulture);                                
            int firstPosition = curStr.IndexOfAny(nonzero);
            int dot = curStr.IndexOf(".");
            // Power is the decade of the leading digit, e.g. "0.002500000000": dot 1, first digit
            // 4, Power -3; "25.000000000000": dot 2, first 0, Power 1.
            int Power = firstPosition < dot ? dot - firstPosition - 1 : dot - firstPosition;

            // Zero span steps at one hundredth of the leading digit's decade, swept span at one
            // tenth; e.g. 0.0025 s gives 1e-5 and 1e-4.
            if (span == 0)            // zero span
            {
                Power -= 2;
            }
            else
            {
                Power -= 1;
            }
            double resolution = Math.Pow(10, Power);
            // Never finer than 1 µs.
            resolution = Math.Max(resolution, 1.0E-6);      // don't want to quantize any finer than the sweep time

            double tmpSweepTime = curVal + ((double)ticks * resolution);        // need to use rawTime so small increments get quantized correctly

            double retVal = SweepTimeRule.CalcQuantizedSweepTime(tmpSweepTime, m_pts.Value, span);

            // Need to decrease drastically when small
            if (rawTicks < 0) 	// going down
            {
                double MIN_ST = m_time.MinValue;
                // When stepping down does not drop at least one resolution below current and is
                // not yet at the minimum, the resolution is doubled until quantizing moves below
                // curVal or reaches the minimum.
                if (retVal >= curVal - resolution && retVal != m_time.MinValue)
                {
                    do
                    {
                        resolution += resolution;
                        tmpSweepTime = curVal + (double)ticks * resolution;
                        retVal = SweepTimeRule.CalcQuantizedSweepTime(tmpSweepTime, m_pts.Value, span);

                    } while (retVal != MIN_ST && retVal >= curVal);
                }
            }
            return retVal;
        }
    }
}
