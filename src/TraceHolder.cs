/*
 * Holds result data for three trace kinds: an XY pair holder wrapping a float array segment, a
 * delta trace with start frequency and span, and a zero span trace with an optional unseen trace.
 * Only XYPairResultTraceHolder has behaviour: its Clear shrinks the wrapped segment to zero and
 * zeroes both point counts. The other two classes are property bags whose setters store values as
 * given, including array references. A caller that keeps an array after assigning it therefore
 * shares it with the holder.
 */
using System;

using Agilent.Common.MemoryManager;
using BriroDor.Vsa.Interfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class XYPairResultTraceHolder : IXYPairResultTraceHolder
    {
        private readonly IArraySegmentEx<float> _arraySegmentEx;
        /// <summary>
        /// The segment may be null; Clear checks for that before touching it.
        /// </summary>
        public XYPairResultTraceHolder(IArraySegmentEx<float> arraySegmentEx)
        {
            _arraySegmentEx = arraySegmentEx;
        }

        public void Clear()
        {
            // With no segment, Clear returns at once and leaves NumberOfPoints and
            // ValidNumberOfPoints unchanged.
            if (_arraySegmentEx == null)
            {
                return;
            }
            _arraySegmentEx.Resize(0);
            NumberOfPoints = 0;
            ValidNumberOfPoints = 0;
        }
        
        #region IXYPairResultTrace
        /// <summary>
        /// These counts are not tied to the segment's size, and Clear is the only member here that
        /// changes them.
        /// </summary>
        public int NumberOfPoints { get; set; }
        public int ValidNumberOfPoints { get; set; }
        #endregion
    }

    public class DeltaTraceHolder : IDeltaTraceHolder
    {

        #region IDeltaTrace
        /// <summary>
        /// The array is stored by reference, and NumberOfPoints and ValidNumberOfPoints are never
        /// checked against its length.
        /// </summary>
        private double[] m_resultTrace;

        public double[] ResultTrace
        {
            get { return m_resultTrace; }
            set { m_resultTrace = value; }
        }

        private double m_startFrequency;

        public double StartFrequency
        {
            get { return m_startFrequency; }
            set { m_startFrequency = value; }
        }

        private double m_span;

        public double Span
        {
            get { return m_span; }
            set { m_span = value; }
        }

        private int m_numberOfPoints;

        public int NumberOfPoints
        {
            get { return m_numberOfPoints; }
            set { m_numberOfPoints = value; }
        }

        private int m_validNumberOfPoints;

        public int ValidNumberOfPoints
        {
            get { return m_validNumberOfPoints; }
            set { m_validNumberOfPoints = value; }
        }
        #endregion
    }

    public class ZeroSpanTraceHolder : IZeroSpanTraceHolder
    {
        #region IZeroSpanTrace Members

        private int m_dataAmount;
        public int DataAmount
        {
            get
            {
                return m_dataAmount;
            }
            set
            {
                m_dataAmount = value;
            }
        }

        private int m_numberOfValidPoints;
        public int NumberOfValidPoints
        {
            get
            {
                return m_numberOfValidPoints;
            }
            set
            {
                m_numberOfValidPoints = value;
            }
        }

        /// <summary>
        /// The field is named m_xPos but is exposed as TraceIndex.
        /// </summary>
        private double[] m_xPos;
        public double[] TraceIndex
        {
            get
            {
                return m_xPos;
            }
            set 
            {
                m_xPos = value;
            }
        }

        private double[] m_trace;
        public double[] Trace
        {
            get
            {
                return m_trace;
            }
            set
            {
                m_trace = value;
            }
        }

        private double m_sweepTime;
        public double SweepTime
        {
            get
            {
                return m_sweepTime;
            }
            set
            {
                m_sweepTime = value;
            }
        }

        /// <summary>
        /// The flag and UnseenTrace are independent, and nothing here requires UnseenTrace to be
        /// set when the flag is true.
        /// </summary>
        private bool m_enableUnseenTrace;
        public bool EnableUnseenTrace
        {
            get
            {
                return m_enableUnseenTrace;
            }
            set
            {
                m_enableUnseenTrace = value;
            }
        }

        private double[] m_unseenTrace;
        public double[] UnseenTrace
        {
            get
            {
                return m_unseenTrace;
            }
            set
            {
                m_unseenTrace = value;
            }
        }

        #endregion
    }
}
