/*
 * Converts knob (RPG) ticks into a new per-point measurement time for one scan range. The span,
 * point-count and measurement-time parameters come either from the second constructor or, on first
 * use, from the shared state at this provider's index. Ticks become a fraction of a revolution,
 * scaled by the measurement-time parameter's ticks-per-revolution and by a power of ten taken from
 * the digit position of the current value. The per-point time is multiplied by (points − 1),
 * quantized through SweepTimeRule, and divided back. When turning down, the scale factor keeps
 * growing until quantization actually yields a smaller value or the minimum.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Keysight.SA.Data;
using BriroDor.GPSA.Rules;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using BriroDor.GPSA;
using BriroDor.Types;

namespace BriroDor.Measurements.FrequencyScan
{
    [DesignerCategory("")]
    public class RangeMeasTimeRpgProvider : INumericStepProvider, INumericStepProvider<double>
    {
        /// <summary>
        /// Divisor that turns raw knob ticks into revolutions before the per-revolution step is
        /// applied.
        /// </summary>
        private const double  RPG_RAW_TICKS_PER_REV = 480.0;
        IDataDictionary m_state;
        int m_index;

        IFrequencyParameter m_rangeSpan;
        IIntParameter       m_rangePoints;
        ITimeParameter      m_rangeMeasTime;

        /// <summary>
        /// Digits '1' to '9', used by IndexOfAny to find the first significant digit of the
        /// formatted current value.
        /// </summary>
        char[] nonzero;

        public RangeMeasTimeRpgProvider(int index, IDataDictionary state)
        {
            m_index = index;
            m_state = state;
            nonzero = new char[] { '1', '2', '3', '4', '5', '6', '7', '8', '9' };

        }

        /// <summary>
        /// Supplying the parameters here means GetNextValue skips the state lookup, because that
        /// lookup is guarded by m_rangeSpan being null.
        /// </summary>
        public RangeMeasTimeRpgProvider(int index, IDataDictionary state, IFrequencyParameter rangeSpan
            , IIntParameter rangePoints, ITimeParameter rangeMeasTime)
            : this(index, state)
        {
            m_rangeSpan = rangeSpan;
            m_rangePoints = rangePoints;
            m_rangeMeasTime = rangeMeasTime;
        }

        public double GetNextValue(double curVal, int rawTicks)
        {
 
            // Only m_rangeSpan is tested, so all three parameters are fetched together on the
            // first call and reused after that.
            if (m_rangeSpan == null)
            {
                m_rangeSpan = m_state.SafeGet<IFrequencyParameterArray>(NameStrings.RangeSpan)[this.m_index];
                m_rangePoints = m_state.SafeGet<IIntParameterArray>(NameStrings.RangeScanPoints)[this.m_index];
                m_rangeMeasTime = m_state.SafeGet<ITimeParameterArray>(NameStrings.RangeMeasTime)[this.m_index];
            }


            double RPG_STEP_SIZE = m_rangeMeasTime.RpgTicksPerRevolution;

            //determine scale factor of verticalKnob based on current Meas Time being set.
            double STcountVal = rawTicks / RPG_RAW_TICKS_PER_REV * RPG_STEP_SIZE;

            double span = m_rangeSpan.Value;
            // Count the integer digits in curVal
            String val = curVal.ToString("F12");
            int firstNonZeroIndex = val.IndexOfAny(nonzero);
            int integerIndex = val.IndexOf(".");
            // With "0.002500000000" the first nonzero digit (index 3) follows the point (index 1),
            // giving 1 − 3 = −2. With "25.000000000000" it is 2 − 0 − 1 = 1. If no digit is
            // nonzero, IndexOfAny returns −1 and the first branch applies.
            int integerDigits = (firstNonZeroIndex < integerIndex) ? integerIndex - firstNonZeroIndex - 1 : integerIndex - firstNonZeroIndex;

            if (span == 0.0)
            {
                // A zero span lowers the exponent one extra step, so each tick changes the value
                // by a tenth as much as with a nonzero span.
                integerDigits -= 2;
            }
            else
            {
                integerDigits--;
            }
            double myScaleFactor = Math.Pow(10, integerDigits);
            // The lower limit keeps the step from dropping below 1e-6 for very small current
            // values.
            myScaleFactor = Math.Max(myScaleFactor, 1e-6);

            //add step amount to get new sweep time raw number
            double ST_Raw_Num_Quant = curVal * (m_rangePoints.Value - 1) + STcountVal * myScaleFactor;

            //get the quantized sweep time
            double result = SweepTimeRule.CalcQuantizedSweepTime(ST_Raw_Num_Quant, m_rangePoints.Value, span) / (m_rangePoints.Value - 1);

            // We get back a value not equal to the original value by
            // scale factor; increment the scale factor and repeat.
            if (rawTicks < 0)
            {
                // STcountVal is negative here, so a larger factor means a larger decrement. The
                // loop runs only when the first quantized result stayed within one factor of
                // curVal and is not already at the minimum.
                if (result >= (curVal - myScaleFactor) && result != m_rangeMeasTime.MinValue )
                {
                    do
                    {
                        // normDigit takes the current factor, so each pass doubles it (1e-3, 2e-3,
                        // 4e-3…). The loop ends once the result falls below curVal or equals
                        // MinValue.
                        double normDigit = myScaleFactor;                                           // 20e-6: 20us = 10e-6 + 10e-6
                        myScaleFactor = myScaleFactor + normDigit;                                  // 30e-6
                        ST_Raw_Num_Quant = curVal * (m_rangePoints.Value - 1) + STcountVal * myScaleFactor;                        
                        result = SweepTimeRule.CalcQuantizedSweepTime(ST_Raw_Num_Quant, m_rangePoints.Value, span) / (m_rangePoints.Value - 1);
                    }
                    while (result != m_rangeMeasTime.MinValue && result >= curVal);
                }
            }

            return result;
        }
    }
}
