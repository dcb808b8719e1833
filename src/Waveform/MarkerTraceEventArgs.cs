using System;
using BriroDor.Types;
using BriroDor.Instrument;
using BriroDor.Graph;
using BriroDor.Graph.DrawEngine;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Waveform
{
    /// <summary>
    /// Marker Trace events are purposely not routed through the agt definition files, in 
    /// order to prevent the GPSA from spooling up the visible attribute (thus causing a 
    /// performance bottleneck).
    /// </summary>
    public class MarkerTraceEventArgs : EventArgs
    {
        /// <summary>
        /// Index of the marker, with the trace it is now placed on.
        /// </summary>
        public int Index;
        public MarkerTraceType MarkerTrace;

        /// <summary>
        /// Initializes a new instance of the <see cref="MarkerTraceEventArgs"/> class.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="markerTrace">The marker trace.</param>
        public MarkerTraceEventArgs(int index, MarkerTraceType markerTrace)
        {
            Index = index;
            MarkerTrace = markerTrace;
        }
    }
}
