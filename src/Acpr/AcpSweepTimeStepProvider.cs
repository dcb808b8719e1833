/*
 * Provides step-key movement of sweep time along a six-points-per-decade sequence. It also holds
 * SweepTimeRule, which rounds sweep times up to multiples of a quantum of (points - 1) / 15E6
 * seconds. The step providers and the entry quantizer all quantize through CalcQuantizedSweepTime
 * using the current Sweep Points value.
 */
using System;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;
using BriroDor.Data;
using Keysight.SA.Data;


namespace BriroDor.Measurements.Acpr
{
    public class AcpSweepTimeStepProvider : INumericSequenceProvider, INumericSequenceProvider<double>, INumericStepProvider<double>, INumericStepProvider
	{
        IDataDictionary m_data;
        IIntParameter m_sweepPoints;

        public AcpSweepTimeStepProvider(IDataDictionary data)
		{
			m_data = data;
		}

		#region INumericStepProvider Members

        /// <summary>
        /// A stepCount of zero is treated as a step up, and only its sign is used, so each call
        /// moves one sequence entry.
        /// </summary>
        public double GetNextValue(double currentVal, int stepCount)
		{
            m_sweepPoints = m_data["Sweep Points"] as IIntParameter;
            if (m_sweepPoints == null)
                return currentVal;

            var stepDir = stepCount < 0 ? StepDirection.StepDown : StepDirection.StepUp;

            double nextVal = CommonPPDSequence.NextVal(currentVal, 0.001, CommonPPDSequence.sixPPD, stepDir);
            if(stepDir == StepDirection.StepDown)
            {
                // Quantizing raises a value by less than one quantum. If nextVal plus a quantum
                // already reaches currentVal, rounding could undo the downward step, so the value
                // moves one more entry down the sequence.
                double stqm = SweepTimeRule.GetSTQM(m_sweepPoints.Value);
                double tmpVal = nextVal + stqm;

                //6 PPD
                var tmpStr = tmpVal.ToString("F12", System.Globalization.CultureInfo.InvariantCulture);
                // Going through a 12-decimal string removes tiny floating-point residue before the
                // comparison.
                tmpVal = Double.Parse(tmpStr, System.Globalization.CultureInfo.InvariantCulture);
                if (tmpVal >= currentVal)
                    nextVal = CommonPPDSequence.NextVal(nextVal, 0.001, CommonPPDSequence.sixPPD, stepDir);
            }

		    double candidate = SweepTimeRule.CalcQuantizedSweepTime(nextVal, m_sweepPoints.Value);

			return candidate;
		}

        #endregion
	}

    public class SweepTimeRule
    {
        /// <summary>
        /// Example with pts 16: the quantum is 1 µs. A candidate of 2.5 µs gives val 2.5, intVal 2
        /// and delta 0.5, which exceeds the tolerance of 2E-7, so the result is raised to 3 µs. A
        /// candidate of 2 µs is kept.
        /// </summary>
        public static double CalcQuantizedSweepTime(double candidate, int pts)
        {
            var stqm = GetSTQM(pts);

            var val = candidate / stqm;
            int intVal = (int)val;
            double delta = val - intVal;
            // The allowed fraction grows with the multiple count. Values only barely above a whole
            // multiple are kept as entered rather than pushed up a full quantum.
            double tolerance = intVal / 1E7;// this is 7 digital after the decimal point

            double retVal;
            if (delta < tolerance)
            {
                retVal = candidate;
            }
            else
            {
                Int64 tmp = (Int64)(candidate / stqm);
                tmp++;
                retVal = tmp * stqm;
            }
            //6 PPD
            var tmpStr = retVal.ToString("F12",System.Globalization.CultureInfo.InvariantCulture);
            // The 12-decimal string round trip strips floating-point residue from the product of
            // tmp and stqm.
            retVal = Double.Parse(tmpStr, System.Globalization.CultureInfo.InvariantCulture);

            return retVal;
        }

        public static double GetSTQM(int pts)
        {
            // Math.Max keeps the quantum positive when pts is 0 or 1, giving 1/15E6 s in both
            // cases.
            return Math.Max(1, pts - 1) / 15E6;
        }
    }
}
