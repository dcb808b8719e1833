using System;

namespace BriroDor.Measurements.ChannelPower
{

    /// <summary>
    /// Stores the new trace data
    /// </summary>
    public class TraceDataEventArgs : EventArgs
    {
        #region Public Data
        /// <summary>
        /// Delta between points in the trace
        /// </summary>
        public double _xDelta;
        /// <summary>
        /// X axis value for first point in trace
        /// </summary>
        public double _xStart;
        /// <summary>
        /// Trace values
        /// </summary>
        public double[] _trace;
        /// <summary>
        /// Number of points in the trace
        /// </summary>
        public int _numPoints;

        /// <summary>
        /// Number of valid points in the trace
        /// </summary>
        public int _numValidPoints;

        /// <summary>
        /// Index of trace (for multiple traces)
        /// </summary>
        public int _index;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public TraceDataEventArgs(int traceNum, double start, double delta, double[] theTrace, int points, int validPoints)
        {
            // Plain holder; the trace array is stored by reference, so the sender should not reuse
            // the buffer while handlers still read it.
            _index = traceNum;
            _xDelta = delta;
            _xStart = start;
            _trace = theTrace;
            _numPoints = points;
            // Only the first validPoints entries of the trace hold data; the rest up to points are
            // padding.
            _numValidPoints = validPoints;
        }
    }
}
