using System;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.EdgeEvm
{
    /// <summary>
    /// Array Utility class for new RIserver.
    /// </summary>
    public class ArrayUtil
    {
        #region double array

        /// <summary>
        /// Allocate double array only if it's null or requires different length.
        /// </summary>
        /// <param name="original">double array to be examined.</param>
        /// <param name="newLength">new length requested.</param>
        public static void AllocateArray(ref double[] original, int newLength)
        {
            // An existing array with the right length is kept as-is, so old contents stay and are
            // not cleared.
            if (original == null || original.Length != newLength)
            {
                original = new double[newLength];
            }
        }

        /// <summary>
        /// Copy non-null double array to destination third party long on memory.
        /// </summary>
        /// <param name="original">non-null double array to be examined.</param>
        /// <param name="destination">destination double array to be examined.</param>
        public static void CopyToArray(double[] original, ref double[] destination)
        {
            // The original array must not be null. If the destination is reused, the caller's
            // array is overwritten in place; otherwise it is replaced with a clone.
            if (destination == null || destination.Length != original.Length)
            {
                destination = (double[])original.Clone();
            }
            else
            {
                original.CopyTo(destination, 0);
            }
        }

        /// <summary>
        /// The largest magnitude in a ListValue array; zero when it is empty.
        /// </summary>
        public static double AbsMax(ListValue listValueTrace)
        {
            double max = 0;
            for (int i = 0; i < listValueTrace.Length; i++)
                max = Math.Max(max, Math.Abs(Convert.ToDouble(listValueTrace[i])));
            return max;
        }

        /// <summary>
        /// Copy ListValue array to double array.
        /// </summary>
        /// <param name="listValueTrace">RISevrer ListValue array.</param>
        /// <param name="trace">double array to be examined.</param>
        public static void CopyToArray(ListValue listValueTrace, ref double[] trace)
        {
            int minLength = listValueTrace.Length;
            if (trace == null || trace.Length != minLength)
            {
                // This path relies on ToArray returning a double[] at runtime; a different element
                // type makes the cast throw InvalidCastException.
                trace = (double[])(object)listValueTrace.ToArray();
            }
            else
            {
                for (int i = 0; i < minLength; i++)
                {
                    trace[i] = Convert.ToDouble(listValueTrace[i]);
                }
            }
        }

        /// <summary>
        /// Copy ListValue array to an array of its element type, reallocating only on a length change.
        /// </summary>
        public static void CopyToArray<T>(ListValue listValueTrace, ref T[] trace)
        {
            if (trace == null || trace.Length != listValueTrace.Length)
            {
                trace = listValueTrace.ToArray<T>();
            }
            else
            {
                listValueTrace.CopyTo(trace, 0);
            }
        }

        /// <summary>
        /// Copy ListValue array to double array.
        /// </summary>
        /// <param name="listValueTrace">RISevrer ListValue array.</param>
        /// <param name="trace">double array to be examined.</param>
        public static void CopyToArrayNoAllocate(ListValue listValueTrace, double[] trace)
        {
            // The target must be at least as long as the list, or indexing throws.
            for (int i = 0, size = listValueTrace.Length; i < size; i++)
            {
                trace[i] = Convert.ToDouble(listValueTrace[i]);
            }
        }

        /// <summary>
        /// Copy ListValue array to double array.
        /// </summary>
        /// <param name="listValueTrace">RISevrer ListValue array.</param>
        /// <param name="trace">double array to be examined.</param>
        /// <param name="offset">offset length.</param>
        public static void CopyToArrayOffset(ListValue listValueTrace, double[] trace, int offset)
        {
            int size = listValueTrace.Length;
            int length = trace.Length;

            // Copying stops at whichever ends first, the list or the target, so an offset past the
            // end of the target copies nothing.
            for (int i = 0, j = offset; (i < size && j < length); i++, j++)
            {
                trace[j] = Convert.ToDouble(listValueTrace[i]);
            }
        }

        /// <summary>
        /// Pad trace array; if null or length 0, create a new array of length 2 and set everything to fixed value.
        /// </summary>
        /// <param name="traceArray">double array to be examined.</param>
        /// <param name="padValue">value to be paded.</param>
        public static void PadTraceArray(ref double[] traceArray, double padValue)
        {
            // Null or empty input is replaced with a 2-element array, so after this call the trace
            // always has at least two points.
            if ((traceArray == null) || (traceArray.Length == 0))
            {
                traceArray = new double[2];
            }

            for (int i = 0, size = traceArray.Length; i < size; i++)
            {
                traceArray[i] = padValue;
            }
        }

        /// <summary>
        /// Copy float array with double values to double array with double values if both are valid and non-empty array.
        /// </summary>
        /// <param name="fArray">float array to be examined.</param>
        /// <param name="dArray">double array to be examined.</param>
        public static void CopyFromFloatToDouble(float[] fArray, double[] dArray)
        {
            int minLength = Math.Min(fArray.Length, dArray.Length);

            for (int i = 0; i < minLength; i++)
            {
                // Copies only the shared prefix; the rest of the longer array is left untouched.
                dArray[i] = fArray[i];
            }
        }

        /// <summary>
        /// Copy double array with double values to float array with float values if both are valid and non-empty array.
        /// </summary>
        /// <param name="dArray">double array to be examined.</param>
        /// <param name="fArray">float array to be examined.</param>
        public static void CopyFromDoubleToFloat(double[] dArray, float[] fArray)
        {
            int minLength = Math.Min(fArray.Length, dArray.Length);

            for (int i = 0; i < minLength; i++)
            {
                // Narrowing to float loses precision, and values beyond the float range become
                // infinity.
                fArray[i] = (float)dArray[i];
            }
        }
        #endregion

        #region float array
        /// <summary>
        /// Allocate float array only if it's null or requires different length.
        /// </summary>
        /// <param name="original">Float array to be examined.</param>
        /// <param name="newLength">New length requested.</param>
        public static void AllocateArray(ref float[] original, int newLength)
        {
            if (original == null || original.Length != newLength)
            {
                original = new float[newLength];
            }
        }

        /// <summary>
        /// Pad trace array; if null or length 0, create a new array of length 2 and set everything to fixed value.
        /// </summary>
        /// <param name="traceArray">float array to be examined.</param>
        /// <param name="padValue">value to be paded.</param>
        public static void PadTraceArray(ref float[] traceArray, float padValue)
        {
            if ((traceArray == null) || (traceArray.Length == 0))
            {
                traceArray = new float[2];
            }

            for (int i = 0, size = traceArray.Length; i < size; i++)
            {
                traceArray[i] = padValue;
            }
        }
        #endregion

        #region int array
        /// <summary>
        /// Allocate int array only if it's null or requires different length.
        /// </summary>
        /// <param name="original">Int array to be examined.</param>
        /// <param name="newLength">New length requested.</param>
        public static void AllocateArray(ref int[] original, int newLength)
        {
            if (original == null || original.Length != newLength)
            {
                original = new int[newLength];
            }
        }

        /// <summary>
        /// Copy ListValue array to int array.
        /// </summary>
        /// <param name="listValueTrace">RISevrer ListValue array.</param>
        /// <param name="trace">int array to be examined.</param>
        public static void CopyToArray(ListValue listValueTrace, ref int[] trace)
        {
            // Unlike the double overload, this always copies element by element, even after
            // allocating a new array.
            int minLength = listValueTrace.Length;
            if (trace == null || trace.Length != minLength)
            {
                trace = new int[minLength];
            }

            for (int i = 0; i < minLength; i++)
            {
                // Convert.ToInt32 rounds fractional values to the nearest even integer and throws
                // if a value is outside the int range.
                trace[i] = Convert.ToInt32(listValueTrace[i]);
            }
        }

        /// <summary>
        /// Copy an int array to a double array.
        /// </summary>
        /// <param name="original">non-null int array to be examined.</param>
        /// <param name="target">non-null double array to be examined.</param>
        public static void CopyToArray(int[] original, ref double[] target)
        {
            // Null or empty input leaves the target unchanged, including null, and does not clear
            // or resize it.
            if (original == null || original.Length == 0)
            {
                return;
            }

            if (target == null || target.Length != original.Length)
            {
                target = new double[original.Length];
            }

            for (int i = 0; i < original.Length; i++)
            {
                target[i] = original[i];
            }
        }

        /// <summary>
        /// Copy ListValue array to int array.
        /// </summary>
        /// <param name="listValueTrace">RISevrer ListValue array.</param>
        /// <param name="trace">int array to be examined.</param>
        public static void CopyToArrayNoAllocate(ListValue listValueTrace, int[] trace)
        {
            for (int i = 0, size = listValueTrace.Length; i < size; i++)
            {
                trace[i] = Convert.ToInt32(listValueTrace[i]);
            }
        }

        /// <summary>
        /// Pad trace array; if null or length 0, create a new array of length 2 and set everything to fixed value.
        /// </summary>
        /// <param name="traceArray">int array to be examined.</param>
        /// <param name="padValue">value to be paded.</param>
        public static void PadTraceArray(ref int[] traceArray, int padValue)
        {
            if ((traceArray == null) || (traceArray.Length == 0))
            {
                traceArray = new int[2];
            }

            for (int i = 0, size = traceArray.Length; i < size; i++)
            {
                traceArray[i] = padValue;
            }
        }
        #endregion

        #region short array
        /// <summary>
        /// Allocate short array only if it's null or requires different length.
        /// </summary>
        /// <param name="original">Short array to be examined.</param>
        /// <param name="newLength">New length requested.</param>
        public static void AllocateArray(ref short[] original, int newLength)
        {
            if (original == null || original.Length != newLength)
            {
                original = new short[newLength];
            }
        }

        /// <summary>
        /// Pad trace array; if null or length 0, create a new array of length 2 and set everything to fixed value.
        /// </summary>
        /// <param name="traceArray">short array to be examined.</param>
        /// <param name="padValue">value to be paded.</param>
        public static void PadTraceArray(ref short[] traceArray, short padValue)
        {
            if ((traceArray == null) || (traceArray.Length == 0))
            {
                traceArray = new short[2];
            }

            for (int i = 0, size = traceArray.Length; i < size; i++)
            {
                traceArray[i] = padValue;
            }
        }
        #endregion
    }
}
