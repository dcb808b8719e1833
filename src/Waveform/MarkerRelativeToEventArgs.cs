using System;
using BriroDor.Types;
using BriroDor.Instrument;
using BriroDor.Graph;
using BriroDor.Graph.DrawEngine;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Waveform
{
    /// <summary>
    /// Marker Relative To events are purposely not routed through the agt definition files, in 
    /// order to prevent the GPSA from spooling up the visible attribute (thus causing a 
    /// performance bottleneck).
    /// </summary>
    public class MarkerRelativeToEventArgs : EventArgs
    {
        /// <summary>
        /// RelToVal holds the index of the marker that this marker is relative to.
        /// </summary>
        public int Index;
        public int RelToVal;
        public eMarkerMode MarkerMode;
        public MarkerTraceType TraceType;

        /// <summary>
        /// Initializes a new instance of the <see cref="MarkerRelativeToEventArgs"/> class.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="relToVal">The marker.</param>
        /// <param name="markerMode">The marker mode.</param>
        /// <param name="traceType">Type of the trace. </param>
        public MarkerRelativeToEventArgs(int index, int relToVal, eMarkerMode markerMode, MarkerTraceType traceType)
        {
            Index = index;
            RelToVal = relToVal;
            MarkerMode = markerMode;
            TraceType = traceType;
        }
    }
}
