using System;
using BriroDor.Dsp;
using Keysight.NativeMemory.Arrays;
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Utils;
using BriroDor.InstInterfaces;
using BriroDor.GpsaTypes;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.Measurements.MarkerDepInfos;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Static averaging helpers for whole traces and single running values, plus Avg/Hold
    /// annotation text.
    /// </summary>
    public class Averaging
    {
        public enum AverageMode
        {
            /// <summary>
            /// The numeric values are explicit; Repeat is 1 and Exponential is 0.
            /// </summary>
            Repeat = 1,         // Does not average.  Displays the result of the latest single measurement.
            Exponential = 0,    // Each new measurement is averaged with previous measurements
        }

        public enum AverageType
        {
            Scalar = 0,        // Average measurements using scale averaging.
            Rms,               // Average measurement using RMS averaging.
            Maximum,           // Compare each measurement with the previous result and display the maximum.
            Minimum,           // Compare each measurement with the previous result and display the minimum.
            AbsScalar,         // Average measurement using Scalar averaging after the absolute of the input (ignoring the phase).
            AbsMax,            // Compare each measurement with the previous result, after the absolute of the input (ignoring the phase), and display the maximum.
            AbsMin,            // Compare each measurement with the previous result, after the absolute of the input (ignoring the phase), and display the minimum.
        }

        /// <summary>
        /// Puts "count" number of averages into the array input
        /// </summary>
        /// <param name="input">.</param>
        /// <param name="averaged">.</param>
        /// <param name="startIndex">.</param>
        /// <param name="stopIndex">.</param>
        /// <param name="count">.</param>
        /// <param name="averageType">.</param>
        public static void DoAverage(double[] input, double[] averaged, int startIndex, int stopIndex, int count, AverageType averageType)
        {
            // Not support AbsScalar, AbsMax and AbsMin
            if (averageType == AverageType.AbsMax || averageType == AverageType.AbsMin || averageType == AverageType.AbsScalar)
            {
                throw (new ArgumentException("Unsupported average type", "averageType = " + averageType.ToString()));
            }

            // Start index is used for both input and output offsets; the count of points is
            // inclusive. For example, 10..19 is 10 points.
            MathUtilities.VectorAverage(input, averaged, startIndex, startIndex, stopIndex - startIndex + 1, count, averageType);
        }
                
        /// <summary>
        /// Puts "count" number of averages into the array input
        /// </summary>
        /// <param name="input">.</param>
        /// <param name="averaged">.</param>
        /// <param name="count">.</param>
        /// <param name="averageType">.</param>
        public static void DoAverage(double[] input, double[] averaged, int count, AverageType averageType)
        {
            DoAverage(input, averaged, input.Length, count, averageType);
        }

        /// <summary>
        /// Puts "count" number of averages into the array input
        /// </summary>
        /// <param name="input">.</param>
        /// <param name="averaged">.</param>
        /// <param name="length">.</param>
        /// <param name="count">.</param>
        /// <param name="averageType">.</param>
        public static void DoAverage(double[] input, double[] averaged, int length, int count, AverageType averageType)
        {
            // Covers indices 0 to length - 1. A length of 0 gives stopIndex -1, and the point
            // count passed on is 0.
            DoAverage(input, averaged, 0, length - 1, count, averageType);
        }

        /// <summary>
        /// Puts "count" number of averages into the array input
        /// </summary>
        /// <param name="input">.</param>
        /// <param name="averaged">.</param>
        /// <param name="startIndex">.</param>
        /// <param name="stopIndex">.</param>
        /// <param name="count">.</param>
        /// <param name="averageType">.</param>
        public static void DoAverage(ArraySegmentEx<float> input, ArraySegmentEx<float> averaged, int startIndex, int stopIndex, int count, AverageType averageType)
        {
            // Not support AbsScalar, AbsMax and AbsMin
            if (averageType == AverageType.AbsMax || averageType == AverageType.AbsMin || averageType == AverageType.AbsScalar)
            {
                throw (new ArgumentException("Unsupported average type", "averageType = " + averageType.ToString()));
            }

            MathUtilities.VectorAverage(input, averaged, startIndex, startIndex, stopIndex - startIndex + 1, count, averageType);
        }

        /// <summary>
        /// Puts "count" number of averages into the array input
        /// </summary>
        /// <param name="input">.</param>
        /// <param name="averaged">.</param>
        /// <param name="count">.</param>
        /// <param name="averageType">.</param>
        public static void DoAverage(ArraySegmentEx<float> input, ArraySegmentEx<float> averaged, int count, AverageType averageType)
        {
            DoAverage(input, averaged, input.Length, count, averageType);
        }

        /// <summary>
        /// Puts "count" number of averages into the array input
        /// </summary>
        /// <param name="input">.</param>
        /// <param name="averaged">.</param>
        /// <param name="length">.</param>
        /// <param name="count">.</param>
        /// <param name="averageType">.</param>
        public static void DoAverage(ArraySegmentEx<float> input, ArraySegmentEx<float> averaged, int length, int count, AverageType averageType)
        {
            DoAverage(input, averaged, 0, length - 1, count, averageType);
        }

        /// <summary>
        /// Puts "count" number of averages into the array input
        /// </summary>
        /// <param name="input">.</param>
        /// <param name="averaged">.</param>
        /// <param name="count">.</param>
        /// <param name="averageType">.</param>
        public static void DoAverage(NativeArray<float> input, NativeArray<float> averaged, int count, AverageType averageType = AverageType.Scalar)
        {
            DoAverage(input, averaged, input.Length, count, averageType);
        }

        /// <summary>
        /// Puts "count" number of averages into the array averaged as a running (scalar) mean
        /// </summary>
        public static void DoAverage(NativeArray<float> input, NativeArray<float> averaged, int count)
        {
            DoAverage(input, averaged, count, AverageType.Scalar);
        }

        /// <summary>
        /// Puts "count" number of averages into the array input
        /// </summary>
        /// <param name="input">.</param>
        /// <param name="averaged">.</param>
        /// <param name="length">.</param>
        /// <param name="count">.</param>
        /// <param name="averageType">.</param>
        public static void DoAverage(NativeArray<float> input, NativeArray<float> averaged, int length, int count, AverageType averageType)
        {
            DoAverage(input, averaged, 0, length - 1, count, averageType);
        }

        /// <summary>
        /// Puts "count" number of averages into the array input
        /// </summary>
        /// <param name="input">.</param>
        /// <param name="averaged">.</param>
        /// <param name="startIndex">.</param>
        /// <param name="stopIndex">.</param>
        /// <param name="count">.</param>
        /// <param name="averageType">.</param>
        public static void DoAverage(NativeArray<float> input, NativeArray<float> averaged, int startIndex, int stopIndex, int count, AverageType averageType)
        {
            // Not support AbsScalar, AbsMax and AbsMin
            if (averageType == AverageType.AbsMax || averageType == AverageType.AbsMin || averageType == AverageType.AbsScalar)
            {
                throw (new ArgumentException("Unsupported average type", "averageType = " + averageType.ToString()));
            }

            MathUtilities.VectorAverage(input, averaged, startIndex, startIndex, stopIndex - startIndex + 1, count, averageType);
        }

        /// <summary>
        /// Puts "count" number of averages into the array input
        /// </summary>
        /// <param name="input">.</param>
        /// <param name="averaged">.</param>
        /// <param name="count">.</param>
        /// <param name="averageType">.</param>
        public static void DoAverage(NativeArray<double> input, NativeArray<double> averaged, int count, AverageType averageType)
        {
            DoAverage(input, averaged, input.Length, count, averageType);
        }

        /// <summary>
        /// Puts "count" number of averages into the array input
        /// </summary>
        /// <param name="input">.</param>
        /// <param name="averaged">.</param>
        /// <param name="length">.</param>
        /// <param name="count">.</param>
        /// <param name="averageType">.</param>
        public static void DoAverage(NativeArray<double> input, NativeArray<double> averaged, int length, int count, AverageType averageType)
        {
            DoAverage(input, averaged, 0, length - 1, count, averageType);
        }

        /// <summary>
        /// Puts "count" number of averages into the array input
        /// </summary>
        /// <param name="input">.</param>
        /// <param name="averaged">.</param>
        /// <param name="startIndex">.</param>
        /// <param name="stopIndex">.</param>
        /// <param name="count">.</param>
        /// <param name="averageType">.</param>
        public static void DoAverage(NativeArray<double> input, NativeArray<double> averaged, int startIndex, int stopIndex, int count, AverageType averageType)
        {
            // Not support AbsScalar, AbsMax and AbsMin
            if (averageType == AverageType.AbsMax || averageType == AverageType.AbsMin || averageType == AverageType.AbsScalar)
            {
                throw (new ArgumentException("Unsupported average type", "averageType = " + averageType.ToString()));
            }

            MathUtilities.VectorAverage(input, averaged, startIndex, startIndex, stopIndex - startIndex + 1, count, averageType);
        }

        /// <summary>
        /// Puts "count" number of averages into the array input
        /// </summary>
        /// <param name="input">.</param>
        /// <param name="averaged">.</param>
        /// <param name="startIndex">.</param>
        /// <param name="stopIndex">.</param>
        /// <param name="count">.</param>
        /// <param name="averageType">.</param>
        public static void DoAverage(ArraySegmentEx<double> input, ArraySegmentEx<double> averaged, int startIndex, int stopIndex, int count, AverageType averageType)
        {
            // Not support AbsScalar, AbsMax and AbsMin
            if (averageType == AverageType.AbsMax || averageType == AverageType.AbsMin || averageType == AverageType.AbsScalar)
            {
                throw (new ArgumentException("Unsupported average type", "averageType = " + averageType.ToString()));
            }

            MathUtilities.VectorAverage(input, averaged, startIndex, startIndex, stopIndex - startIndex + 1, count, averageType);
        }

        /// <summary>
        /// Puts "count" number of averages into the array input
        /// </summary>
        /// <param name="input">.</param>
        /// <param name="averaged">.</param>
        /// <param name="count">.</param>
        /// <param name="averageType">.</param>
        public static void DoAverage(ArraySegmentEx<double> input, ArraySegmentEx<double> averaged, int count, AverageType averageType)
        {
            DoAverage(input, averaged, input.Length, count, averageType);
        }

        /// <summary>
        /// Puts "count" number of averages into the array input
        /// </summary>
        /// <param name="input">.</param>
        /// <param name="averaged">.</param>
        /// <param name="length">.</param>
        /// <param name="count">.</param>
        /// <param name="averageType">.</param>
        public static void DoAverage(ArraySegmentEx<double> input, ArraySegmentEx<double> averaged, int length, int count, AverageType averageType)
        {
            DoAverage(input, averaged, 0, length - 1, count, averageType);
        }

        /// <summary>
        /// Averages "input" per the specified averageType and count
        /// </summary>
        /// <param name="input">.</param>
        /// <param name="averaged">.</param>
        /// <param name="count">.</param>
        /// <param name="averageType">.</param>
        public static double DoAverage(double input, double averaged, int count, AverageType averageType)
        {
            // count is the 1-based number of the current measurement; each case merges input into
            // the running result.
            switch (averageType)
            {
                case AverageType.Scalar:
                    // A non-positive count would divide by zero, so negative infinity is returned
                    // instead.
                    if (count <= 0)
                        return Double.NegativeInfinity;
                    // Running mean. For example, a previous mean of 4 with count 3 and input 7
                    // gives (2*4 + 7)/3 = 5.
                    averaged = ((count - 1) * averaged + input) / count;
                    break;

                case AverageType.Rms:
                    if (count <= 0)
                        return Double.NegativeInfinity;
                    double averaged2 = averaged * averaged;
                    double input2 = input * input;
                    // Running RMS: the mean of squares is updated and then square-rooted. For
                    // example, a previous value of 3, count 2 and input 4 give sqrt((9 + 16)/2) ≈
                    // 3.54.
                    averaged = Math.Sqrt((((count - 1) * averaged2) + input2) / count);
                    break;

                case AverageType.Maximum:
                    // On the first measurement the previous result is discarded so the input
                    // becomes the starting maximum.
                    if (count == 1)
                        averaged = Double.MinValue;
                    averaged = Math.Max(input, averaged);
                    break;

                case AverageType.Minimum:
                    // On the first measurement the previous result is discarded so the input
                    // becomes the starting minimum.
                    if (count == 1)
                        averaged = Double.MaxValue;
                    averaged = Math.Min(input, averaged);
                    break;

                // Other types, including the Abs variants, return averaged unchanged; use
                // DoAbsAverage for those.
                default:
                    break;
            }

            return averaged;
        }

        /// <summary>
        /// Averages "input" in linear using a specified averageType and count in order to deal with the negative 
        /// input value and output value.
        /// </summary>
        /// <param name="input">.</param>
        /// <param name="averaged">.</param>
        /// <param name="count">.</param>
        /// <param name="averageType">.</param>
        /// <returns>nonnegative value.</returns>
        public static double DoAveragedBByPct(double input, double averaged, int count, AverageType averageType)
        {
            // Averaging is done on linear values, which stay positive, rather than on dB. For
            // example, 0 dB becomes 10^(40/20) = 100, and 100 converts back to 0 dB.
            input = ConvertdBToPct(input);
            averaged = ConvertdBToPct(averaged);
            double output = DoAverage(input, averaged, count, averageType);
            output = ConvertPctTodB(output);

            return output;
        }

        /// <summary>
        /// Averages "input" in linear using a specified averageType and count in order to deal with the negative 
        /// input value and output value.
        /// </summary>
        /// <param name="input">.</param>
        /// <param name="averaged">.</param>
        /// <param name="count">.</param>
        /// <param name="averageType">.</param>
        /// <returns>nonnegative value.</returns>
        public static double DoAveragedBmByPct(double input, double averaged, int count, AverageType averageType)
        {
            // Same as DoAveragedBByPct but on a power scale. For example, 0 dBm becomes 10^(10/10)
            // = 10, and 10 converts back to 0 dBm.
            input = ConvertdBmToPct(input);
            averaged = ConvertdBmToPct(averaged);
            double output = DoAverage(input, averaged, count, averageType);
            output = ConvertPctTodBm(output);

            return output;
        }

        /// <summary>
        /// return nonnegative value
        /// </summary>
        /// <param name="inputVolt"></param>
        /// <returns></returns>
        public static double ConvertPctTodB(double inputVolt)
        {
            // This is the inverse of ConvertdBToPct. A non-positive input makes Log10 return NaN
            // or negative infinity.
            return 20.0 * Math.Log10(inputVolt) - 40.0;
        }

        /// <summary>
        /// return nonnegative value
        /// </summary>
        /// <param name="inputdB"></param>
        /// <returns></returns>
        public static double ConvertdBToPct(double inputdB)
        {
            return Math.Pow(10.0, (inputdB + 40.0) / 20.0);
        }

        /// <summary>
        /// return nonnegative value
        /// </summary>
        /// <param name="inputVolt"></param>
        /// <returns></returns>
        public static double ConvertPctTodBm(double inputVolt)
        {
            return 10.0 * Math.Log10(inputVolt) - 10.0;
        }

        /// <summary>
        /// return nonnegative value
        /// </summary>
        /// <param name="inputdB"></param>
        /// <returns></returns>
        public static double ConvertdBmToPct(double inputdB)
        {
            return Math.Pow(10.0, (inputdB + 10.0) / 10.0);
        }

        /// <summary>
        /// Absolutely Averages "input" per the specified averageType and count
        /// </summary>
        /// <param name="input">.</param>
        /// <param name="averaged">.</param>
        /// <param name="count">.</param>
        /// <param name="averageType">.</param>
        public static double DoAbsAverage(double input, double averaged, int count, AverageType averageType)
        {
            switch (averageType)
            {
                // remove the phase and only consider the magnitude
                case AverageType.AbsScalar:
                    if (count <= 0)
                        return Double.NegativeInfinity;
                    // Running mean of magnitudes. For example, a previous value of 2 with count 2
                    // and input -4 gives (2 + 4)/2 = 3.
                    averaged = ((count - 1) * averaged + Math.Abs(input)) / count;
                    break;

                case AverageType.AbsMax:
                    if (count == 1)
                        averaged = 0;
                    if (Math.Abs(input) > Math.Abs(averaged))
                        averaged = input;
                    break;

                case AverageType.AbsMin:
                    if (count == 1)
                        averaged = Double.MaxValue;
                    // The signed input is kept; only the comparison ignores the sign.
                    if (Math.Abs(input) < Math.Abs(averaged))
                        averaged = input;
                    break;

                default:
                    break;
            }

            return averaged;
        }

        public static string GetAvgHoldAnnotation(IMeasurement meas)
        {
            // Updtae the Avg/Hold label
            string strLabel = " ";
            string strValue = GetAvgHoldValueAsString(meas);

            // With averaging off, the label stays a single space, while the IDataDictionary
            // overload returns an empty string.
            if (meas.AverageState.Value)
            {
                if (meas.IsCounterSurpassed)
                {
                    strLabel = "Avg|Hold:>" + strValue;
                }
                else
                {
                    if (meas.AverageCounter.Value == 0)
                    {
                        // A zero counter shows "--/N", since no average has completed yet.
                        strLabel = "Avg|Hold: --/" + strValue;
                    }
                    else
                    {
                        strLabel = "Avg|Hold: " + strValue;
                    }
                }
            }
            return strLabel;
        }

        public static string GetAvgHoldValueAsString(IMeasurement meas)
        {
            if (meas.AverageState.Value)
            {
                if (meas.IsCounterSurpassed)
                {
                    // Unlike the IDataDictionary overload, this uses the raw counter value rather
                    // than its formatted value.
                    return meas.AverageCounter.Value + "/" + meas.AverageNumber.Value;
                }
                else
                {
                    if (meas.AverageCounter.Value == 0)
                        return meas.AverageNumber.Value.ToString();
                    else
                        return "" + meas.AverageCounter.Value + "/" + meas.AverageNumber.Value;
                }
            }
            return "";
        }

        public static string GetAvgHoldAnnotation(IDataDictionary data)
        {
            IBooleanParameter AVGState = data.SafeGet<IBooleanParameter>("Average State");
            IIntParameter AVGCounter = data.SafeGet<IIntParameter>("Average Counter");
            IIntParameter AVGNumber = data.SafeGet<IIntParameter>("Average Number");
            IBooleanParameter ContMode = data.SafeGet<IBooleanParameter>("Continuous Mode");

            // The counter only counts past the average number in continuous mode; the ">" prefix
            // marks that case.
            bool isCounterSurpassed = AVGState.Value && ContMode.Value && AVGCounter.Value > AVGNumber.Value;

            string strValue = GetAvgHoldValueAsString(data);

            string strLabel = string.Empty;
            if (AVGState.Value)
            {
                if (isCounterSurpassed)
                {
                    strLabel = "Avg|Hold:>" + strValue;
                }
                else
                {
                    if (AVGCounter.Value == 0)
                    {
                        strLabel = "Avg|Hold: --/" + strValue;
                    }
                    else
                    {
                        strLabel = "Avg|Hold: " + strValue;
                    }
                }
            }
            else                // Display nothing if average state is turned off
            {
                strLabel = String.Empty;
            }

            return strLabel;
        }

        public static string GetAvgHoldValueAsString(IDataDictionary data)
        {
            IBooleanParameter AVGState = data.SafeGet<IBooleanParameter>("Average State");
            IIntParameter AVGCounter = data.SafeGet<IIntParameter>("Average Counter");
            IIntParameter AVGNumber = data.SafeGet<IIntParameter>("Average Number");
            IBooleanParameter ContMode = data.SafeGet<IBooleanParameter>("Continuous Mode");

            bool isCounterSurpassed = AVGState.Value && ContMode.Value && AVGCounter.Value > AVGNumber.Value;

            if (AVGState.Value)
            {
                if (isCounterSurpassed)
                {
                    // The counter uses its formatted value here, while the other branch uses the
                    // raw value.
                    return AVGCounter.FormattedValue + "/" + AVGNumber.Value;
                }
                else
                {
                    if (AVGCounter.Value == 0)
                        return AVGNumber.Value.ToString();
                    else
                        return AVGCounter.Value + "/" + AVGNumber.Value;
                }
            }
            else
                return String.Empty;
        }
    }
}
