using System;
using BriroDor.Types;
using BriroDor.Instrument;
using BriroDor.Graph;
using BriroDor.Graph.DrawEngine;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Waveform
{
    /// <summary>
    /// Marker Function Span events are purposely not routed through the agt definition files, in 
    /// order to prevent the GPSA from spooling up the visible attribute (thus causing a 
    /// performance bottleneck).
    /// </summary>
    public class BandFunctionSpanEventArgs : EventArgs
    {
        /// <summary>
        /// Span is the band width in time units, carried together with the function type that uses
        /// it.
        /// </summary>
        public int Index;
        public eBandFunctionType FunctionType;
        public double Span;

        /// <summary>
        /// Initializes a new instance of the <see cref="BandFunctionSpanEventArgs"/> class.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="functionType">The markerFunctionType.</param>
        /// <param name="span">The span Value.</param>
        public BandFunctionSpanEventArgs(int index, eBandFunctionType functionType, double span)
        {
            Index = index;
            FunctionType = functionType;
            Span = span;
        }
    }
}
