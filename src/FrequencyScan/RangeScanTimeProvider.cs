using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using BriroDor.InstInterfaces;
using DataInstrumentInterfaces = BriroDor.InstInterfaces.DataInstrumentInterfaces;
using BriroDor.Vsa.Interfaces;
using Keysight.SA.Data;

using BriroDor.GPSA.DistributedMeasurement;
using BriroDor.GPSA.Rules;
using Rules = BriroDor.GPSA.Rules;
using BriroDor.Strings;
using ExecutionVsaMessageableStates = BriroDor.GPSA.DistributedMeasurement.ExecutionVsaMessageableStates;

using Keysight.Ccl.Api.UI;


namespace BriroDor.Measurements.FrequencyScan
{
    [DesignerCategory("")]
    public class RangeScanTimeStepProvider : INumericStepProvider, INumericSequenceProvider
    {
        #region Private Members
        private double resolution;

        private IDataDictionary m_state;
        private int m_index;
        private IFrequencyParameter m_span;
        private IIntParameter m_pts;
        #endregion

        #region Constructor
        public RangeScanTimeStepProvider(int index, IDataDictionary state)
        {
            m_index = index;
            m_state = state;
            resolution = 0.001;
        }
        #endregion
        public RangeScanTimeStepProvider(int index, IDataDictionary state, IFrequencyParameter span, IIntParameter points)
            : this(index, state)
        {
            m_span = span;
            m_pts = points;
        }


        #region INumericAdjustmentProvider Methods

        //
        // Summary:
        //     Get the next step value of the given current value.
        //
        // Parameters:
        //   curVal:
        //     The current value.
        //
        //   stepCount:
        //     The number of steps. Positive is to increase the value, and negative is to
        //     decrease the value.
        //
        // Returns:
        //     The next value of current value.
        public double GetNextValue(double curVal, int stepCount)
        {
            // When the span was not passed in, span and points are read once from this range's
            // entry in the state arrays and kept for later calls.
            if (m_span == null)
            {
                m_span = this.m_state.SafeGet<IFrequencyParameterArray>(NameStrings.RangeSpan)[this.m_index];
                m_pts = this.m_state.SafeGet<IIntParameterArray>(NameStrings.RangeScanPoints)[this.m_index];
            }

            StepDirection sd;
            if (stepCount >= 0) 
            {
                sd = StepDirection.StepUp;
            }
            else 
            {
                sd = StepDirection.StepDown;
            }

            // Steps along the six-points-per-decade sequence at a 0.001 resolution; a zero step
            // count counts as a step up.
            double nextVal = (CommonPPDSequence.NextVal(curVal, resolution, CommonPPDSequence.sixPPD, sd));

            if (sd == StepDirection.StepDown)
            {
                // If we are decreasing check to see if the time if the current time + the STQM < the current time,
                // which indicates we have hit a rounding error, in which case, just jump an extra step

                double STQM = Rules.SweepTimeRule.GetSTQM(m_pts.Value);
                // Adding one quantum back to the candidate shows whether quantizing would round it
                // up to curVal again.
                double sweepTimePlusSTQM = nextVal + STQM;

                // round the value to 12 decimal places
                String sweepTimePlusSTQMStr = sweepTimePlusSTQM.ToString("F12");

                // Rounding to 12 places drops binary noise in the sum, so a value that is only a
                // hair below curVal still counts as equal.
                sweepTimePlusSTQM = double.Parse(sweepTimePlusSTQMStr);

                // The decrease would be undone by quantizing, so one more step down is taken
                // before the final snap.
                if (sweepTimePlusSTQM >= curVal)
                {
                    // we hit a rounding error, just take an extra increment to make sure we're in
                    nextVal = CommonPPDSequence.NextVal(nextVal, resolution, CommonPPDSequence.sixPPD, sd);
                }
            }


            // The result is always snapped to a sweep time that is valid for this range's points
            // and span.
            return Rules.SweepTimeRule.CalcQuantizedSweepTime(nextVal, m_pts.Value, m_span.Value);
        }

        #endregion
    } 

    [DesignerCategory("")]
    public class RangeScanTimeRpgProvider : INumericStepProvider
    {
        #region Private Constants
        private const double RPG_RAW_TICKS_PER_REV = 480.0;
        #endregion

