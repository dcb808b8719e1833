// Stand-in for the host platform's UI layer: Averaging (Keysight.SA.UI.Tabbed).
using System;
using Agilent.Common.MemoryManager;

namespace Keysight.SA.UI.Tabbed
{
    // Running averages of results: the new value folded into the previous average of count values.
    public class Averaging
    {
        public enum AverageType
        {
            Scalar,
            Rms,
            Maximum,
            Minimum,
            AbsScalar,
            AbsMax,
            AbsMin,
        }

        public static double DoAverage(double newValue, double previous, int count, AverageType type)
        {
            if (count < 2) return type == AverageType.AbsScalar ? Math.Abs(newValue) : newValue;
            switch (type)
            {
                case AverageType.Rms: return Math.Sqrt(previous * previous + (newValue * newValue - previous * previous) / count);
                case AverageType.Maximum: return Math.Max(previous, newValue);
                case AverageType.Minimum: return Math.Min(previous, newValue);
                case AverageType.AbsScalar: return previous + (Math.Abs(newValue) - previous) / count;
                case AverageType.AbsMax: return Math.Abs(newValue) > Math.Abs(previous) ? newValue : previous;
                case AverageType.AbsMin: return Math.Abs(newValue) < Math.Abs(previous) ? newValue : previous;
                default: return previous + (newValue - previous) / count;
            }
        }

        public static float DoAverage(float newValue, float previous, int count, AverageType type) { return (float)DoAverage((double)newValue, previous, count, type); }

        // Folds each element of input into the matching element of the running buffer.
        public static void DoAverage(ArraySegmentEx<float> input, ArraySegmentEx<float> buffer, int count, AverageType type)
        {
            if (input == null || buffer == null) return;
            DoAverage(input, buffer, Math.Min(input.Length, buffer.Length), count, type);
        }

        // The same over the first length elements.
        public static void DoAverage(ArraySegmentEx<float> input, ArraySegmentEx<float> buffer, int length, int count, AverageType type)
        {
            if (input == null || buffer == null) return;
            int n = Math.Min(length, Math.Min(input.Length, buffer.Length));
            for (int i = 0; i < n; i++) buffer[i] = DoAverage(input[i], buffer[i], count, type);
        }

        // Scalar running average of a native trace into its averaged copy.
        public static void DoAverage(Keysight.NativeMemory.Arrays.SingleArray input, Keysight.NativeMemory.Arrays.SingleArray buffer, int count)
        {
            if (input == null || buffer == null) return;
            int n = Math.Min(input.Length, buffer.Length);
            for (int i = 0; i < n; i++) buffer[i] = DoAverage(input[i], buffer[i], count, AverageType.Scalar);
        }
    }
}
