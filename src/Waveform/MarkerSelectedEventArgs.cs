using System;
using BriroDor.Types;
using BriroDor.Instrument;
using BriroDor.Graph;
using BriroDor.Graph.DrawEngine;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Waveform
{
    /// <summary>
    /// Marker Select events are purposely not routed through the agt definition files, in 
    /// order to prevent the GPSA from spooling up the visible attribute (thus causing a 
    /// performance bottleneck).
    /// </summary>
    public class MarkerSelectedEventArgs : EventArgs
    {
        /// <summary>
        /// Index of the marker that was selected.
        /// </summary>
        public int Index;
        public MarkerTraceType TraceType;

        /// <summary>
        /// Initializes a new instance of the <see cref="MarkerSelectedEventArgs"/> class.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="traceType">Type of the trace. </param>
        public MarkerSelectedEventArgs(int index, MarkerTraceType traceType)
        {
            Index = index;
            TraceType = traceType;
        }
    }
}
