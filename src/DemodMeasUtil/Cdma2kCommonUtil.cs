using System;
using BriroDor.Graph;
using TraceData = System.Collections.Generic.IList<double>;
using FloatTraceData = System.Collections.Generic.IList<float>;
using IntTraceData = System.Collections.Generic.IList<int>;
using ShortTraceData = System.Collections.Generic.IList<short>;

using BriroDor.Measurements;

using Agilent.Common.MemoryManager;

namespace BriroDor.Measurements.DemodMeasUtil
{
    /// <summary>
    /// Utility class for utility functions for CDMA modulation modes.
    /// </summary>
    public class Cdma2kCommonUtil
    {
        public Cdma2kCommonUtil()
        {
        }

        /// <summary>
        /// Get maximum absolute value from a vector
        /// </summary>
        /// <param name="inputVector"></param>
        /// <returns></returns>
        public static float GetAbsMaximum(SpannedArray<float> inputVector)
        {
            // Starting at 0 means an empty vector returns 0, and the result is never negative.
            double result = 0;
            for (int index = 0, vectorLength = inputVector.Length; index < vectorLength; index++)
            {
                result = Math.Max(result, Math.Abs(inputVector[index]));
            }
            return (float)result;
        }

        /// <summary>
        /// Get the max value in a Array segment
        /// </summary>
        /// <param name="arrayTrace"></param>
        /// <returns></returns>
        public static double GetMaximumOnArraySegment(ArraySegmentEx<float> arrayTrace)
        {
            // An empty segment returns float.MinValue, which callers must treat as "no data"
            // rather than a real peak.
            float result = float.MinValue;
            for (int index = 0, length = arrayTrace.Length; index < length; index++)
            {
                result = Math.Max(result, arrayTrace[index]);
            }
            return result;
        }

        /// <summary>
        /// Get the min value on a Array segment.
        /// </summary>
        /// <param name="arrayTrace"></param>
        /// <returns></returns>
        public static double GetMinimumOnArraySegment(ArraySegmentEx<float> arrayTrace)
        {
            // An empty segment returns float.MaxValue.
            float result = float.MaxValue;
            for (int index = 0, length = arrayTrace.Length; index < length; index++)
            {
                result = Math.Min(result, arrayTrace[index]);
            }
            return result;
        }

        /// <summary>
        /// Get the max absolute value from an array segment
        /// </summary>
        /// <param name="arrayTrace"></param>
        /// <returns></returns>
        public static double GetAbsMaximumOnArraySegment(ArraySegmentEx<float> arrayTrace)
        {
            float result = 0;
            for (int index = 0, length = arrayTrace.Length; index < length; index++)
            {
                result = Math.Max(result, Math.Abs(arrayTrace[index]));
            }
            return result;
        }

        /// <summary>
        /// Get the Minimum absolute value from an array segment
        /// </summary>
        /// <param name="arrayTrace"></param>
        /// <returns></returns>
        public static double GetAbsMinimumOnArraySegment(ArraySegmentEx<float> arrayTrace)
        {
            // An empty segment returns float.MaxValue, not 0.
            float result = float.MaxValue;
            for (int index = 0, length = arrayTrace.Length; index < length; index++)
            {
                result = Math.Min(result, Math.Abs(arrayTrace[index]));
            }
            return result;
        }

        /// <summary>
        /// Clip the input value as 0 if it's a negative number.
        /// </summary>
        /// <param name="inValue"></param>
        /// <returns></returns>
        public static double ClipAsPositive(double inValue)
        {
            if (inValue < 0)
            {
                return 0;
            }
            return inValue;
        }

