namespace BriroDor.Measurements.VSA
{
    using System;

    using BriroDor.InstInterfaces;
    using BriroDor.Utils;
    using Keysight.Ccl.Api.UI;
    using Keysight.SA.Data;

    using Double = System.Double;

    public class PowerOfTwoStepProvider : VsaStepBase
    {
        public PowerOfTwoStepProvider()
        {
        }

        /// <summary>
        /// Only the sign of stepCount matters, so one call moves exactly one factor of two.
        /// </summary>
        public override double GetNextValue(double curVal, int stepCount)
        {
            if (stepCount < 0)
                return curVal / 2.0;
            else
                return curVal * 2.0;
        }
    }

    public class AdditiveStepProvider : VsaStepBase
    {
        private double _incr;

        public AdditiveStepProvider(double incr)
        {
            _incr = incr;
        }

        public override double GetNextValue(double curVal, int stepCount)
        {
            return curVal + stepCount * _incr;
        }
    }

    public class OneTwoFiveStepProvider : VsaStepBase
    {
        private double _resolution = 1.0;

        public OneTwoFiveStepProvider() { }
        public OneTwoFiveStepProvider(bool isRPG)
             : base(isRPG)
        {
        }
        public OneTwoFiveStepProvider(bool isRPG, double resolution)
         : base(isRPG)
        {
            // for data that is rounded to digits of precision
            _resolution = resolution;
        }

        /// <summary>
        /// Moves one position in the 1-2-5 sequence. The sign alone picks the direction, and
        /// resolution sets the rounding of the result.
        /// </summary>
        public override double GetNextValue(double curVal, int stepCount)
        {
            StepDirection dir = (StepDirection)(stepCount >= 0 ? 0 : 1);
            double newVal = CommonPPDSequence.NextVal(curVal, _resolution, CommonPPDSequence.threePPD, dir);
            return newVal;
        }
    }

    public class OneThreeTenStepProvider : VsaStepBase
    {
        private double _resolution = 1.0;

        public OneThreeTenStepProvider(bool isRPG)
             : base(isRPG)
        {
        }
        public OneThreeTenStepProvider(bool isRPG, double resolution)
         : base(isRPG)
        {
            // for data that is rounded to digits of precision
            _resolution = resolution;
        }

        /// <summary>
        /// Like the 1-2-5 provider, but uses a sequence with two points per decade.
        /// </summary>
        public override double GetNextValue(double curVal, int stepCount)
        {
            StepDirection dir = (StepDirection)(stepCount >= 0 ? 0 : 1);
            double newVal = CommonPPDSequence.NextVal(curVal, _resolution, CommonPPDSequence.twoPPD, dir);
            return newVal;
        }
    }

    public class XRefStepProvider : VsaStepBase
    {
        private int _iTrc;

        public XRefStepProvider(int iTrc, bool isRpg)
             : base(isRpg)
        {
            _iTrc = iTrc;
        }

        /// <summary>
        /// X Reference value.
        /// Units are defined by trace 'Math/Format' 'Format'. 
        /// These unit can be changed while in single step, so always check it.
        /// For Units with units of 'Integral Datum Point' and '
        /// Integral Free Format' the value is stepped by 1 for Rpg steps and by 10 otherwise.
        /// For other units, the resulted value is computed as 1 tenth of X Width value divided 
        /// by the number of Axes divisions (10 for SA).
        /// For Rpg step, the calculated step value is additionally divided by 10.
        /// </summary>

        public override double GetNextValue(double curVal, int stepCount)
        {
            var xWidth = DataDictionary[MeasUtil.KeyArray(NameStringTrace.XWidth, _iTrc)]
                as IDoubleParameter;

            // Integral units such as data points step by whole counts, 1 per tick and 10 per key.
            if (MeasUtil.IsIntegralUnit(xWidth.FormattedValueSuffix))
            {
                return curVal + stepCount * (IsRPG ? 1 : 10);
            }

            // Otherwise a key step is a tenth of the x width, and a knob tick is a tenth of that.
            double incrStep  = xWidth.Value / 10.0;

            double newVal = curVal + (stepCount * incrStep) / (IsRPG ? 10 : 1);

            return newVal;
        }
    }

    public class XWidthStepProvider : DecadeStepProvider
    {
        private int _iTrc;

        /// <summary>
        /// Decade steps with scale 100 for the knob or 10 for keys, so a knob tick is one tenth of
        /// a key step.
        /// </summary>
        public XWidthStepProvider(int iTrc, bool isRpg)
            : base(isRpg ? 100 : 10, isRpg)
        {
            _iTrc = iTrc;
        }

