/*
 * Turns knob rotation into a new SEM sweep time. It sizes the step from the position of the
 * current value's leading digit and scales it by the raw tick count. It then snaps the result to a
 * legal sweep time through SweepTimeRule, using the sweep point count and a frequency extent
 * computed from the offset parameters. When turning down, it widens the step until the snapped
 * value falls below the current one or reaches the parameter minimum. All parameters are held by
 * reference and read at each call.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Keysight.Ccl.Api.UI;
using BriroDor.GPSA.Rules;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Sem
{
    [DesignerCategory("")]
    public class SemSweepTimeRpgProvider : INumericStepProvider
    {
        /// <summary>
        /// Raw ticks in one full knob revolution; a callback's tick count divided by this gives the
        /// fraction of a turn.
        /// </summary>
        private const double RPG_RAW_TICKS_PER_REV = 480.0;
        /// <summary>
        /// IIntParameter pts
        /// </summary>
        private IIntParameter m_pts; //this is a reference to what's in the Dictionary
        /// <summary>
        /// ITimeParameter time
        /// </summary>
        private ITimeParameter m_time; //this is a reference to what's in the Dictionary
        private IFrequencyParameter m_offsetStartFrequency;
        private IFrequencyParameter m_offsetStopFrequency; 
        private IIntParameter m_offsetMeasBw;
        private IFrequencyParameter m_offsetResolutionBw;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="points">IIntParameter points</param>
        /// <param name="time">ITimeParameter time</param>
        public SemSweepTimeRpgProvider(
            IIntParameter points,
            ITimeParameter time,
            IFrequencyParameter offsetStartFrequency,
            IFrequencyParameter offsetStopFrequency,
            IIntParameter offsetMeasBw,
            IFrequencyParameter offsetResolutionBw)
        {
            m_pts = points;
            m_time = time;
            m_offsetStartFrequency = offsetStartFrequency;
            m_offsetStopFrequency = offsetStopFrequency;
            m_offsetMeasBw = offsetMeasBw;
            m_offsetResolutionBw = offsetResolutionBw;
        }

        private readonly char[] nonzero = new char[]
              {'1', '2', '3', '4', '5', '6', '7', '8', '9'};

        /// <inheritdoc />
        public double GetNextValue(double curVal, int rawTicks)
        {
            // this is a "delta"-type knob; there are 480 raw ticks/rev

            double millisPerRev = m_time.RpgTicksPerRevolution;
            // takes into account direction
            double millisPerCallback = (rawTicks / RPG_RAW_TICKS_PER_REV) * millisPerRev;

            // Offset stop minus start plus (meas bandwidth - 1) times resolution bandwidth, for
            // example 4 MHz - 1 MHz + (3 - 1) x 30 kHz = 3.06 MHz. A zero extent selects a finer
            // step below.
            double lowestOffset = m_offsetStopFrequency.Value - m_offsetStartFrequency.Value +
                                    (m_offsetMeasBw.Value - 1) * m_offsetResolutionBw.Value;

            // determine if cursor is on MSB - need to examine whole number only
            string curValStr = curVal.ToString("F12", CultureInfo.InvariantCulture);

            // F12 with invariant culture fixes twelve decimals and a '.' separator. For 12.5 the
            // first nonzero digit is at index 0 and the dot at 2, giving place 1 (tens). For 0.005
            // they are at 4 and 1, giving place -3.
            int firstNonZero = curValStr.IndexOfAny(nonzero);
            int dotIndex = curValStr.IndexOf(".");

            int placeValue = firstNonZero < dotIndex ? (dotIndex-firstNonZero-1) : dotIndex-firstNonZero;

            // The step is two decades below the leading digit when the extent is zero and one
            // decade below otherwise. For example, 0.05 with a nonzero extent gives place -2, then
            // -3, so a step of 0.001.
            if (lowestOffset == 0)

            {
                placeValue = placeValue - 2;
            }

            else
            {
                placeValue = placeValue - 1;
            }


            double msbOrder = System.Math.Pow(10, placeValue);
            
            //the minimum increment will be 1us
            msbOrder = System.Math.Max(msbOrder, 1e-6);
            // millisPerCallback carries the sign of rawTicks, so a negative count moves the value
            // down by that fraction of a turn times the step.
            double absChange = curVal + (millisPerCallback * msbOrder);
            double sweepTime = SweepTimeRule.CalcQuantizedSweepTime(absChange, m_pts.Value, lowestOffset);

            // If the snapped value has not dropped by at least one full step and is not already
            // the minimum, the step doubles on each pass (0.001, 0.002, 0.004 ...). This continues
            // until the snapped result falls below curVal or equals the minimum.
            if (rawTicks < 0)
            {
                if (sweepTime >= curVal - msbOrder)
                {
                    if (sweepTime != m_time.MinValue)
                    {
                        do
                        {
                            double incrIt = msbOrder;
                            msbOrder = msbOrder + incrIt;
                            absChange = curVal + (millisPerCallback * msbOrder);
                            sweepTime = SweepTimeRule.CalcQuantizedSweepTime(absChange, m_pts.Value, lowestOffset);
                        }
                        while ((sweepTime != m_time.MinValue) && ( sweepTime >= curVal));
                    }
                }
            }

            return sweepTime;
        }
    }
}