        #region Private Data
        private IDataDictionary m_state;
        private int m_index;
        private IFrequencyParameter m_rangeSpan;
        private IIntParameter m_rangePoints;
        private ITimeParameter m_rangeScanTime;

        char[] nonzero;
        #endregion

        #region Constructor
        public RangeScanTimeRpgProvider(int index, IDataDictionary state)
        {
            m_index = index;
            m_state = state;
            nonzero = new char[] { '1', '2', '3', '4', '5', '6', '7', '8', '9' };
        }
        #endregion
        public RangeScanTimeRpgProvider(int index, IDataDictionary state, IFrequencyParameter rangeSpan, IIntParameter rangePoints, ITimeParameter rangeScanTime) : this(index, state)
        {
            m_rangeSpan = rangeSpan;
            m_rangePoints = rangePoints;
            m_rangeScanTime = rangeScanTime;
        }

        #region INumericAdjustmentProvider Methods

        /// <summary>
        /// Calculates the new range scan time based on the current value, and the number of rpg ticks.
        /// </summary>
        /// <param name="curVal"></param>
        /// <param name="rawTicks"></param>
        /// <returns></returns>
        public double GetNextValue(double curVal, int rawTicks)
        { 
            // When the span was not passed in, span, points and scan time are read once from this
            // range's entry in the state arrays and kept for later calls.
            if (m_rangeSpan == null)
            {
                m_rangeSpan = this.m_state.SafeGet<IFrequencyParameterArray>(NameStrings.RangeSpan)[this.m_index];
                m_rangePoints = this.m_state.SafeGet<IIntParameterArray>(NameStrings.RangeScanPoints)[this.m_index];
                m_rangeScanTime = this.m_state.SafeGet<ITimeParameterArray>(NameStrings.RangeScanTime)[this.m_index];
            }

            double PPR = m_rangeScanTime.RpgTicksPerRevolution;
            // Raw knob ticks are scaled to this parameter's ticks per revolution, so a full turn
            // of 480 raw ticks gives exactly PPR steps.
            double ticksTimesPPR = ((double)rawTicks / RPG_RAW_TICKS_PER_REV) * PPR;
            double span = m_rangeSpan.Value;

            string sCurVal = curVal.ToString("F12");
            //[min:].[00000]
            int indexNonZeroNumber = sCurVal.IndexOfAny(nonzero);
            int indexDecimal = sCurVal.IndexOf(".");

            // Decimal exponent of the leading significant digit of curVal, read from its fixed
            // 12-place text. For 0.0123 the first nonzero digit is two places right of the point,
            // giving -2; for 12.5 it is one place left of the point's neighbour, giving 1.
            int power = indexNonZeroNumber < indexDecimal ? indexDecimal - indexNonZeroNumber - 1 : indexDecimal - indexNonZeroNumber;
            // The step is one decade below the leading digit, or two decades below when the span
            // is zero, so 0.0123 steps by 0.001 normally and by 0.0001 at zero span.
            if (span == 0)
            {
                power -= 2;
            }
            else
            {
                power--;
            }
            double resolution = Math.Pow(10, power);
            // Never step finer than 1e-6, which also covers a current value of zero, where no
            // nonzero digit is found.
            resolution = Math.Max(resolution, 1e-6);

            double newValue = curVal + ticksTimesPPR * resolution;

            double newRange = Rules.SweepTimeRule.CalcQuantizedSweepTime(newValue, m_rangePoints.Value, span);

            // if the below check moves is past our bounds, and moving backwards, move by the resolution until we are somewhere valid


            if (rawTicks < 0 && newRange >= curVal - resolution && newRange != m_rangeScanTime.MinValue)
            {
                // means any step in the range scan time granularity would get less than the curVal
                // increment the ticksTimesPPR and then generate a new time.
                
                do
                {
                    // Doubles the step on each pass (r, 2r, 4r, ...) until quantizing yields a
                    // value strictly below curVal or reaches the minimum.
                    double temp = resolution;
                    resolution += temp;
                    newValue = curVal + ticksTimesPPR * resolution;
                    
                    newRange = Rules.SweepTimeRule.CalcQuantizedSweepTime(newValue, m_rangePoints.Value, span);

                } while (newRange != m_rangeScanTime.MinValue && newRange >= curVal);

            }

            return newRange;
        }

        #endregion

    }
}
