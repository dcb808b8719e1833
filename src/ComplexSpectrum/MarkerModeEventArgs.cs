/*
 * Event argument classes that carry a marker index together with the state a listener needs for
 * marker selection, mode, trace, reference, X value, Y value, I/Q value, band function type and
 * band span notifications. Each one is a plain holder whose constructor copies its arguments into
 * public fields with no checks.
 */
using System;

namespace BriroDor.Measurements.ComplexSpectrum
{
	/// <summary>
	/// Pairs a marker index with its trace type, the smallest payload among these classes.
	/// </summary>
	public class MarkerSelectedEventArgs : System.EventArgs
	{
		public int Index;
        public MarkerTraceType TraceType;

        public MarkerSelectedEventArgs(int index, MarkerTraceType traceType)
		{
			Index = index;
            TraceType = traceType;
		}
	}

	/// <summary>
	/// Carries the new marker mode along with the trace so a listener can act without looking the
	/// marker up.
	/// </summary>
	public class MarkerModeEventArgs : System.EventArgs
	{
		public int Index;
		public eMarkerMode MarkerMode;
        public MarkerTraceType TraceType;
		
		
		public MarkerModeEventArgs(int index,  eMarkerMode markerMode, MarkerTraceType traceType)
		{
			Index = index;
			MarkerMode = markerMode;
            TraceType = traceType;
		}
	}

	public class MarkerTraceEventArgs : System.EventArgs
	{
		public int Index;
        public MarkerTraceType MarkerTrace;
		
		public MarkerTraceEventArgs(int index,  MarkerTraceType markerTrace)
		{
			Index = index;
            MarkerTrace = markerTrace;
		}
	}

	public class MarkerRelativeToEventArgs : System.EventArgs
	{
		public int Index;
		/// <summary>
		/// RelToVal is stored as given; nothing here checks it against Index or against the number
		/// of markers.
		/// </summary>
		public int RelToVal;
		public eMarkerMode MarkerMode;
        public MarkerTraceType TraceType;
		
		public MarkerRelativeToEventArgs(int index, int relToVal,
			eMarkerMode markerMode, MarkerTraceType traceType)
		{
			Index = index;
			RelToVal = relToVal;
			MarkerMode = markerMode;
            TraceType = traceType;
		}
	}

	public class MarkerXValueEventArgs : System.EventArgs
	{
		public int Index;
		public double XVal;
		/// <summary>
		/// XVal and XValAbs are both stored as passed in; this class derives neither one from the
		/// other.
		/// </summary>
		public double XValAbs;
        public eMarkerMode MarkerMode;
        public MarkerTraceType TraceType;
        public bool IsFirstVisited;

		public MarkerXValueEventArgs(int index, double xVal, double xValAbs,
                eMarkerMode markerMode, MarkerTraceType traceType, bool isFirstVisited)
		{
			Index = index;
			XVal = xVal;
			XValAbs = xValAbs;
			MarkerMode = markerMode;
            TraceType = traceType;
            IsFirstVisited = isFirstVisited;
		}
	}

	public class MarkerYValueEventArgs : System.EventArgs
	{
		public int Index;
		public double YVal;
		public eMarkerMode MarkerMode;
        public MarkerTraceType TraceType;
        public bool IsSelected;
        public bool IsMarkerFunction;
        /// <summary>
        /// BandFunctionVal and BandType travel with the Y value so a band function result can be
        /// shown beside it; agreement with IsMarkerFunction is left to the code that raises the
        /// event.
        /// </summary>
        public double BandFunctionVal;
        public eBandFunctionType BandType;
		
		public MarkerYValueEventArgs(int index , double yVal,
			eMarkerMode markerMode, MarkerTraceType traceType, bool isSelected, 
			bool isMarkerFunction, double bandFunctionVal, eBandFunctionType bandType)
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

	public class MarkerIQValueEventArgs : System.EventArgs
	{
		public int Index;
		public double IVal;
		public double QVal;
		public eMarkerMode MarkerMode;
		public MarkerTraceType TraceType;
		public bool IsSelected;
        public bool IsMarkerFunction;
		
		public MarkerIQValueEventArgs(int index , double iVal, double qVal,
			eMarkerMode markerMode, MarkerTraceType traceType, bool isSelected, bool isMarkerFunction)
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

    public class MarkerFunctionTypeEventArgs : System.EventArgs
    {
        public int Index;
        public eBandFunctionType FunctionType;
        public MarkerTraceType TraceType;

        public MarkerFunctionTypeEventArgs(int index, eBandFunctionType functionType, MarkerTraceType traceType)
        {
            Index = index;
            FunctionType = functionType;
            TraceType = traceType;
        }
    }

    public class BandFunctionSpanEventArgs : System.EventArgs
    {
        public int Index;
        public eBandFunctionType FunctionType;
        /// <summary>
        /// Span is a plain double, while the band generator reads band widths from time/frequency
        /// parameter arrays.
        /// </summary>
        public double Span;

        public BandFunctionSpanEventArgs(int index, eBandFunctionType functionType, double span)
        {
            Index = index;
            FunctionType = functionType;
            Span = span;
        }
    }
}
