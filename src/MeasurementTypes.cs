using System;
using BriroDor.GPSA;
using BriroDor.Types;
using Keysight.NativeMemory.Arrays;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Result of a spectrogram trace
    /// </summary>
    public struct SpectrogramResult
    {
        /// <summary>
        /// default(SpectrogramResult) leaves XData and timePlots null and all counts zero.
        /// </summary>
        public int TraceIndex;
        public long AbsoluteStartTime;
        public int NumberOfPoints;
        public int Depth;
        /// <summary>
        /// XData is an array reference, so copying this struct shares the array rather than
        /// duplicating its elements.
        /// </summary>
        public double[] XData;
        public ITimePlots timePlots;
    }

    /// <summary>
    /// Result of a trace
    /// </summary>
    public struct TraceResult
    {
        /// <summary>
        /// default(TraceResult) has Index and NumberOfPoints at zero and ResultType at its zero
        /// value.
        /// </summary>
        public int Index;
        public int NumberOfPoints;
        public DoubleArray XValue;
        public DoubleArray YValue;
        public TraceResultType ResultType;
    }

    /// <summary>
    /// Delegate taking a string argument
    /// </summary>
    public delegate void StringArgDel(string val);

    /// <summary>
    /// Delegate deciding the pass/fail state shown for a measurement
    /// </summary>
    public delegate bool UpdateDisplayPassFailHandler(MeasurementInfo info);

    /// <summary>
    /// Delegate providing the text shown for a measurement
    /// </summary>
    public delegate string UpdateDisplayTextHandler(MeasurementInfo info);

    /// <summary>
    /// Delegate providing the text shown for a measurement item
    /// </summary>
    public delegate string UpdateMeasItemTextHandler(MeasurementInfoItemDefinition info);
}
