using System;
using BriroDor.Types;
using BriroDor.Instrument;
using BriroDor.Graph;
using BriroDor.Graph.DrawEngine;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Waveform
{
    /// <summary>
    /// Marker Mode events are purposely not routed through the agt definition files, in 
    /// order to prevent the GPSA from spooling up the visible attribute (thus causing a 
    /// performance bottleneck).
    /// </summary>
    public class MarkerModeEventArgs : EventArgs
    {
        /// <summary>
        /// Index of the marker whose mode changed.
        /// </summary>
        public int Index;
        public eMarkerMode MarkerMode;
        public MarkerTraceType TraceType;

        /// <summary>
        /// Initializes a new instance of the <see cref="MarkerModeEventArgs"/> class.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="markerMode">The marker mode.</param>
        /// <param name="traceType">Type of the trace. </param>
        public MarkerModeEventArgs(int index, eMarkerMode markerMode, MarkerTraceType traceType)
        {
            Index = index;
            MarkerMode = markerMode;
            TraceType = traceType;
        }
    }
}
