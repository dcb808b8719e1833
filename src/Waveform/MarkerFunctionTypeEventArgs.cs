using System;
using BriroDor.Types;
using BriroDor.Instrument;
using BriroDor.Graph;
using BriroDor.Graph.DrawEngine;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Waveform
{
    /// <summary>
    /// Marker Function Type events are purposely not routed through the agt definition files, in 
    /// order to prevent the GPSA from spooling up the visible attribute (thus causing a 
    /// performance bottleneck).
    /// </summary>
    public class MarkerFunctionTypeEventArgs : EventArgs
    {
        /// <summary>
        /// Index of the marker whose band function type changed.
        /// </summary>
        public int Index;
        public eBandFunctionType FunctionType;
        public MarkerTraceType TraceType;

        /// <summary>
        /// Initializes a new instance of the <see cref="MarkerFunctionTypeEventArgs"/> class.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="functionType">The markerFunctionType.</param>
        public MarkerFunctionTypeEventArgs(int index, eBandFunctionType functionType, 
            MarkerTraceType traceType)
        {
            Index = index;
            FunctionType = functionType;
            TraceType = traceType;
        }
    }
}
