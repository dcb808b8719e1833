using System;
using BriroDor.Types;
using BriroDor.Instrument;
using BriroDor.Graph;
using BriroDor.Graph.DrawEngine;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Waveform
{
    /// <summary>
    /// Marker Y Value events are purposely not routed through the agt definition files, in 
    /// order to prevent the GPSA from spooling up the visible attribute (thus causing a 
    /// performance bottleneck).
    /// </summary>
    public class MarkerYValueEventArgs : EventArgs
    {
        /// <summary>
        /// BandFunctionVal and BandType are filled in together with IsMarkerFunction, to carry the
        /// band function result.
        /// </summary>
        public int Index;
        public double YVal;
        public eMarkerMode MarkerMode;
        public MarkerTraceType TraceType;
        public bool IsSelected;
        public bool IsMarkerFunction;
        public double BandFunctionVal;
        public eBandFunctionType BandType;
        /// <summary>
        /// Initializes a new instance of the <see cref="MarkerYValueEventArgs"/> class.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="yVal">The yVal.</param>
        /// <param name="markerMode">The marker mode.</param>
        /// <param name="traceType">Type of the trace. </param>
        /// <param name="isSelected">If the marker is selected</param>
        /// <param name="bandFunctionVal">Function result</param>
        public MarkerYValueEventArgs(int index, double yVal, eMarkerMode markerMode, 
            MarkerTraceType traceType, bool isSelected, bool isMarkerFunction, 
            double bandFunctionVal, eBandFunctionType bandType)
        {
            Index = index;
            YVal = yVal;
            MarkerMode = markerMode;
            TraceType = traceType;
            IsSelected = isSelected;
            IsMarkerFunction = isMarkerFunction;
            BandFunctionVal = bandFunctionVal;
            BandType = bandType;
        }
    }
}