        /// <summary>
        /// Calculate the composite integer index 2^N=intValue
        /// </summary>
        /// <param name="intValue"></param>
        /// <returns></returns>
        private static Int32 CalcIntLog2(Int32 intValue)
        {
            const Int32 MaxIteration = 30; // At most we have 30-bit number
            Int32 index;
            for (index = 0; index < MaxIteration; index++)
            {
                // Counts how many right shifts it takes to reach zero, which is floor(log2) for
                // positive inputs: 256 -> 8, 16 -> 4, 1 -> 0, 300 -> 8. Zero or negative input
                // returns 0.
                intValue >>= 1;
                if (intValue <= 0)
                {
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Get Symbol Width based on the code level (4-->16, 5 --> 32).
        /// </summary>
        /// <param name="codeLevel"></param>
        /// <returns></returns>
        public static int GetChipsPerSymbolByCodeLevel(int codeLevel)
        {
            int symbolWidth;

            // Chips per symbol equal 2^codeLevel for levels 1 to 9; any other level, including 0,
            // falls back to 256, the same as level 8.
            if (codeLevel == 1)
            {
                symbolWidth = 2;
            }
            else if (codeLevel == 2)
            {
                symbolWidth = 4;
            }
            else if (codeLevel == 3)
            {
                symbolWidth = 8;
            }
            else if (codeLevel == 4)
            {
                symbolWidth = 16;
            }
            else if (codeLevel == 5)
            {
                symbolWidth = 32;
            }
            else if (codeLevel == 6)
            {
                symbolWidth = 64;
            }
            else if (codeLevel == 7)
            {
                symbolWidth = 128;
            }
            else if (codeLevel == 8)
            {
                symbolWidth = 256;
            }
            else if (codeLevel == 9)
            {
                symbolWidth = 512;
            }
            else
            {
                //default value
                symbolWidth = 256;
            }
            return symbolWidth;
        }

        /// <summary>
        /// Calculate the value to distinguish between bars to show Power vs code
        /// </summary>
        /// <param name="maxCodeLevel"></param>
        /// <param name="symbolWidth"></param>
        /// <returns></returns>
        public static short CalcBarValue(int maxCodeLevel, int symbolWidth)
        {
            //all bars will add to max code level to distinguish between them.
            short barValue = (short)(maxCodeLevel - CalcIntLog2(symbolWidth));

            return barValue;
        }

        /// <summary>
        /// Set text, for showing on UI.
        /// </summary>
        /// <param name="tx"></param>
        /// <param name="text"></param>
        public static void SetTextDisplayString(TextDisplay tx, string text)
        {
            // External format makes the display show FormatedString verbatim instead of formatting
            // Value.
            tx.UseExternalFormat = true;
            tx.FormatedString = text;
        }

        /// <summary>
        /// Set double value to text display, for showing on UI.
        /// </summary>
        /// <param name="tx"></param>
        /// <param name="txValue"></param>
        /// <param name="format"></param>
        public static void SetTextDisplayDoubleValue(TextDisplay tx, double txValue, string format)
        {
            // Values at or below -999 are treated as "no result" and shown as "---" instead of a
            // number; a NaN also fails this test and shows "---".
            if (txValue > -999)
            {
                tx.UseExternalFormat = false;
                tx.FormatType = format;
                tx.Value = (double)txValue;
            }
            else
            {
                tx.UseExternalFormat = true;
                tx.FormatedString = "---";
            }
        }

        /// <summary>
        /// Set integer value to text display, for showing on UI.
        /// </summary>
        /// <param name="tx"></param>
        /// <param name="txValue"></param>
        public static void SetTextDisplayIntValue(TextDisplay tx, int txValue)
        {
            if (txValue > -999)
            {
                tx.UseExternalFormat = false;
                tx.Value = (double)txValue;
            }
            else
            {
                tx.UseExternalFormat = true;
                tx.FormatedString = "---";
            }
        }


        /// <summary>
        /// Get Maximum Magnitude between IQ vectors.
        /// </summary>
        /// <param name="realVector"></param>
        /// <param name="imagVector"></param>
        /// <returns></returns>
        public static float GetMaxMagnitude(SpannedArray<float> realVector, SpannedArray<float> imagVector)
        {
            int magLength = Math.Min(realVector.Length, imagVector.Length);
            float magMax = float.MinValue;
            float value;

            for (int index = 0; index < magLength; index++)
            {
                value = (float)Math.Sqrt(realVector[index] * realVector[index] + imagVector[index] * imagVector[index]);
                if (magMax < value)
                {
                    magMax = value;
                }
            }
            return magMax;
        }

        /// <summary>
        /// Normalize Two Vectors.
        /// </summary>
        /// <param name="refMag"></param>
        /// <param name="realVector"></param>
        /// <param name="imagVector"></param>
        public static void NormalizeVector(float refMag, SpannedArray<float> realVector,
                                        SpannedArray<float> imagVector)
        {
            int magLength = Math.Min(realVector.Length, imagVector.Length);
            // A zero reference would turn every sample into NaN or infinity, so the vectors are
            // left unchanged instead.
            if (refMag == 0)  // No action could be done.
            {
                return;
            }

            for (int index = 0; index < magLength; index++)
            {
                realVector[index] /= refMag;
                imagVector[index] /= refMag;
            }
        }


        /// <summary>
        /// Allocate necessary space in the array if its length is not correct or it is a null array.
        /// </summary>
        /// <param name="original"></param>
        /// <param name="newLength"></param>
        public static void AllocateArray(ref double[] original, Int32 newLength)
        {
            if ((null == original) || (original.Length != newLength))
            {
                original = new double[newLength];
            }
        }


        /// <summary>
        /// Allocate necessary space in the array if its length is not correct or it is a null array.
        /// </summary>
        /// <param name="original"></param>
        /// <param name="newLength"></param>
        public static void AllocateArray(ref SpannedArray<float> original, Int32 newLength)
        {
            if (null == original)
            {
                original = new SpannedArray<float>(newLength);
            }
            // Resize runs even on a freshly created array; a non-null array is resized in place
            // rather than replaced, so the caller's reference stays the same.
            original.Resize(newLength);
        }

        /// <summary>
        /// Copy an SCPI list value trace to a double array trace.
        /// </summary>
        /// <param name="listValueTrace"></param>
        /// <param name="trace"></param>
        public static void CopyToArray(Keysight.Ccl.Api.UI.ListValue listValueTrace, ref double[] trace)
        {
            int length = listValueTrace.Length;
            if (trace == null || trace.Length != length)
            {
                // On a length mismatch the list's own array is taken through a cast, which
                // requires the list to yield a double[]; the else branch converts element by
                // element into the existing buffer instead.
                trace = (double[])listValueTrace.ToArray();
            }
            else
            {   // No size change from one trace to another, directly copy.
                for (int index = 0; index < length; index++)
                {
                    // InvariantCulture keeps the conversion independent of the instrument's
                    // regional settings when elements are strings.
                    trace[index] = Convert.ToDouble(listValueTrace[index], System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Copy an SCPI list value trace to a double array trace without any allocation in the function.
        /// </summary>
        /// <param name="listValueTrace"></param>
        /// <param name="trace"></param>
        public static void CopyToArrayNoAllocate(Keysight.Ccl.Api.UI.ListValue listValueTrace, double[] trace)
        {
            // The caller must size the trace at least as long as the list; nothing is allocated or
            // checked here.
            int length = listValueTrace.Length;
            for (int index = 0; index < length; index++)
            {
                trace[index] = Convert.ToDouble(listValueTrace[index], System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Copy an SCPI list value trace to a spannedarray<float> array trace without any allocation in the function.
        /// </summary>
        /// <param name="listValueTrace"></param>
        /// <param name="trace"></param>
        public static void CopyToArrayNoAllocate(Keysight.Ccl.Api.UI.ListValue listValueTrace, SpannedArray<float> trace)
        {
            int length = listValueTrace.Length;
            for (int index = 0; index < length; index++)
            {
                trace[index] = Convert.ToSingle(listValueTrace[index], System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Copy an SCPI list value trace to a double array trace with specified offset.
        /// </summary>
        /// <param name="listValueTrace"></param>
        /// <param name="trace"></param>
        /// <param name="offset"></param>
        public static void CopyToArrayOffset(Keysight.Ccl.Api.UI.ListValue listValueTrace, double[] trace, int offset)
        {
            int length = listValueTrace.Length;
            int outLength = trace.Length;
            int index = 0;
            int outIndex = offset;
            // Copying stops at whichever runs out first, the list or the space after the offset,
            // so excess list values are silently dropped.
            while (index < length && outIndex < outLength)
            {
                trace[outIndex++] = Convert.ToDouble(listValueTrace[index++], System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Fill a trace with the pad value, allocating a dummy trace if it is null or its size is '0'.
        /// </summary>
        /// <param name="traceArray"></param>
        /// <param name="padValue"></param>
        public static void PadTraceArray(ref double[] traceArray, double padValue)
        {
            // A null or empty trace is replaced by two pad values so plotting always has at least
            // two points.
            const int dummyTraceSize = 2;
            if (null == traceArray || (0 == traceArray.Length))
            {
                traceArray = new double[dummyTraceSize];
            }

            int arrayLength = traceArray.Length;
            for (int index = 0; index < arrayLength; index++)
            {
                traceArray[index] = padValue;
            }
        }

        /// <summary>
        /// Fill in the value from a float array to a double array.
        /// </summary>
        /// <param name="fArray"></param>
        /// <param name="dArray"></param>
        public static void CopyFromFloatToDouble(float[] fArray, double[] dArray)
        {
            // Only the overlapping length is copied; any remaining elements of the destination
            // keep their old values.
            int sizeToCopy = Math.Min(fArray.Length, dArray.Length);
            for (int n = 0; n < sizeToCopy; n++)
            {
                dArray[n] = fArray[n];
            }
        }
        /// <summary>
        /// Fill in the value from a double array to a float array.
        /// </summary>
        /// <param name="dArray"></param>
        /// <param name="fArray"></param>
        public static void CopyFromDoubleToFloat(double[] dArray, float[] fArray)
        {
            int sizeToCopy = Math.Min(fArray.Length, dArray.Length);
            for (int n = 0; n < sizeToCopy; n++)
            {
                // Doubles outside the float range become infinity, and precision beyond float is
                // rounded.
                fArray[n] = (float)dArray[n];
            }
        }

        /// <summary>
        /// Allocate necessary space in the array if its length is not correct or it is a null array.
        /// </summary>
        /// <param name="original"></param>
        /// <param name="newLength"></param>
        public static void AllocateArray(ref float[] original, Int32 newLength)
        {
            if ((null == original) || (original.Length != newLength))
            {
                original = new float[newLength];
            }
        }

        /// <summary>
        /// Fill a trace with the pad value, allocating a dummy trace if it is null or its size is '0'.
        /// </summary>
        /// <param name="traceArray"></param>
        /// <param name="padValue"></param>
        public static void PadTraceArray(ref float[] traceArray, float padValue)
        {
            const int dummyTraceSize = 2;
            if (null == traceArray || (0 == traceArray.Length))
            {
                traceArray = new float[dummyTraceSize];
            }

            int arrayLength = traceArray.Length;
            for (int index = 0; index < arrayLength; index++)
            {
                traceArray[index] = padValue;
            }
        }
        /// <summary>
        /// Allocate necessary space in the trace array if its length is not correct or it is a null array.
        /// </summary>
        /// <param name="original"></param>
        /// <param name="newLength"></param>
        public static void AllocateArray(ref int[] original, Int32 newLength)
        {
            if ((null == original) || (original.Length != newLength))
            {
                original = new int[newLength];
            }
        }

        /// <summary>
        /// Copy an SCPI list value trace to a integer array trace.
        /// </summary>
        /// <param name="listValueTrace"></param>
        /// <param name="trace"></param>
        public static void CopyToArray(Keysight.Ccl.Api.UI.ListValue listValueTrace, ref int[] trace)
        {
            int length = listValueTrace.Length;
            // The trace is reallocated only on a length change, so an existing buffer is reused
            // across sweeps.
            if (trace == null || trace.Length != length)
            {
                trace = new int[length];
            }
            for (int index = 0; index < length; index++)
            {
                trace[index] = Convert.ToInt32(listValueTrace[index], System.Globalization.CultureInfo.InvariantCulture);
            }
            return;
        }

        /// <summary>
        /// Copy an integer array to an double value trace.
        /// </summary>
        /// <param name="original"></param>
        /// <param name="target"></param>
        public static void CopyToArray(int[] original, ref double[] target)
        {
            // A null or empty source leaves the target untouched, even when the target is null, so
            // callers may still get null back.
            if (null == original || 0 == original.Length)
            {
                return;
            }

            if (null == target || target.Length != original.Length)
            {
                target = new double[original.Length];
            }

            for (int index = 0; index < original.Length; index++)
            {
                target[index] = original[index];
            }
        }


        /// <summary>
        /// Copy an SCPI list value trace to a int array trace without any allocation in the function.
        /// </summary>
        /// <param name="listValueTrace"></param>
        /// <param name="trace"></param>
        public static void CopyToArrayNoAllocate(Keysight.Ccl.Api.UI.ListValue listValueTrace, int[] trace)
        {
            int length = listValueTrace.Length;
            for (int index = 0; index < length; index++)
            {
                // Convert.ToInt32 rounds fractional values to the nearest even integer and throws
                // for values outside the int range.
                trace[index] = Convert.ToInt32(listValueTrace[index], System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Fill a trace with the pad value, allocating a dummy trace if it is null or its size is '0'.
        /// </summary>
        /// <param name="traceArray"></param>
        /// <param name="padValue"></param>
        public static void PadTraceArray(ref int[] traceArray, int padValue)
        {
            const int dummyTraceSize = 2;
            if (null == traceArray || (0 == traceArray.Length))
            {
                traceArray = new int[dummyTraceSize];
            }

            int arrayLength = traceArray.Length;
            for (int index = 0; index < arrayLength; index++)
            {
                traceArray[index] = padValue;
            }
        }

        /// <summary>
        /// Allocate necessary space in the array if its length is not correct or it is a null array.
        /// </summary>
        /// <param name="original"></param>
        /// <param name="newLength"></param>
        public static void AllocateArray(ref short[] original, Int32 newLength)
        {
            if ((null == original) || (original.Length != newLength))
            {
                original = new short[newLength];
            }
        }
        /// <summary>
        /// Fill a trace with the pad value, allocating a dummy trace if it is null or its size is '0'.
        /// </summary>
        /// <param name="traceArray"></param>
        /// <param name="padValue"></param>
        public static void PadTraceArray(ref short[] traceArray, short padValue)
        {
            const int dummyTraceSize = 2;
            if (null == traceArray || (0 == traceArray.Length))
            {
                traceArray = new short[dummyTraceSize];
            }

            int arrayLength = traceArray.Length;
            for (int index = 0; index < arrayLength; index++)
            {
                traceArray[index] = padValue;
            }
        }

        /// <summary>
        /// Normalize an IQ trace
        /// </summary>
        /// <param name="iqInputTrace"></param>
        /// <param name="iTraceToNormalized"></param>
        /// <param name="qTraceToNormalized"></param>
        /// <returns></returns>
        static public double NormalizeIqTrace(ArraySegmentEx<float> iqInputTrace, ArraySegmentEx<float> iTraceToNormalized, ArraySegmentEx<float> qTraceToNormalized)
        {
            // Normalize it to have a unit maximal magnitude.            
            if (iqInputTrace.Length %2 != 0)
            {                
                throw new ArgumentException("Cdma2kCommonUtil.NormalizeIqTrace(): The length of iqInputTrace (" + iqInputTrace.Length + ") is an odd number.");
            }
            int numberOfChips = iqInputTrace.Length / 2;
            double magMax = 1.0;

            // No item to normalize, no need to calculate.
            if (numberOfChips > 0)
            {
                // MagMax scans interleaved pairs [I0, Q0, I1, Q1, ...]; for pairs (3,4) and (0,1)
                // it returns 5, giving a ratio of 0.2.
                magMax = MagMax(iqInputTrace);
            }

            // When every sample is zero or the trace is empty, MagMax yields 1, so the ratio is 1
            // and the outputs are just copies of the input rather than a divide by zero.
            float ratio = (float)(1 / magMax);

            // Both outputs are resized to the chip count before writing, so they may arrive with
            // any length; the input is never modified.
            iTraceToNormalized.Resize(numberOfChips);
            qTraceToNormalized.Resize(numberOfChips);


            
            for (int n = 0; n < numberOfChips; n++)
            {
                iTraceToNormalized[n] = ratio * iqInputTrace[2 * n];
                qTraceToNormalized[n] = ratio * iqInputTrace[2 * n + 1];
            }


            // The returned value is the scale factor (1/peak magnitude), not the peak itself, so
            // callers can undo the scaling by dividing by it.
            return ratio;
        }

        /// <summary>
        /// Find the maximum value of sqrt(I^2+Q^2), return 1.0 if max is 0.0.
        /// </summary>
        /// <param name="iqInputTrace"></param>
        /// <returns></returns>
        private static double MagMax(ArraySegmentEx<float> iqInputTrace)
        {
            double result = 0;
            for (int index = 0; index < iqInputTrace.Length / 2; index++)
            {
                // The products are computed in float before widening to double, so very large
                // samples can lose precision here.
                result = Math.Max(result, iqInputTrace[2 * index] * iqInputTrace[2 * index] +
                    iqInputTrace[2 * index + 1] * iqInputTrace[2 * index + 1]);
            }

            // The squared magnitude is compared throughout and the square root is taken only once
            // at the end; zero maps to 1 so the caller can always divide by the result.
            if (result != 0)
            {
                return Math.Sqrt(result);
            }
            else
            {
                return 1;
            }
        }
    }

}