        public override double GetNextValue(double curVal, int stepCount)
        {
            var xWidth = DataDictionary[MeasUtil.KeyArray(NameStringTrace.XWidth, _iTrc)]
                as IDoubleParameter;
        
            if (MeasUtil.IsIntegralUnit(xWidth.FormattedValueSuffix))
            {
                return curVal + stepCount*(IsRPG ? 1 : 10);
            }
        
            return base.GetNextValue(curVal, stepCount);
        }
    }

    public class PhaseStepProvider : VsaStepBase
    {
        private double _scale;
        private int _iTrc;
        public PhaseStepProvider(int iTrc, double scale)
        {
            _scale = scale;
            _iTrc = iTrc;
        }

        public override double GetNextValue(double curVal, int stepCount)
        {
            // With no traces loaded this returns 0 rather than keeping the current value.
            if (VsaMeasurement.Traces == null)
                return 0;

            // width of x axis
            double xrange = VsaMeasurement.Traces[_iTrc].XAxisRight - 
                            VsaMeasurement.Traces[_iTrc].XAxisLeft;

            double incrStep  = xrange / 10.0;

            double newVal = curVal + (stepCount * incrStep) / _scale;

            return newVal;
        }
    }

    public class YPerDivStepProvider : VsaStepBase
    {
        private double _scale;
        public YPerDivStepProvider(double scale)
        {
            _scale = scale;
        }

        /// <summary>
        /// Decade-sized steps of 10^(floor(log10|v|)+1)/scale. For example, with scale 10, 0.5
        /// steps by 0.1. The result is floored at 1e-15 so a linear scale never reaches zero or
        /// goes negative.
        /// </summary>
        public override double GetNextValue(double curVal, int stepCount)
        {
            const double INCR_DEFAULT = 0.1;
            const double MINVALUE = 1.0e-15;

            double pow = Math.Floor(Math.Log10(Math.Abs(curVal)));
            double incr = Math.Pow(10.0, pow + 1.0) / _scale;

            if (incr == 0.0)
                incr = INCR_DEFAULT;

            curVal += stepCount * incr;

            //Traces format can be both dB or linear.  Capping a linear to a min.                
            if (curVal < MINVALUE)
                curVal = MINVALUE;

            return curVal;
        }
    }

    public class YLogRatioStepProvider : VsaStepBase
    {
        private double _scale;
        public YLogRatioStepProvider(double scale)
        {
            _scale = scale;
        }

        /// <summary>
        /// Snaps to the next value in the 1, 2, 5 sequence, up or down. For example, 3 goes up to 5
        /// and down to 2, and 2.5 goes down to 2. For negative values the direction is flipped, and
        /// the result keeps the sign.
        /// </summary>
        public override double GetNextValue(double curVal, int stepCount)
        {
            double absVal = Math.Abs(curVal);

            double exp = Math.Floor(Math.Log10(absVal));     // determine order of magnitude
            double newVal = Math.Pow(10.0, exp);
            int n = (int)(absVal / newVal);    // the first decimal digit

            if (curVal < 0)
            {
                stepCount *= -1;
            }

            if (stepCount > 0)        // new value is greater
            {
                if (n >= 5)
                {
                    newVal *= 10.0;
                }
                else if (n >= 2)
                {
                    newVal *= 5.0;
                }
                else if (n > 0)
                {
                    newVal *= 2.0;
                }
                else
                {
                    // This branch is reached only when the leading digit is 0, which happens for a
                    // zero or non-finite value. It restarts the value at 1.
                    newVal = 1; 
                } 
            }
            else        // Smaller
            {
                if (n >= 5 && absVal > 5.0 * newVal)
                {
                    newVal *= 5.0;
                }
                else if (n >= 2 && absVal > 2.0 * newVal)
                {
                    newVal *= 2.0;
                }
                else if (n >= 1 && absVal > newVal)
                {
                    newVal *= 1.0;
                }
                else
                {
                    newVal /= 2.0;
                }
            }
            //Traces format can be both dB or linear. Otherwise you'd want to cap the min.
            return (curVal < 0) ? -newVal : newVal;
        }
    }

    public class YRefStepProvider : VsaStepBase
    {
        private double _scale;
        private int _iTrc;

        public YRefStepProvider(int iTrc, double scale)
        {
            _scale = scale;
            _iTrc = iTrc;
        }

        public override double GetNextValue(double curVal, int stepCount)
        {
            if (VsaMeasurement.Traces == null)
                return 0;

            ITraceView traceView = VsaMeasurement.Traces[_iTrc];
            // Each step moves the reference by one y division, divided by scale.
            double newVal = curVal + (stepCount * traceView.YPerDiv) / _scale;

            return newVal;
        }
    }
}
