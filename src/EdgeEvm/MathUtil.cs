using System;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.EdgeEvm
{
    /// <summary>
    /// Math Utility class for new RIserver.
    /// </summary>
    public class MathUtil
    {
        /// <summary>
        /// Get maximum value from double array.
        /// </summary>
        /// <param name="inputVector">double array.</param>
        /// <returns>maximum value in the double array.</returns>
        public static double GetMaximum(double[] inputVector)
        {
            // Starting from double.MinValue means an empty array returns double.MinValue, not
            // zero; callers have to treat that result as "no data".
            double maxVal = double.MinValue;
            for (int i = 0, size = inputVector.Length; i < size; i++)
            {
                // Math.Max returns NaN when either argument is NaN, so one NaN element makes the
                // whole result NaN.
                maxVal = Math.Max(maxVal, inputVector[i]);
            }

            return maxVal;
        }

        /// <summary>
        /// Get minimum value from double array.
        /// </summary>
        /// <param name="inputVector">double array.</param>
        /// <returns>minimum value in the double array.</returns>
        public static double GetMinimum(double[] inputVector)
        {
            // An empty array returns double.MaxValue.
            double minVal = double.MaxValue;
            for (int i = 0, size = inputVector.Length; i < size; i++)
            {
                minVal = Math.Min(minVal, inputVector[i]);
            }

            return minVal;
        }

        /// <summary>
        /// Get maximum absolute value from double array.
        /// </summary>
        /// <param name="inputVector">double array.</param>
        /// <returns>max(abs(inputVector)).</returns>
        public static double GetAbsMaximum(double[] inputVector)
        {
            // Starting at 0 is safe because absolute values are never negative; an empty array
            // returns 0.
            double maxVal = 0;
            for (int i = 0, size = inputVector.Length; i < size; i++)
            {
                maxVal = Math.Max(maxVal, Math.Abs(inputVector[i]));
            }

            return maxVal;
        }

        /// <summary>
        /// Get minimum absolute value from double array.
        /// </summary>
        /// <param name="inputVector">double array.</param>
        /// <returns>min(abs(inputVector)).</returns>
        public static double GetAbsMinimum(double[] inputVector)
        {
            // An empty array returns double.MaxValue, not 0.
            double minVal = double.MaxValue;
            for (int i = 0, size = inputVector.Length; i < size; i++)
            {
                minVal = Math.Min(minVal, Math.Abs(inputVector[i]));
            }

            return minVal;
        }

        /// <summary>
        /// Get maximum value from ListValue.
        /// </summary>
        /// <param name="listValueTrace">ListValue trace.</param>
        /// <returns>maximum value in the ListValue.</returns>
        public static double GetMaximumOnListValue(ListValue listValueTrace)
        {
            double maxVal = double.MinValue;
            for (int i = 0, size = listValueTrace.Length; i < size; i++)
            {
                maxVal = Math.Max(maxVal, Convert.ToDouble(listValueTrace[i]));
            }

            return maxVal;
        }

        /// <summary>
        /// Get minimum value from ListValue.
        /// </summary>
        /// <param name="listValueTrace">ListValue trace.</param>
        /// <returns>minimum value in the ListValue.</returns>
        public static double GetMinimumOnListValue(ListValue listValueTrace)
        {
            double minVal = double.MaxValue;
            for (int i = 0, size = listValueTrace.Length; i < size; i++)
            {
                minVal = Math.Min(minVal, Convert.ToDouble(listValueTrace[i]));
            }

            return minVal;
        }

        /// <summary>
        /// Get maximum absolute value from ListValue.
        /// </summary>
        /// <param name="listValueTrace">ListValue trace.</param>
        /// <returns>max(abs(inputVector)) in the ListValue.</returns>
        public static double GetAbsMaximumOnListValue(ListValue listValueTrace)
        {
            double maxVal = 0;
            for (int i = 0, size = listValueTrace.Length; i < size; i++)
            {
                maxVal = Math.Max(maxVal, Math.Abs(Convert.ToDouble(listValueTrace[i])));
            }

            return maxVal;
        }

        /// <summary>
        /// Get minimum absolute value from ListValue.
        /// </summary>
        /// <param name="listValueTrace">ListValue trace.</param>
        /// <returns>min(abs(inputVector)) in the ListValue.</returns>
        public static double GetAbsMinimumOnListValue(ListValue listValueTrace)
        {
            double minVal = double.MaxValue;
            for (int i = 0, size = listValueTrace.Length; i < size; i++)
            {
                minVal = Math.Min(minVal, Math.Abs(Convert.ToDouble(listValueTrace[i])));
            }

            return minVal;
        }

        /// <summary>
        /// We calculate the integer part (floor) of the log2 of the suggested average length.
        /// </summary>
        /// <param name="intValue">Input value.</param>
        /// <returns>the integer part of log2, limited to 30.</returns>
        public static int CalcIntLog2(int intValue)
        {
            // Setting maxBit to 30 to save computation time
            int maxBit = 30;
            int intLog = 0;

            // The result is capped at 30, which covers every positive int, because int.MaxValue is
            // below 2^31.
            for (; intLog < maxBit; intLog++)
            {
                intValue = intValue >> 1;
                if (intValue <= 0)
                {
                    break;
                }
            }

            return intLog;
        }

        /// <summary>
        /// Clip input as 0 if its negative.
        /// </summary>
        /// <param name="inValue">Input value.</param>
        /// <returns>max(inValue,0).</returns>
        public static double ClipAsPositive(double inValue)
        {
            if (inValue < 0)
            {
                return 0;
            }

            return inValue;
        }
        /// <summary>
        /// Return maximum absolute magnitude of complex vector.
        /// </summary>
        /// <param name="realVector">The real part of the vector.</param>
        /// <param name="imagVector">The imaginary part of the vector.</param>
        /// <returns> Max(Abs(vector)). </returns>
        public static double GetMaxMagnitude(double[] realVector, double[] imagVector)
        {
            // Only the shared prefix of the two arrays is scanned; any extra elements in the
            // longer array are ignored.
            int minLength = Math.Min(realVector.Length, imagVector.Length);
            // If either array is empty, this returns double.MinValue instead of a magnitude.
            double maxVal = double.MinValue;

            for (int i = 0; i < minLength; i++)
            {
                double magnitude = Math.Sqrt((realVector[i] * realVector[i]) +
                                             (imagVector[i] * imagVector[i]));

                if (maxVal < magnitude)
                {
                    maxVal = magnitude;
                }
            }

            return maxVal;
        }

        /// <summary>
        /// Normalize complex vector to the reference magnitude.
        /// </summary>
        /// <param name="refMag">The reference magnitude.</param>
        /// <param name="realVector">The real part of the vector.</param>
        /// <param name="imagVector">The imaginary part of the vector.</param>
        public static void NormalizeVector(double refMag, double[] realVector, double[] imagVector)
        {
            int minLength = Math.Min(realVector.Length, imagVector.Length);

            // A zero reference magnitude leaves the vectors unchanged instead of dividing by zero.
            if (refMag == 0.0)
            {
                return;
            }

            // The arrays are scaled in place, so the caller's data is overwritten.
            for (int i = 0; i < minLength; i++)
            {
                realVector[i] /= refMag;
                imagVector[i] /= refMag;
            }
        }
    }
}
