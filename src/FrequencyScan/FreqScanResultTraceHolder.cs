/*
 * Holds a snapshot of frequency scan result settings: point counts, total sweep time, scan type,
 * EMC standard, per-trace detector and on/off state, and one array per setting indexed by scan
 * range. It is a plain property bag: no setter validates, copies or derives anything. Every array
 * is stored and returned as the same reference, so an edit made through the caller's array or
 * through the getter is seen by everyone holding it.
 */
using BriroDor.Types;
using BriroDor.GPSA;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// Besides the AmpcorHandler auto-property, every property reads and writes exactly one backing
    /// field. Nothing ties the fields together, so any consistency between them is the caller's
    /// responsibility.
    /// </summary>
    public class FreqScanResultTraceHolder
    {
        #region properties
        private int m_totalNumberOfPoints;
        /// <summary>
        /// Kept separately from m_totalNumberOfPoints; no code here enforces any relation between
        /// the two counts.
        /// </summary>
        private int m_validTotalNumberOfPoints;
        private double m_totalSweepTime;
        private ScanType m_scanType;
        private SignalListEMCStd m_emcStandard;
        private bool m_useAntennaUnit;

        /// <summary>
        /// m_detector and m_traceState are separate arrays, and nothing here checks that their
        /// lengths match.
        /// </summary>
        private Detector[] m_detector;
        private bool[] m_traceState;

        /// <summary>
        /// The per-range arrays start as null and stay null until assigned. Their lengths are never
        /// checked against each other, so a caller indexing them together by range must size them
        /// alike.
        /// </summary>
        private double[] m_rangeStartFreq;
        private double[] m_rangeStopFreq;
        private double[] m_rangeMeasTime;
        /// <summary>
        /// Flag arrays such as this one sit next to the value arrays they pair with by name, but
        /// they are stored independently of them.
        /// </summary>
        private bool[] m_rangeMeasTimeMode;
        private double[] m_rangeRbw;
        private double[] m_rangeRbwx;
        private bool[] m_rangeRbwMode;
        private double[] m_rangeAtten;
        private bool[] m_rangeIntPreamp;
        private double[] m_rangeStepSize;
        private bool[] m_rangeStepSizeMode;
        private bool[] m_rangeScanPointsMode;
        private double[] m_rangeScanTime;
        private bool[] m_rangeScanTimeMode;
        /// <summary>
        /// Like every range array, these integer arrays are held by reference without copying.
        /// </summary>
        private int[] m_rangeNum;
        private int[] m_rangePoint;
        private int[] m_rangeAccPoints;
        private bool[] m_isRangeInLogScan;
        private double[] m_rangeLogPercentage;

        /// <summary>
        /// Null until assigned; the holder only stores the handler and never calls it.
        /// </summary>
        public IAmpcorHandler AmpcorHandler { get; set; }
        public int TotalNumberOfPoints
        {
            get
            {
                return m_totalNumberOfPoints;
            }
            set
            {
                m_totalNumberOfPoints = value;
            }
        }
        public int ValidTotalNumberOfPoints
        {
            get
            {
                return m_validTotalNumberOfPoints;
            }
            set
            {
                m_validTotalNumberOfPoints = value;
            }
        }
        public double TotalSweepTime
        {
            get
            {
                return m_totalSweepTime;
            }
            set
            {
                m_totalSweepTime = value;
            }
        }
        /// <summary>
        /// The getter returns the stored array itself, so writes to its elements change the
        /// holder's contents.
        /// </summary>
        public Detector[] TraceDetector
        {
            get
            {
                return m_detector;
            }
            set
            {
                m_detector = value;
            }
        }
        public bool[] TraceState
        {
            get
            {
                return m_traceState;
            }
            set
            {
                m_traceState = value;
            }
        }
        public ScanType ScanType
        {
            get
            {
                return m_scanType;
            }
            set
            {
                m_scanType = value;
            }
        }
        public SignalListEMCStd EMCStandard
        {
            get
            {
                return m_emcStandard;
            }
            set
            {
                m_emcStandard = value;
            }
        }
        public bool UseAntennaUnit
        {
            get
            {
                return m_useAntennaUnit;
            }
            set
            {
                m_useAntennaUnit = value;
            }
        }
		public double[] RangeStartFreq
		{
			get
			{
				return m_rangeStartFreq;
			}
			set
			{
				m_rangeStartFreq = value;
			}
		}
		public double[] RangeStopFreq
		{
			get
			{
				return m_rangeStopFreq;
			}
			set
			{
				m_rangeStopFreq = value;
			}
		}
		public double[] RangeMeasTime
		{
			get
			{
				return m_rangeMeasTime;
			}
			set
			{
				m_rangeMeasTime = value;
			}
		}
		public bool[] RangeMeasTimeMode
		{
			get
			{
				return m_rangeMeasTimeMode;
			}
			set
			{
				m_rangeMeasTimeMode = value;
			}
		}
		public double[] RangeRBW
		{
			get
			{
				return m_rangeRbw;
			}
			set
			{
				m_rangeRbw = value;
			}
		}
		public double[] RangeRBWX
		{
			get
			{
				return m_rangeRbwx;
			}
			set
			{
				m_rangeRbwx = value;
			}
		}
		public bool[] RangeRBWMode
		{
			get
			{
				return m_rangeRbwMode;
			}
			set
			{
				m_rangeRbwMode = value;
			}
		}
		public double[] RangeAtten
		{
			get
			{
				return m_rangeAtten;
			}
			set
			{
				m_rangeAtten = value;
			}
		}
		public bool[] RangeIntPreamp
		{
			get
			{
				return m_rangeIntPreamp;
			}
			set
			{
				m_rangeIntPreamp = value;
			}
		}
		public double[] RangeStepSize
		{
			get
			{
				return m_rangeStepSize;
			}
			set
			{
				m_rangeStepSize = value;
			}
		}
		public bool[] RangeStepSizeMode
		{
			get
			{
				return m_rangeStepSizeMode;
			}
			set
			{
				m_rangeStepSizeMode = value;
			}
		}
		public bool[] RangeScanPointsMode
		{
			get
			{
				return m_rangeScanPointsMode;
			}
			set
			{
				m_rangeScanPointsMode = value;
			}
		}
		public double[] RangeScanTime
		{
			get
			{
				return m_rangeScanTime;
			}
			set
			{
				m_rangeScanTime = value;
			}
		}
		public bool[] RangeScanTimeMode
		{
			get
			{
				return m_rangeScanTimeMode;
			}
			set
			{
				m_rangeScanTimeMode = value;
			}
		}
		public int[] RangeNum
		{
			get
			{
				return m_rangeNum;
			}
			set
			{
				m_rangeNum = value;
			}
		}
		/// <summary>
		/// RangePoints is backed by m_rangePoint.
		/// </summary>
		public int[] RangePoints
		{
			get
			{
				return m_rangePoint;
			}
			set
			{
				m_rangePoint = value;
			}
		}
		public int[] RangeAccPoints
		{
			get
			{
				return m_rangeAccPoints;
			}
			set
			{
				m_rangeAccPoints = value;
			}
		}
		public bool[] IsRangeInLogScan
		{
			get
			{
				return m_isRangeInLogScan;
			}
			set
			{
				m_isRangeInLogScan = value;
			}
		}
		/// <summary>
		/// Stored as given; no range check is applied to the percentages.
		/// </summary>
		public double[] RangeLogPercentage
		{
			get
			{
				return m_rangeLogPercentage;
			}
			set
			{
				m_rangeLogPercentage = value;
			}
		}
		#endregion
	}
}
