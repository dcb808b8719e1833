/*
 * Static helpers for demodulation traces: a shared current demodulator type, a check for the WPF
 * presentation, and peak, mean and phase computations over inclusive index ranges of an
 * ArraySegmentEx<double>. The peak and offset finders share one contract: the range must satisfy 0
 * <= startIndex0 < stopIndex0 < trace.Length, otherwise they report a sentinel (Double.MinValue or
 * Double.MaxValue with index -1, or offset 0). The offset-aware peak finders call FindOffset for
 * the window mean first. CalcUnwrapPhaseTrace uses those finders over the first period of a
 * periodic trace to build a continuous phase curve. CalcGroupDelay turns the mean difference of
 * two equal-length traces into a time by dividing by 2π times the modulation rate.
 */
using System;
using System.Windows.Forms;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.MAC;
using BriroDor.GPSA;
using Agilent.Physics;
using Agilent.Common.MemoryManager;
using BriroDor.GpsaTypes;
using System.Diagnostics;

namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// All members are static; the only state is CurrentDemodType, which is shared by all callers.
    /// </summary>
    public class ADemodUtils
    {
        /// <summary>
        /// Demodulator type that is currently active.
        /// </summary>
        public static DemodType CurrentDemodType { get; private set; }

        /// <summary>
        /// Overwrites the shared CurrentDemodType with no validation, so the last caller wins.
        /// </summary>
        public static void SetDemodType(DemodType demodType) 
        {
            CurrentDemodType = demodType;
        }

        /// <summary>
        /// Returns true only when an IPresentation service is registered and its
        /// CurrentPresentation is UiType.Wpf; a missing service or any other UI type yields false.
        /// </summary>
        public static bool IsWpfPresentation()
        {
            bool presentationIsWpf = false;
            IPresentation presentation = InstrumentServiceProvider.GetService<IPresentation>();
            if (presentation != null)
            {
                switch (presentation.CurrentPresentation)
                {
                    case UiType.Wpf:
                    presentationIsWpf = true;
                        break;
                }
            }
            return presentationIsWpf;
        }

        /// <summary>
        /// Find the absolute peak amplitude, starting from startIndex0 through stopIndex0
        /// </summary>
        /// <param name="trace"></param>
        /// <param name="peakValue"></param>
        /// <param name="peakIndex0"></param>
        public static void FindAbsPeak(ArraySegmentEx<double> trace, ref double peakValue, ref int peakIndex0)
        {
            // Searches the whole trace; a trace of zero or one sample gives stopIndex0 <=
            // startIndex0, so the result is the Double.MinValue / -1 sentinel.
            FindAbsPeak(trace, 0, trace.Length - 1, ref peakValue, ref peakIndex0);
        }
        /// <summary>
        /// Returns the largest magnitude in the inclusive range and its index. Example: samples [1,
        /// -3, 3] over 0..2 give 3 at index 1, because only a strictly larger magnitude moves the
        /// index, so ties keep the earliest one.
        /// </summary>
        public static void FindAbsPeak(ArraySegmentEx<double> trace, int startIndex0, int stopIndex0, ref double peakValue, ref int peakIndex0)
        {
            // A range needs at least two samples and a non-negative start; a single-point range
            // such as 5..5 is rejected like an empty one.
            if (startIndex0 >= stopIndex0 || startIndex0 < 0)
            {
                peakValue = Double.MinValue;
                peakIndex0 = -1;
                return;
            }
            // stopIndex0 must lie inside the trace; otherwise the same sentinel is returned
            // without reading any sample.
            if (trace.Length > stopIndex0)
            {
                // Find the peak amplitude and its index in the trace
                int index = startIndex0;
                double value = Math.Abs(trace[startIndex0]);
                for (int i = startIndex0; i <= stopIndex0; i++)
                {
                    double absVal = Math.Abs(trace[i]);                    
                    if (absVal > value)
                    {
                        value = absVal;
                        index = i;
                    }
                }
                peakValue = value;
                peakIndex0 = index;
                return;
            }
            else
            {
                peakValue = Double.MinValue;
                peakIndex0 = -1;
                return;
            }
        }
        /// <summary>
        /// Signed maximum of the inclusive range, with the same range rules and sentinel as
        /// FindAbsPeak; for [1, -3, 2] it returns 2 at index 2.
        /// </summary>
        public static void FindPositivePeak(ArraySegmentEx<double> trace, int startIndex0, int stopIndex0, ref double peakValue, ref int peakIndex0)
        {
            if (startIndex0 >= stopIndex0 || startIndex0 < 0)
            {
                peakValue = Double.MinValue;
                peakIndex0 = -1;
                return;
            }
            if (trace.Length > stopIndex0)
            {
                // Find the peak amplitude and its index in the trace
                int index = startIndex0;
                double value = trace[startIndex0];
                for (int i = startIndex0; i <= stopIndex0; i++)
                {
                    // The sample is taken with its sign; no absolute value is applied here.
                    double absVal = trace[i];
                    if (absVal > value)
                    {
                        value = absVal;
                        index = i;
                    }
                }
                peakValue = value;
                peakIndex0 = index;
                return;
            }
            else
            {
                peakValue = Double.MinValue;
                peakIndex0 = -1;
                return;
            }
        }
        /// <summary>
        /// Signed minimum of the inclusive range; its failure sentinel is Double.MaxValue with
        /// index -1 rather than MinValue. For [1, -3, 2] it returns -3 at index 1.
        /// </summary>
        public static void FindNegativePeak(ArraySegmentEx<double> trace, int startIndex0, int stopIndex0, ref double peakValue, ref int peakIndex0)
        {
            if (startIndex0 >= stopIndex0 || startIndex0 < 0)
            {
                peakValue = Double.MaxValue;
                peakIndex0 = -1;
                return;
            }
            if (trace.Length > stopIndex0)
            {
                // Find the peak amplitude and its index in the trace
                int index = startIndex0;
                double value = trace[startIndex0];
                for (int i = startIndex0; i <= stopIndex0; i++)
                {
                    double absVal = trace[i];
                    if (absVal < value)
                    {
                        value = absVal;
                        index = i;
                    }
                }
                peakValue = value;
                peakIndex0 = index;
                return;
            }
            else
            {
                peakValue = Double.MaxValue;
                peakIndex0 = -1;
                return;
            }
        }

        /// <summary>
        /// Mean of the inclusive range. The guard ensures at least two samples, so count is never
        /// zero; for [2, 4, 6] over 0..2 the offset is 4. Invalid ranges report 0, which cannot be
        /// told apart from a true zero mean.
        /// </summary>
        public static void FindOffset(ArraySegmentEx<double> trace, int startIndex0, int stopIndex0, ref double offset)
        {
            if (startIndex0 >= stopIndex0 || startIndex0 < 0)
            {
                offset = 0;
                return;
            }
            if (trace.Length > stopIndex0)
            {
                double valSum = 0;
                int count = 0;
                for (int i = startIndex0; i <= stopIndex0; i++)
                {
                    valSum += trace[i];
                    count++;
                }
                offset = valSum / count;
                return;
            }
            offset = 0;
            return;
        }
        /// <summary>
        /// Computes the same mean as FindOffset, then subtracts it in place from each sample in the
        /// range, so the caller's trace is changed; samples outside the range keep their values.
        /// For [2, 4, 6] over 0..2 the trace becomes [-2, 0, 2].
        /// </summary>
        public static void FindAndRemoveOffset(ArraySegmentEx<double> trace, int startIndex0, int stopIndex0, ref double offset)
        {
            if (startIndex0 >= stopIndex0 || startIndex0 < 0)
            {
                offset = 0;
                return;
            }
            if (trace.Length > stopIndex0)
            {
                double valSum = 0;
                int count = 0;
                for (int i = startIndex0; i <= stopIndex0; i++)
                {
                    valSum += trace[i];
                    count++;
                }
                offset = valSum / count;
                for (int i = startIndex0; i <= stopIndex0; i++)
                {
                    trace[i] -= offset;
                }

                return;
            }
            offset = 0;
            return;
        }
        /// <summary>
        /// Peak of |sample - mean| over the range, leaving the trace unchanged. Example: [0, 0, 6]
        /// has mean 2 and deviations 2, 2, 4, so the result is 4 at index 2.
        /// </summary>
        public static void FindAbsPeakAfterRemoveOffset(ArraySegmentEx<double> trace, int startIndex0, int stopIndex0, ref double peakValue, ref int peakIndex0)
        {
            if (startIndex0 >= stopIndex0 || startIndex0 < 0)
            {
                peakValue = Double.MinValue;
                peakIndex0 = -1;
                return;
            }
            if (trace.Length > stopIndex0)
            {
                double offset = 0;
                // FindOffset repeats the range check, which has already passed here, so offset is
                // the true window mean.
                FindOffset(trace, startIndex0, stopIndex0, ref offset);
                // Find the peak amplitude and its index in the trace
                int index = startIndex0;
                double value = Math.Abs(trace[startIndex0] - offset);
                for (int i = startIndex0; i <= stopIndex0; i++)
                {
                    double shiftedVal = Math.Abs(trace[i] - offset);
                    if (shiftedVal > value)
                    {
                        value = shiftedVal;
                        index = i;
                    }
                }
                peakValue = value;
                peakIndex0 = index;
                return;
            }
            else
            {
                peakValue = Double.MinValue;
                peakIndex0 = -1;
                return;
            }
        }
        /// <summary>
        /// Signed maximum of sample minus the window mean; for [0, 0, 6] it returns 4 at index 2.
        /// CalcUnwrapPhaseTrace uses it to locate the positive peak in the first period.
        /// </summary>
        public static void FindPositivePeakAfterRemoveOffset(ArraySegmentEx<double> trace, int startIndex0, int stopIndex0, ref double peakValue, ref int peakIndex0)
        {
            if (startIndex0 >= stopIndex0 || startIndex0 < 0)
            {
                peakValue = Double.MinValue;
                peakIndex0 = -1;
                return;
            }
            if (trace.Length > stopIndex0)
            {
                double offset = 0;
                FindOffset(trace, startIndex0, stopIndex0, ref offset);
                // Find the peak amplitude and its index in the trace
                int index = startIndex0;
                double value = trace[startIndex0] - offset;
                for (int i = startIndex0; i <= stopIndex0; i++)
                {
                    double shiftedVal = trace[i] - offset;
                    if (shiftedVal > value)
                    {
                        value = shiftedVal;
                        index = i;
                    }
                }
                peakValue = value;
                peakIndex0 = index;
                return;
            }
            else
            {
                peakValue = Double.MinValue;
                peakIndex0 = -1;
                return;
            }
        }
        /// <summary>
        /// Signed minimum of sample minus the window mean, with Double.MaxValue / -1 on invalid
        /// input; for [0, 0, 6] the first two samples both give -2, and the earlier index 0 is
        /// kept.
        /// </summary>
        public static void FindNegativePeakAfterRemoveOffset(ArraySegmentEx<double> trace, int startIndex0, int stopIndex0, ref double peakValue, ref int peakIndex0)
        {
            if (startIndex0 >= stopIndex0 || startIndex0 < 0)
            {
                peakValue = Double.MaxValue;
                peakIndex0 = -1;
                return;
            }
            if (trace.Length > stopIndex0)
            {
                double offset = 0;
                FindOffset(trace, startIndex0, stopIndex0, ref offset);
                // Find the peak amplitude and its index in the trace
                int index = startIndex0;
                double value = trace[startIndex0] - offset;
                for (int i = startIndex0; i <= stopIndex0; i++)
                {
                    double shiftedVal = trace[i] - offset;
                    if (shiftedVal < value)
                    {
                        value = shiftedVal;
                        index = i;
                    }
                }
                peakValue = value;
                peakIndex0 = index;
                return;
            }
            else
            {
                peakValue = Double.MaxValue;
                peakIndex0 = -1;
                return;
            }
        }
        /// <summary>
        /// Calculate UnWrapPhase Trace
        /// </summary>
        /// <param name="source"> the input trace</param>
        /// <param name="sourceDurationTime"> source duration time  </param>
        /// <param name="period"> the reference period time </param>
        /// <param name="normalizeFactor"> the reference normalizeFactor should be the Positive last phase peak</param>
        /// <param name="unWrapPhase"> the output </param>
        public static void CalcUnwrapPhaseTrace(ArraySegmentEx<double> source, double sourceDurationTime, double period, double normalizeFactor, ArraySegmentEx<double> unWrapPhase)
        {
            // Fewer than two samples give no sample spacing. Failure is reported as a one-element
            // NaN output, both here and at the peak check below.
            if (source.Length < 2)
            {
                unWrapPhase.Resize(1);
                unWrapPhase[0] = Double.NaN;
                return;
            }
            if (unWrapPhase.Length != source.Length)
            {
                // unWrapPhase is resized to match source, so each input sample gets one phase
                // value.
                unWrapPhase.Resize(source.Length);
            }
            // Sample spacing, with the samples taken to span sourceDurationTime end to end.
            // Example: 1001 samples over 1 s give deltaTime = 0.001; a period of 0.1 then makes
            // phasePeakIndex 100, the index one period after the start.
            double deltaTime = sourceDurationTime / (source.Length - 1);
            int phasePeakIndex = (int)Math.Floor(period / deltaTime);
            double halfPhasePeakTime = period / 2;
            double normalizeFac = normalizeFactor;
            // Find the peak amplitude and its index in the trace
            double posPeakValue = Double.MinValue;
            int posPeakIndex = -1;
            // Both peaks are searched only within the first period, 0..phasePeakIndex, using that
            // window's mean. If the period runs past the end of the trace, or is shorter than one
            // sample spacing, the finders return -1 and the NaN result below follows.
            ADemodUtils.FindPositivePeakAfterRemoveOffset(source, 0, phasePeakIndex, ref posPeakValue, ref posPeakIndex);
            // Find the peak amplitude and its index in the trace
            double negPeakValue = Double.MaxValue;
            int negPeakIndex = -1;
            ADemodUtils.FindNegativePeakAfterRemoveOffset(source, 0, phasePeakIndex, ref negPeakValue, ref negPeakIndex);
            double offset = 0;
            // The value mapped to phase is centered with the mean of the whole trace, not the
            // first-period mean used for peak finding.
            ADemodUtils.FindOffset(source, 0, source.Length - 1, ref offset);
            if (posPeakIndex == -1 || negPeakIndex == -1)
            {
                unWrapPhase.Resize(1);
                unWrapPhase[0] = Double.NaN;
                return;
            }
            int pn = 1;
            int j = 0;
            // Whichever peak comes earlier anchors the unwrapping. Equal indices occur when every
            // sample in the window has the same value, and they take the else branch.
            if (posPeakIndex < negPeakIndex)
            {
                for (int i = posPeakIndex; i < source.Length; i++)
                {
                    // The integer quotient counts whole half periods elapsed since the positive
                    // peak; even counts use +acos (falling from the peak) and odd counts use
                    // -acos.
                    if ((int)(((i - posPeakIndex) * deltaTime) / halfPhasePeakTime) % 2 == 0)
                    {
                        pn = 1;
                    }
                    else
                    {
                        pn = -1;
                    }

                    int m = (int)(((i - posPeakIndex) * deltaTime) / halfPhasePeakTime);

                    if (m > 0)
                    {
                        // j counts completed 2π turns: m = 1 or 2 gives j = 1, and m = 3 or 4
                        // gives j = 2. While m is 0, j keeps its initial 0.
                        j = (int)Math.Floor((m - 0.1) / 2) + 1;
                    }
                    double tempCheckVal = (source[i] - offset) / normalizeFac;
                    // The normalized sample is clamped to [-1, 1] because Math.Acos returns NaN
                    // outside that interval.
                    if (tempCheckVal > 1)
                    {
                        tempCheckVal = 1;
                    }
                    if (tempCheckVal < -1)
                    {
                        tempCheckVal = -1;
                    }
                    double aCosVal = Math.Acos(tempCheckVal);
                    // At the positive peak acos(1) = 0 gives phase 0, and half a period later
                    // acos(-1) = π gives π. The next half period gives 2π - acos, rising from π to
                    // 2π, and so on, so the phase grows continuously.
                    unWrapPhase[i] = (j * 2.0 * Math.PI) + (pn * aCosVal);
                }

                // Samples before the positive peak get -acos, in [-π, 0], which reaches 0 at the
                // peak and joins the first segment.
                for (int i = 0; i < posPeakIndex; i++)
                {
                    double tempCheckVal = (source[i] - offset) / normalizeFac;
                    if (tempCheckVal > 1)
                    {
                        tempCheckVal = 1;
                    }
                    if (tempCheckVal < -1)
                    {
                        tempCheckVal = -1;
                    }
                    double aCosVal = Math.Acos(tempCheckVal);
                    unWrapPhase[i] = (0 - aCosVal);
                }
                return;
            }
            else
            {
                // When the negative peak comes first, the half periods are counted from it
                // instead, even counts use -acos and j starts at 1. The phase is then 2π - π = π
                // at the negative peak and rises to 2π at the next positive peak.
                for (int i = negPeakIndex; i < source.Length; i++)
                {
                    if ((int)(((i - negPeakIndex) * deltaTime) / halfPhasePeakTime) % 2 == 0)
                    {
                        pn = -1;
                    }
                    else
                    {
                        pn = 1;
                    }
                    int m = (int)(((i - negPeakIndex) * deltaTime) / halfPhasePeakTime);
                    // m = 0 or 1 gives j = 1, and m = 2 or 3 gives j = 2. With pn alternating -1,
                    // +1, the segments run π..2π, 2π..3π and 3π..4π.
                    j = (int)Math.Floor((m + 0.9) / 2) + 1;

                    double tempCheckVal = (source[i] - offset) / normalizeFac;
                    if (tempCheckVal > 1)
                    {
                        tempCheckVal = 1;
                    }
                    if (tempCheckVal < -1)
                    {
                        tempCheckVal = -1;
                    }
                    double aCosVal = Math.Acos(tempCheckVal);
                    unWrapPhase[i] = (j * 2.0 * Math.PI) + (pn * aCosVal);
                }
                // Samples before the negative peak get plain acos, in [0, π], which reaches π at
                // the negative peak and meets the first segment there.
                for (int i = 0; i < negPeakIndex; i++)
                {
                    double tempCheckVal = (source[i] - offset) / normalizeFac;
                    if (tempCheckVal > 1)
                    {
                        tempCheckVal = 1;
                    }
                    if (tempCheckVal < -1)
                    {
                        tempCheckVal = -1;
                    }
                    double aCosVal = Math.Acos(tempCheckVal);
                    unWrapPhase[i] = aCosVal;
                } 
                return;       
            }
        }

        /// <summary>
        /// Calculate Group Delay
        /// </summary>
        /// <param name="source1"> memory block 1 </param>
        /// <param name="source2"> memory block 2 </param>
        /// <param name="modulationRate"> the modulation rate</param>
        /// <param name="groupDelay"> the result</param>
        /// <returns></returns>
        public static bool CalcGroupDelay(ArraySegmentEx<double> source1, ArraySegmentEx<double> source2, double modulationRate, ref double groupDelay)
        {
            // Traces of different lengths give NaN and false; equal lengths always return true.
            if (source1.Length != source2.Length)
            {
                groupDelay = Double.NaN;
                return false;
            }
            int stopIndex0 = source1.Length;
            double grpDelay = 0;
            for (int i = 0; i < stopIndex0; i++)
            {
                double tmp = source1[i] - source2[i];
                grpDelay += tmp;
            }
            // Mean of source1 - source2, divided by 2π and by modulationRate. Example: a mean
            // difference of 0.2π with modulationRate 1000 gives 0.1 / 1000 = 1e-4. Two empty
            // traces give 0 / 0 = NaN while still returning true.
            groupDelay = (grpDelay / 2.0 / Math.PI / modulationRate) / stopIndex0;
            return true;
        }
    }
}
