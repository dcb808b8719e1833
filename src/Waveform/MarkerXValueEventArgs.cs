using System;
using BriroDor.Types;
using BriroDor.Instrument;
using BriroDor.Graph;
using BriroDor.Graph.DrawEngine;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Waveform
{
    /// <summary>
    /// Marker XValue events are purposely not routed through the agt definition files, in 
    /// order to prevent the GPSA from spooling up the visible attribute (thus causing a 
    /// performance bottleneck).
    /// </summary>
    public class MarkerXValueEventArgs : EventArgs
    {
        /// <summary>
        /// XVal carries the value in the marker's current mode; XValAbs always holds the absolute
        /// time.
        /// </summary>
        public int Index;
        public double XVal;
        public double XValAbs;
        public eMarkerMode MarkerMode;
        public MarkerTraceType TraceType;
        public bool IsFirstVisited;
        /// <summary>
        /// Initializes a new instance of the <see cref="MarkerXValueEventArgs"/> class.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="xVal">The xVal.</param>
        /// <param name="xValAbs">The absolute x value.</param>
        public MarkerXValueEventArgs(int index, double xVal, double xValAbs, eMarkerMode markerMode, MarkerTraceType traceType, bool isFirstVisited)
        {
            Index = index;
            XVal = xVal;
            XValAbs = xValAbs;
            MarkerMode = markerMode;
            TraceType = traceType;
            IsFirstVisited = isFirstVisited;
        }
    }
}
