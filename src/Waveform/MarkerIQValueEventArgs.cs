using System;
using BriroDor.Types;
using BriroDor.Instrument;
using BriroDor.Graph;
using BriroDor.Graph.DrawEngine;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Waveform
{
    /// <summary>
    /// Marker IQ Value events are purposely not routed through the agt definition files, in 
    /// order to prevent the GPSA from spooling up the visible attribute (thus causing a 
    /// performance bottleneck).
    /// </summary>
    public class MarkerIQValueEventArgs : EventArgs
    {
        public int Index;
        public double IVal;
        public double QVal;
        public eMarkerMode MarkerMode;
        public MarkerTraceType TraceType;
        public bool IsSelected;
        public bool IsMarkerFunction;
        /// <summary>
        /// Initializes a new instance of the <see cref="MarkerIQValueEventArgs"/> class.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="iVal">The iVal.</param>
        /// <param name="qVal">The qVal.</param>
        /// <param name="isSelected">If the marker is selected</param>
        public MarkerIQValueEventArgs(int index, double iVal, double qVal, eMarkerMode markerMode,
                                MarkerTraceType traceType, bool isSelected, bool isMarkerFunction)
        {
            Index = index;
            IVal = iVal;
            QVal = qVal;
            MarkerMode = markerMode;
            TraceType = traceType;
            IsSelected = isSelected;
            IsMarkerFunction = isMarkerFunction;
        }
    }
}
