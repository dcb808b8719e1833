/*
 * Turns knob ticks into a new sweep time. The step size follows the magnitude of the current
 * value, one decade below its leading digit and never less than 1 µs. The result is then quantized
 * with SweepTimeRule for the current Sweep Points.
 */
using System;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;
using BriroDor.Data;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Acpr
{
	public class AcpSweepTimeRpgProvider: INumericStepProvider, INumericStepProvider<double>
	{
        IDataDictionary m_data;
        IIntParameter m_sweepPoints;

		public AcpSweepTimeRpgProvider(IDataDictionary data)
		{
			m_data = data;
		}

		#region INumericStepProvider Members

		public double GetNextValue(double currentVal, int rawTicks)
		{
            // Sweep Points is looked up again on every call. If it is missing, the value is
            // returned unchanged.
            m_sweepPoints = m_data["Sweep Points"] as IIntParameter;
            if (m_sweepPoints == null)
                return currentVal;

            string stringCandidate = currentVal.ToString("F12", System.Globalization.CultureInfo.InvariantCulture);// 12 digital after the decimal
            int indexOfNonZero = stringCandidate.IndexOfAny(nonzero);// find the first digital number which is > 0

            int indexOfDecimal = stringCandidate.IndexOf("."); // find the spot of the decimal point
            // distance ends up one power of ten below the leading nonzero digit. Example: 0.0035
            // formats as "0.003500000000", the digit 3 is at index 4 and the point is at index 1,
            // so distance is -3 and then -4, giving delta 1E-4. For 25 it gives delta 1. A zero
            // value has no nonzero digit, so the index is -1 and delta is 1.
            int distance = indexOfNonZero < indexOfDecimal ? indexOfDecimal - indexOfNonZero - 1 : indexOfDecimal - indexOfNonZero;
            distance--;

            double delta = Math.Pow(10, distance);
            //Make sure the step width >= 1us. Some tests expect that
            delta = Math.Max(delta, 1E-6);
            double candidate = currentVal + rawTicks* delta;

            double newCandidate = SweepTimeRule.CalcQuantizedSweepTime(candidate, m_sweepPoints.Value);
            // Quantization only rounds up, so a downward step can land back at or above the start
            // value. The loop subtracts further steps until the quantized result falls below
            // currentVal or the candidate reaches zero.
            while (rawTicks < 0 && newCandidate >= currentVal && candidate > 0)
            {
                candidate += rawTicks * delta;
                newCandidate = SweepTimeRule.CalcQuantizedSweepTime(candidate, m_sweepPoints.Value);
            }
            return newCandidate;
		}

        private static readonly char[] nonzero = new char[] { '1', '2', '3', '4', '5',
                                                              '6', '7', '8', '9'
        };

		#endregion
	}
}
