/*
 * Turns one acquisition of magnitude-squared IQ samples, plus the burst start and width times
 * found by the measurement object, into power-versus-time results. These results are averaged
 * traces, max/min hold traces, per-point limit masks, per-region power statistics, a limit
 * pass/fail flag and a flat SCPI result array. GetMacResults copies the acquisition facts,
 * DoAverage builds the averaged traces, and DoLimitChecking then runs a fixed chain in which each
 * step reads arrays filled by the previous one. Results are written into parameters fetched once
 * from the data dictionary in the constructor. The -999 sentinel marks a missing value and is
 * turned into NaN for SCPI.
 */
using System;
using System.Collections;
using Keysight.SA.Data;
using BriroDor.MAC;
using BriroDor.Measurements.Misc;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.Utils;
using BriroDor.Dsp;
using Agilent.Common.MemoryManager;
using MacPvT1xev = BriroDor.MAC.PvT1xev;

namespace BriroDor.Measurements.PvT1xev
{
    /// <summary>
    /// Owns the working buffers and run-time arrays for one measurement. PrepareResources must run
    /// before the first acquisition, and ReleaseResources drops the arrays when the measurement is
    /// no longer used.
    /// </summary>
    public class ResultsGenerator : ResultsGeneratorBase
    {
        /// <summary>
        /// Source of every named parameter this class reads or writes; BindResultData caches most
        /// of them, and a few are looked up again on each use.
        /// </summary>
        private IDataDictionary m_data;
        private MacPvT1xev m_MacMeas;

        private IBooleanParameter m_averageState;
        private IIntParameter m_averageNumber;
        private IIntParameter m_averageCounter;
        private IEnumParameter m_AverageType;
        /// <summary>
        /// Set by InitializeMaxMinHoldTrace and cleared only in DoAverage after an acquisition that
        /// found a burst, so a request to restart the holds survives acquisitions without a burst.
        /// </summary>
        private bool m_NeedToInitMaxMin;
        private IBooleanParameter m_MaxHoldState;
        private IBooleanParameter m_MinHoldState;

        private IEnumParameter m_BurstSync;
        /// <summary>
        /// Read only by NeedToInitializeMaxMinHold. When false and averaging is off, every
        /// acquisition restarts the hold traces.
        /// </summary>
        private bool m_ContMode;
        private bool m_LastBurstFound;

		 // Number of bursts found in trace
        private int m_NumOfBurstsFound;
        /// <summary>
        /// Regions per burst, fixed at construction. It is the stride of every flattened
        /// burst-by-region index: entry = burst * m_NumOfRegionsInBurst + region.
        /// </summary>
        private readonly int m_NumOfRegionsInBurst;

        /// <summary>
        /// Capacity given to every working buffer in OnAllocateArraySegments; the constructor
        /// overwrites the initial value with maxTracePoints.
        /// </summary>
        private int m_MaxTracePoints = 1048576; // init to 1M

        /// <summary>
        /// Sample index of the first burst's time reference, or -999 when no burst was found;
        /// reported as BurstT0 in the SCPI array.
        /// </summary>
        private double m_1stBurstTimeRefPoint;
        /// <summary>
        /// One entry per acquired point, holding the burst that owns the point; CalcLimitMaskTime
        /// sets it to -1 first, so -1 means no burst.
        /// </summary>
        private int[] m_BurstIndexOfEachPointArray;  // the index of the burst for the points
        /// <summary>
        /// One entry per acquired point, holding the region id covering it, or -1 when no region
        /// covers it; limit masks and region statistics only act on points with a region.
        /// </summary>
        private int[] m_RegionOfEachPointArray;    // the id of the region for the points
        private double[] m_BurstStartTimeArray;  
        private double[] m_BurstWidthTimeArray;
        private double[] m_BurstTimeRefTimeArray;
        /// <summary>
        /// Per-burst threshold levels copied from the measurement object; only element 0 feeds the
        /// threshold trace and the first-burst threshold result.
        /// </summary>
        private double[] m_BurstThresholdResultArray;

        /// <summary>
        /// RegionParameters objects indexed by region id in CalcLimitMaskTime and
        /// CalcLimitMaskLevel, by the power-reference value in CalcRefPower, and by the flattened
        /// index in CalcRegionPower's second pass, so it needs an entry for every index those loops
        /// reach.
        /// </summary>
        private ArrayList m_RegionParameterList;

        /// <summary>
        /// Per-point limit values built by linear interpolation in CalcLimitMaskTime. The Abs
        /// arrays are in dBm, and the Rel arrays are in dB to be added to the owning burst's
        /// reference power.
        /// </summary>
        private double[] m_UpperAbsLimitMaskArrayInDbm;
        private double[] m_UpperRelLimitMaskArrayInDb;
        private double[] m_LowerAbsLimitMaskArrayInDbm;
        private double[] m_LowerRelLimitMaskArrayInDb;

		// Run time results for each iteration 
        private bool[]   m_AbsPwrInReferenceRegionValidArray;   // true if there is any point in the reference region
        /// <summary>
        /// Per-burst reference power: first a sum of averaged magnitude-squared values, then
        /// converted in place to dBm, or -999 when the burst had no reference points.
        /// </summary>
        private double[] m_AbsPwrInReferenceRegionArray;
        private int[] m_NumOfPointsInReferenceRegionArray;
        private double[] m_AvgPwrAbsArray;   // average power for each region for each burst
        private double[] m_AvgPwrRelArray;
		private double[] m_MaxPkPwrAbsArray;
		private double[] m_MaxPkPwrRelArray;
        private double[] m_MinPkPwrAbsArray;
        private double[] m_MinPkPwrRelArray; 
        /// <summary>
        /// Per flattened region, the largest value of averaged dBm minus upper limit; a positive
        /// value means the trace went above the upper limit.
        /// </summary>
        private double[] m_RelToUpperLimitArray;
        /// <summary>
        /// Per flattened region, the smallest value of averaged dBm minus lower limit; a negative
        /// value means the trace went below the lower limit.
        /// </summary>
        private double[] m_RelToLowerLimitArray;
        /// <summary>
        /// Largest entry of m_MaxPkPwrAbsArray after CalcRegionPower, including -999 entries of
        /// empty regions.
        /// </summary>
        private double m_MaxPkPwrAbs;

        private int[] m_BurstIndexArray;
        private int[] m_RegionIndexArray;
        private bool[] m_EnableStateArray;

		// Keep these array during run time for time efficiency
		private int[] m_calc_numOfPointsInRegions; // the number of the points for each region for each burst
		private double[] m_calc_sumMagSqr;    // the sum of the points
		private double[] m_calc_maxMagSqrLog; // the maximum
		private double[] m_calc_minMagSqrLog; // the minimum
		private double[] m_calc_relToUpperLimit;
		private double[] m_calc_relToLowerLimit;

        // The results need for the limit mask 
        private IIntParameter m_NumOfRegionsInTrace;
        private IIntParameter m_1stBurstStartPoint;
        private IIntParameter m_1stBurstStopPoint;
        private ITimeParameter m_1stBurstWidthTime;
        private IAmplitudeParameter m_1stBurstThresholdLvl;
        private IIntParameter m_1stErrorPoint;
        private ITimeParameter m_1stErrorTime;
        
		/// <summary>
		/// Dictionary-bound trace parameters; each is given a new value built from one of the _Copy
		/// buffers below whenever a result is published.
		/// </summary>
		private SAListParameter<float> m_RawIQDataTrace;
        private SAListParameter<float> m_RfEnvelopeTrace;
        private SAListParameter<float> m_MaxHoldTrace;
        private SAListParameter<float> m_MinHoldTrace;
        private IIntParameterArray m_BurstIndexTrace;
        private IIntParameterArray m_RegionIndexTrace;
        private IBooleanParameterArray m_EnableStateTrace;

        /// <summary>
        /// Absolute results are written element by element and relative results as a whole
        /// ListValue; the SCPI array reads the first five entries of each.
        /// </summary>
        private IAmplitudeParameterArray m_AvgPwrAbsTrace;
        private IListParameter m_AvgPwrRelTrace;
        private IAmplitudeParameterArray m_MaxPkPwrAbsTrace;
        private IListParameter m_MaxPkPwrRelTrace;
        private IAmplitudeParameterArray m_MinPkPwrAbsTrace;
        private IListParameter m_MinPkPwrRelTrace; 
        private IListParameter m_RelToUpperLimitTrace;
        private IListParameter m_RelToLowerLimitTrace;

        private SAListParameter<float> m_UpperLimitMaskTrace;
        private SAListParameter<float> m_LowerLimitMaskTrace;
        private SAListParameter<float> m_ThresholdTrace;

        private IIntParameter m_RfEnvTraceLength;
        /// <summary>
        /// Maximum of the averaged dBm trace, set in CalcRegionPower.
        /// </summary>
        private IAmplitudeParameter m_MaxPwrInAvgTrace;
        /// <summary>
        /// Maximum and minimum of the current, unaveraged dBm trace. The minimum ignores points at
        /// negative infinity, which come from zero power.
        /// </summary>
        private IAmplitudeParameter m_MaxPwrInLastAcq;
        private IAmplitudeParameter m_MinPwrInLastAcq;
		
        /// <summary>
        /// Mean power in dBm of burst 0's reference region, taken from unaveraged data.
        /// </summary>
        private IAmplitudeParameter m_CurrentRefPwr;
        private IAmplitudeParameter m_CurrentBurstPwr;
        /// <summary>
        /// Holds m_CurrentBurstPwr from before the last CalcAvgBurstPower, and is restored into it
        /// when a later acquisition finds no burst.
        /// </summary>
        private IAmplitudeParameter m_PreviousFrameCurrentBurstPwr;
        private IAmplitudeParameter m_AvgBurstPwr;

        /// <summary>
        /// Set by CalcRegionPower when any region point crosses the per-point limit mask; it is
        /// reset at the start of each CalcRegionPower run.
        /// </summary>
        private bool m_ClimitsFail;

	#region SCPI return parameters
		private IIntParameter m_AcqPoints;
        private IFrequencyParameter m_IFBW;
        private IEnumParameter m_IFFilterShape;
        private ITimeParameter m_SampleInterval;
        private IIntParameter m_DisplayStartPoint;
		private IIntParameter m_PowerRef;
		private ITimeParameter m_ResultCaptureTime;
		private ITimeParameter m_StartTime;
		private ITimeParameter m_StopTime;

		/// <summary>
		/// Working limit and threshold buffers filled in CalcLimitMaskLevel; the _Copy buffers are
		/// passed to CopyAndGetSAListValue when the traces are published.
		/// </summary>
		private ArraySegmentEx<float> m_UpperLimitMaskArray = new ArraySegmentEx<float>();
		private ArraySegmentEx<float> m_LowerLimitMaskArray = new ArraySegmentEx<float>();
		private ArraySegmentEx<float> m_ThresholdArray = new ArraySegmentEx<float>();
		private ArraySegmentEx<float> m_UpperLimitMaskArray_Copy = new ArraySegmentEx<float>();
		private ArraySegmentEx<float> m_LowerLimitMaskArray_Copy = new ArraySegmentEx<float>();
		private ArraySegmentEx<float> m_ThresholdArray_Copy = new ArraySegmentEx<float>();
	#endregion

		private ArraySegmentEx<float> m_IQRawData_Copy = new ArraySegmentEx<float>();   //  for the use of the trace export which may happen after acquisition

		// These variable will be use in the results calculation. So they are all re-used.
		private ArraySegmentEx<float> m_IQ_Volts = new ArraySegmentEx<float>();     // for scalar averaging
		private ArraySegmentEx<float> m_IQ_Volts_Avg = new ArraySegmentEx<float>();     // for scalar averaging
		private ArraySegmentEx<float> m_IQ_MagSqr_Avg = new ArraySegmentEx<float>();     // for log averaging, and rms averaging
		private ArraySegmentEx<float> m_IQ_dBm = new ArraySegmentEx<float>();   //  for the use in this module
		private ArraySegmentEx<float> m_IQ_dBm_Avg = new ArraySegmentEx<float>();   //  for the use in this module
		private ArraySegmentEx<float> m_IQ_dBm_Avg_Copy = new ArraySegmentEx<float>();  //  for the use of the trace export which may happen after acquisition
		private ArraySegmentEx<float> m_MaxHold_IQ_dBm = new ArraySegmentEx<float>();  
		private ArraySegmentEx<float> m_MinHold_IQ_dBm = new ArraySegmentEx<float>();  
		private ArraySegmentEx<float> m_MaxHold_IQ_dBm_Copy = new ArraySegmentEx<float>();  //  for the use of the max and min measurements
		private ArraySegmentEx<float> m_MinHold_IQ_dBm_Copy = new ArraySegmentEx<float>();  //  for the use of the max and min measurements
 
        /// <summary>
        /// Region definitions used by DoLimitChecking; they must be set before the first
        /// DoLimitChecking.
        /// </summary>
        public ArrayList RegionParameterList
        {
            set
            {
                m_RegionParameterList = value;
            }
        }
        public bool ContMode
        {
            set
            {
                m_ContMode = value;
            }
        }
        public bool LastBurstFound
        {
            get
            {
                return m_LastBurstFound;
            }
        }

        /// <summary>
        /// Builds a fresh array on every read from the current result parameters.
        /// </summary>
        public double[] ScpiIndex1Results
        {
            get
            {
                return GetScpiIndex1Result();
            }
        }
		public IIntParameter AcqPoints 
		{
			get
			{
				return m_AcqPoints;
			}
		}

		public ITimeParameter ResultCaptureTime 
		{
			get
			{
				return m_ResultCaptureTime;
			}
		}
		public IFrequencyParameter IFBW
		{
			get
			{
				return m_IFBW;
			}
		}
		
		public IIntParameter DisplayStartPoint
		{
			get
			{
				return m_DisplayStartPoint;
			}
		}

		
		public ITimeParameter SampleInterval
		{
			get
			{
				return m_SampleInterval;
			}
		}
		public ITimeParameter StartTime
		{
			get
			{
				return m_StartTime;
			}
		}
		public ITimeParameter StopTime
		{
			get
			{
				return m_StopTime;
			}
		}
		/// <summary>
		/// These properties return the _Copy buffers that the published traces were built from, not
		/// the working buffers that the next acquisition overwrites.
		/// </summary>
		public ArraySegmentEx<float> RawIQDataArray
		{
			get
			{
				return m_IQRawData_Copy;
			}
		}
		public  ArraySegmentEx<float> IQ_dBm_Avg
		{
			get 
			{
				return m_IQ_dBm_Avg_Copy;
			}
		}

		public ArraySegmentEx<float> MaxHoldTrace
		{
			get
			{
			    return m_MaxHold_IQ_dBm_Copy;
			}
		}

		public ArraySegmentEx<float> MinHoldTrace
		{
			get
			{
			    return m_MinHold_IQ_dBm_Copy;
			}
		}

		public IAmplitudeParameter CurrentMaxPwr
		{
			get
			{
				return m_MaxPwrInLastAcq;
			}
		}
		public IAmplitudeParameter CurrentMinPwr
		{
			get
			{
				return m_MinPwrInLastAcq;
			}
		}
		
		public IAmplitudeParameter CurrentRefPwr
		{
			get
			{
				return m_CurrentRefPwr;
			}
		}

		/// <summary>
		/// Can also be set from outside; CalcRegionPower overwrites it on each limit check.
		/// </summary>
		public bool ClimitsFail
		{
			get
			{
                return m_ClimitsFail;
			}
			set
			{
                m_ClimitsFail = value;
			}
		}

        /// <summary>
        /// Binds the dictionary parameters first, because ClearResults and the result methods write
        /// through them. The three burst-power parameters are created locally rather than taken
        /// from the dictionary. maxNumOfRegions becomes the per-burst stride and maxTracePoints
        /// becomes the buffer capacity.
        /// </summary>
        public ResultsGenerator(MacPvT1xev macMeas, IDataDictionary data,
            int maxNumOfRegions, int maxTracePoints)
        {
            m_MacMeas  = macMeas;
            m_data = data;
            m_NumOfRegionsInBurst = maxNumOfRegions;
            BindResultData();

            m_PreviousFrameCurrentBurstPwr = new Keysight.SA.Data.AmplitudeParameter();
            m_CurrentBurstPwr = new Keysight.SA.Data.AmplitudeParameter();
            m_AvgBurstPwr = new Keysight.SA.Data.AmplitudeParameter();
            m_LastBurstFound = false;
			m_MaxTracePoints = maxTracePoints;
        }


	#region Memory Allocation
		/// <summary>
		/// Calls the base handler first, then gives each working and copy buffer m_MaxTracePoints
		/// of storage; later Resize calls use m_AcqPoints.Value.
		/// </summary>
		protected override void OnAllocateArraySegments(object sender, EventArgs args)
		{
			base.OnAllocateArraySegments(sender, args);

			AllocSegment(m_IQRawData_Copy, m_MaxTracePoints);
			AllocSegment(m_IQ_Volts, m_MaxTracePoints);
			AllocSegment(m_IQ_Volts_Avg, m_MaxTracePoints);
			AllocSegment(m_IQ_MagSqr_Avg, m_MaxTracePoints);
			AllocSegment(m_IQ_dBm, m_MaxTracePoints);
			AllocSegment(m_IQ_dBm_Avg, m_MaxTracePoints);
			AllocSegment(m_IQ_dBm_Avg_Copy, m_MaxTracePoints);
			AllocSegment(m_MaxHold_IQ_dBm, m_MaxTracePoints);
			AllocSegment(m_MinHold_IQ_dBm, m_MaxTracePoints);
            AllocSegment(m_MaxHold_IQ_dBm_Copy, m_MaxTracePoints);
            AllocSegment(m_MinHold_IQ_dBm_Copy, m_MaxTracePoints);
			AllocSegment(m_UpperLimitMaskArray, m_MaxTracePoints);
			AllocSegment(m_LowerLimitMaskArray, m_MaxTracePoints);
			AllocSegment(m_UpperLimitMaskArray_Copy, m_MaxTracePoints);
			AllocSegment(m_LowerLimitMaskArray_Copy, m_MaxTracePoints);
			AllocSegment(m_ThresholdArray, m_MaxTracePoints);
			AllocSegment(m_ThresholdArray_Copy, m_MaxTracePoints);
		}
	#endregion

        /// <summary>
        /// Fetches each named parameter once and keeps the reference, so later assignments to
        /// .Value go straight to the dictionary entries that displays and queries read.
        /// </summary>
        private void BindResultData()
        {
            m_BurstSync                 =  m_data.SafeGet<IEnumParameter> ( "PvT_BurstSync" );
	
            m_NumOfRegionsInTrace		=	m_data.SafeGet<IIntParameter>("PVT_NumOfRegionsInTrace");
            m_1stBurstStartPoint		=	m_data.SafeGet<IIntParameter>("PVT_FirstBurstStartPoint");
            m_1stBurstStopPoint			=	m_data.SafeGet<IIntParameter>("PVT_FirstBurstStopPoint");
            m_1stBurstWidthTime			=   m_data.SafeGet<ITimeParameter>("PVT_FirstBurstWidthTime");
            m_1stBurstThresholdLvl      =	m_data.SafeGet<IAmplitudeParameter>("PVT_FirstBurstThresholdLvl");
            m_1stErrorPoint			    = m_data.SafeGet<IIntParameter>("PVT_FirstErrorPoint");
            m_1stErrorTime				=	m_data.SafeGet<ITimeParameter>("PVT_FirstErrorTime");
            m_RawIQDataTrace			= m_data.SafeGet<SAListParameter<float>>("PVT_RawIQDataTrace");
            m_RfEnvelopeTrace			= m_data.SafeGet<SAListParameter<float>>("PVT_RfEnvelopeTrace");

            m_MaxHoldTrace              = m_data.SafeGet<SAListParameter<float>>("PVT_MaxHoldTrace");
			m_MinHoldTrace              = m_data.SafeGet<SAListParameter<float>>("PVT_MinHoldTrace");
            m_MaxHoldState              = m_data.SafeGet<IBooleanParameter>("PVT_MaxHoldState");
			m_MinHoldState              = m_data.SafeGet<IBooleanParameter>("PVT_MinHoldState");

            m_UpperLimitMaskTrace		= m_data.SafeGet<SAListParameter<float>>("PVT_UpperLimitMaskTrace");
            m_LowerLimitMaskTrace		= m_data.SafeGet<SAListParameter<float>>("PVT_LowerLimitMaskTrace");
            m_ThresholdTrace			 = m_data.SafeGet<SAListParameter<float>>("PVT_ThresholdTrace");
            m_RfEnvTraceLength			= m_data.SafeGet<IIntParameter>("PVT_RfEnvTraceLength");

            m_BurstIndexTrace			= m_data.SafeGet<IIntParameterArray>("PVT_BurstIndexTrace");
            m_RegionIndexTrace			= m_data.SafeGet<IIntParameterArray>("PVT_RegionIndexTrace");
            m_EnableStateTrace			= m_data.SafeGet<IBooleanParameterArray>("PVT_EnableStateTrace");

            m_AvgPwrAbsTrace			= m_data.SafeGet<IAmplitudeParameterArray>("PVT_AvgPwrAbsTrace");
            m_AvgPwrRelTrace			= m_data.SafeGet<IListParameter>("PVT_AvgPwrRelTrace");
            m_MaxPkPwrAbsTrace			= m_data.SafeGet<IAmplitudeParameterArray>("PVT_MaxPkPwrAbsTrace");
            m_MaxPkPwrRelTrace			= m_data.SafeGet<IListParameter>("PVT_MaxPkPwrRelTrace");
            m_MinPkPwrAbsTrace			= m_data.SafeGet<IAmplitudeParameterArray>("PVT_MinPkPwrAbsTrace");
            m_MinPkPwrRelTrace			= m_data.SafeGet<IListParameter>("PVT_MinPkPwrRelTrace");

            m_RelToUpperLimitTrace		= m_data.SafeGet<IListParameter>("PVT_RelToUpperLimitTrace");
            m_RelToLowerLimitTrace		= m_data.SafeGet<IListParameter>("PVT_RelToLowerLimitTrace");

            m_MaxPwrInAvgTrace          = m_data.SafeGet<IAmplitudeParameter>("PVT_MaxPwr");
            m_MaxPwrInLastAcq			= m_data.SafeGet<IAmplitudeParameter>("PVT_CurrentMaxPwr");
            m_MinPwrInLastAcq			= m_data.SafeGet<IAmplitudeParameter>("PVT_CurrentMinPwr");
            m_CurrentRefPwr             = m_data.SafeGet<IAmplitudeParameter>("PVT_CurrentRefPwr");

            m_AcqPoints					= m_data.SafeGet<IIntParameter>("PVT_ActualAcqPoints");
            m_ResultCaptureTime			= m_data.SafeGet<ITimeParameter>("PVT_CaptureTime");
            m_IFBW						= m_data.SafeGet<IFrequencyParameter>("PVT_IFBW");
            m_IFFilterShape             =  m_data.SafeGet<IEnumParameter> ( "PVT_IFFilterShape" );
            m_DisplayStartPoint			= m_data.SafeGet<IIntParameter>("PVT_DisplayStartPoint");
            m_SampleInterval			= m_data.SafeGet<ITimeParameter>("PVT_SampleInterval");
            m_PowerRef					= m_data.SafeGet<IIntParameter>("PVT_PowerRef");
            
            m_StartTime					= m_data.SafeGet<ITimeParameter>("Start Frequency");
            m_StopTime					= m_data.SafeGet<ITimeParameter>("Stop Frequency");

            m_averageState              = m_data.SafeGet<IBooleanParameter>("Average State");
            m_averageNumber             = m_data.SafeGet<IIntParameter>("Average Number");
            m_averageCounter            = m_data.SafeGet<IIntParameter>("PVT_AverageCounter");
            m_AverageType               =  m_data.SafeGet<IEnumParameter> ( "Average Type PvT" );
        }

        /// <summary>
        /// Empties every buffer and replaces each run-time array with a zero-length array rather
        /// than null, then resets all published results through ClearResults.
        /// </summary>
        public void PrepareResources()
        {
            m_IQRawData_Copy.Resize(0);
            m_IQ_Volts.Resize(0);
            m_IQ_Volts_Avg.Resize(0);
            m_IQ_MagSqr_Avg.Resize(0);
            m_IQ_dBm.Resize(0);
            m_IQ_dBm_Avg.Resize(0);
            m_IQ_dBm_Avg_Copy.Resize(0);
            m_MaxHold_IQ_dBm.Resize(0);
            m_MinHold_IQ_dBm.Resize(0);
            m_MaxHold_IQ_dBm_Copy.Resize(0);
            m_MinHold_IQ_dBm_Copy.Resize(0);
            m_UpperLimitMaskArray.Resize(0);
            m_LowerLimitMaskArray.Resize(0);
            m_UpperLimitMaskArray_Copy.Resize(0);
            m_LowerLimitMaskArray_Copy.Resize(0);
            m_ThresholdArray.Resize(0);
            m_ThresholdArray_Copy.Resize(0);
			
			m_BurstStartTimeArray=new double[0];
			m_BurstWidthTimeArray=new double[0];
			m_BurstTimeRefTimeArray=new double[0];
			m_BurstIndexOfEachPointArray=new int[0];  // the index of the burst for the points
			m_RegionOfEachPointArray=new int[0];    // the id of the region for the points

			m_UpperAbsLimitMaskArrayInDbm = new double[0];
            m_UpperRelLimitMaskArrayInDb = new double[0];
            m_LowerAbsLimitMaskArrayInDbm = new double[0];
            m_LowerRelLimitMaskArrayInDb = new double[0];

            m_AbsPwrInReferenceRegionValidArray = new bool[0];   // true if there is any point in the reference region
            m_AbsPwrInReferenceRegionArray = new double[0];
            m_NumOfPointsInReferenceRegionArray = new int[0];

			m_BurstIndexArray= new int[0];
			m_RegionIndexArray= new int[0];
			m_EnableStateArray= new bool[0];

			m_AvgPwrAbsArray= new double[0];
			m_AvgPwrRelArray= new double[0];
			m_MaxPkPwrAbsArray= new double[0];
			m_MaxPkPwrRelArray= new double[0];
			m_MinPkPwrAbsArray= new double[0];
			m_MinPkPwrRelArray= new double[0];
			m_RelToUpperLimitArray= new double[0];
			m_RelToLowerLimitArray= new double[0];
            
			m_calc_sumMagSqr = new double[0];    // the sum of the points
			m_calc_maxMagSqrLog = new double[0]; // the maximum
			m_calc_minMagSqrLog = new double[0]; // the minimum
			m_calc_numOfPointsInRegions= new int[0]; // the number of the points for each region for each burst
			m_calc_relToUpperLimit=new double[0];
			m_calc_relToLowerLimit=new double[0];

            ClearResults();
        }

        /// <summary>
        /// Empties the buffers and drops every run-time array to null. GetMacResultArray copes with
        /// null, and PrepareResources puts empty arrays back.
        /// </summary>
        public void ReleaseResources()
        {
			m_IQRawData_Copy.Resize(0);
            m_IQ_Volts.Resize(0);
            m_IQ_Volts_Avg.Resize(0);
            m_IQ_MagSqr_Avg.Resize(0);
            m_IQ_dBm.Resize(0);
            m_IQ_dBm_Avg.Resize(0);
            m_IQ_dBm_Avg_Copy.Resize(0);
            m_MaxHold_IQ_dBm.Resize(0);
            m_MinHold_IQ_dBm.Resize(0);
            m_MaxHold_IQ_dBm_Copy.Resize(0);
            m_MinHold_IQ_dBm_Copy.Resize(0);
            m_UpperLimitMaskArray.Resize(0);
            m_LowerLimitMaskArray.Resize(0);
            m_UpperLimitMaskArray_Copy.Resize(0);
            m_LowerLimitMaskArray_Copy.Resize(0);
            m_ThresholdArray.Resize(0);
            m_ThresholdArray_Copy.Resize(0);
			
			m_BurstStartTimeArray=null;
			m_BurstWidthTimeArray=null;
			m_BurstTimeRefTimeArray=null;
			m_BurstIndexOfEachPointArray=null;  // the index of the burst for the points
			m_RegionOfEachPointArray=null;    // the id of the region for the points

			m_UpperAbsLimitMaskArrayInDbm= null;
            m_UpperRelLimitMaskArrayInDb = null;
            m_LowerAbsLimitMaskArrayInDbm= null;
            m_LowerRelLimitMaskArrayInDb= null;

            m_AbsPwrInReferenceRegionValidArray = null;   // true if there is any point in the reference region
            m_AbsPwrInReferenceRegionArray = null;
            m_NumOfPointsInReferenceRegionArray = null;

			m_BurstIndexArray= null;
			m_RegionIndexArray= null;
			m_EnableStateArray= null;

			m_AvgPwrAbsArray= null;
			m_AvgPwrRelArray= null;
			m_MaxPkPwrAbsArray= null;
			m_MaxPkPwrRelArray= null;
			m_MinPkPwrAbsArray= null;
			m_MinPkPwrRelArray= null;
			m_RelToUpperLimitArray= null;
			m_RelToLowerLimitArray= null;

            m_calc_numOfPointsInRegions= null;
			m_calc_sumMagSqr=null;    // the sum of the points
			m_calc_maxMagSqrLog=null; // the maximum
			m_calc_minMagSqrLog=null; // the minimum
			m_calc_relToUpperLimit=null;
			m_calc_relToLowerLimit=null;

        }

        /// <summary>
        /// Resets every published result to its no-result state, mostly the -999 sentinel that
        /// ConvertInvalidValue turns into NaN, and empties all buffers.
        /// </summary>
        public void ClearResults()
        {
            m_LastBurstFound = false;
            m_SampleInterval.Value = 0;
            m_AcqPoints.Value = 0;
            m_ResultCaptureTime.Value = 0;
            m_StartTime.Value =0;
            // Capture time was set to 0 just above, so the stop time also becomes 0.
            m_StopTime.Value = m_ResultCaptureTime.Value;
            m_CurrentRefPwr.Value = -999d;
            m_CurrentBurstPwr.Value = -999d;
            m_PreviousFrameCurrentBurstPwr.Value = -999d;
            m_AvgBurstPwr.Value = -999d;

            m_IQRawData_Copy.Resize(0);
            m_IQ_Volts.Resize(0);
            m_IQ_Volts_Avg.Resize(0);
            m_IQ_MagSqr_Avg.Resize(0);
            m_IQ_dBm.Resize(0);
            m_IQ_dBm_Avg.Resize(0);
            m_IQ_dBm_Avg_Copy.Resize(0);
            m_MaxHold_IQ_dBm.Resize(0);
            m_MinHold_IQ_dBm.Resize(0);
            m_MaxHold_IQ_dBm_Copy.Resize(0);
            m_MinHold_IQ_dBm_Copy.Resize(0);
            m_UpperLimitMaskArray.Resize(0);
            m_LowerLimitMaskArray.Resize(0);
            m_UpperLimitMaskArray_Copy.Resize(0);
            m_LowerLimitMaskArray_Copy.Resize(0);
            m_ThresholdArray.Resize(0);
            m_ThresholdArray_Copy.Resize(0);

            m_NumOfRegionsInTrace.Value = 0;
			
			m_PowerRef.Value = -999;
			m_1stBurstStartPoint.Value=-999;
			m_1stBurstStopPoint.Value=-999;
			m_1stBurstTimeRefPoint=-999d;
			m_1stBurstWidthTime.Value=-999d;
			m_MaxPwrInLastAcq.Value = -999d;
			m_MinPwrInLastAcq.Value = -999d;
			m_1stBurstThresholdLvl.Value=-999d;
			m_DisplayStartPoint.Value=-999;
			m_1stErrorPoint.Value   =-999;
			m_1stErrorTime.Value    =-999d;

			// m_NumOfRegionsInTrace was zeroed above, so the three index traces are emptied.
			m_BurstIndexTrace.Size=m_NumOfRegionsInTrace.Value;
			m_RegionIndexTrace.Size=m_NumOfRegionsInTrace.Value;
			m_EnableStateTrace.Size=m_NumOfRegionsInTrace.Value;
			// Five entries are cleared because GetScpiIndex1Result reads absolute results 0 to 4.
			for ( int i = 0; i < 5; i++ )
			{
				m_AvgPwrAbsTrace[i].Value=-999d;
				m_MaxPkPwrAbsTrace[i].Value=-999d;
				m_MinPkPwrAbsTrace[i].Value=-999d;
				
			}
			m_AvgPwrRelTrace.Value=new ListValue(new double[] {});
			m_MaxPkPwrRelTrace.Value=new ListValue(new double[] {});
			m_MinPkPwrRelTrace.Value=new ListValue(new double[] {});

			m_RelToUpperLimitTrace.Value=new ListValue(new double[] {});
			m_RelToLowerLimitTrace.Value=new ListValue(new double[] {});
        }
		
		/// <summary>
		/// A lighter reset for an acquisition without a burst. Unlike ClearResults, it leaves the
		/// buffers, sample interval, acquisition point count, IF settings and absolute per-region
		/// results untouched.
		/// </summary>
		public void BurstNotFoundClearResults()
		{
			m_LastBurstFound = false;
			m_ResultCaptureTime.Value = 0;
			m_StartTime.Value =0;
            m_StopTime.Value = m_ResultCaptureTime.Value;
			m_CurrentRefPwr.Value = -999d;
			m_CurrentBurstPwr.Value = -999d;
			m_PreviousFrameCurrentBurstPwr.Value = -999d;

			m_AvgBurstPwr.Value = -999d;

			m_NumOfRegionsInTrace.Value=0;
			
			m_PowerRef.Value = -999;
			m_1stBurstStartPoint.Value=-999;
			m_1stBurstStopPoint.Value=-999;
			m_1stBurstTimeRefPoint=-999d;
			m_1stBurstWidthTime.Value=-999d;
			m_MaxPwrInLastAcq.Value = -999d;
			m_MinPwrInLastAcq.Value = -999d;
			m_1stBurstThresholdLvl.Value=-999d;
			m_DisplayStartPoint.Value=-999;
			m_1stErrorPoint.Value   =-999;
			m_1stErrorTime.Value    =-999d;
			
			m_BurstIndexTrace.Size=m_NumOfRegionsInTrace.Value;
			m_RegionIndexTrace.Size=m_NumOfRegionsInTrace.Value;
			m_EnableStateTrace.Size=m_NumOfRegionsInTrace.Value;

			m_AvgPwrRelTrace.Value=new ListValue(new double[] {});
			m_MaxPkPwrRelTrace.Value=new ListValue(new double[] {});
			m_MinPkPwrRelTrace.Value=new ListValue(new double[] {});
			
			m_RelToUpperLimitTrace.Value=new ListValue(new double[] {});
			m_RelToLowerLimitTrace.Value=new ListValue(new double[] {});
		}

        /// <summary>
        /// Copies acquisition facts from the measurement object. Burst time arrays are refreshed
        /// only when a burst was found, so they keep older contents otherwise while
        /// m_NumOfBurstsFound drops to 0.
        /// </summary>
        public void GetMacResults()
        {
            m_LastBurstFound = m_MacMeas.BurstFound;

            m_SampleInterval.Value = m_MacMeas.Decimated_SampleInterval;
            m_AcqPoints.Value = m_MacMeas.Decimated_AcquisitionPoints;
            m_ResultCaptureTime.Value = m_MacMeas.Decimated_AcquisitionTime;
            m_StartTime.Value = 0;
            m_StopTime.Value = m_ResultCaptureTime.Value;
            m_IFBW.Value = m_MacMeas.Actual_IFBW;
            m_IFFilterShape.Value = m_MacMeas.FilterShape;
            m_DisplayStartPoint.Value=0;

			// The trace always holds room for the maximum burst count, not the found count. For
			// example, 4 bursts to find with 5 regions each gives 20 entries even if only 2 bursts
			// were found.
			m_NumOfRegionsInTrace.Value=m_MacMeas.MaxNumOfBurstsToFind*m_NumOfRegionsInBurst;

            if ( m_LastBurstFound )
            {
                m_NumOfBurstsFound = m_MacMeas.NumOfBurstsFound;

                GetMacResultArray ( m_MacMeas.BurstStartTime, ref m_BurstStartTimeArray );
                GetMacResultArray ( m_MacMeas.BurstWidthTime, ref m_BurstWidthTimeArray );
				GetMacResultArray ( m_MacMeas.BurstThresholdResult, ref m_BurstThresholdResultArray );

                // Convert.ToInt32 rounds half to even: a start of 2.5 µs at 1 µs per sample gives
                // point 2, and 3.5 µs gives point 4.
                m_1stBurstStartPoint.Value  =System.Convert.ToInt32 ( m_BurstStartTimeArray[0]/m_SampleInterval.Value );
            }
            else
            {
                m_NumOfBurstsFound = 0;
            }
        }

        /// <summary>
        /// Resizes the working traces to the acquisition length and converts the current
        /// magnitude-squared data to dBm. It fills both averaged traces by the selected average
        /// type, publishes the raw IQ and envelope traces, and then updates the hold traces from
        /// the unaveraged dBm data.
        /// </summary>
        public void DoAverage()
        {
            m_IQ_Volts.Resize(m_AcqPoints.Value);
            m_IQ_Volts_Avg.Resize(m_AcqPoints.Value);
            m_IQ_MagSqr_Avg.Resize(m_AcqPoints.Value);
            m_IQ_dBm.Resize(m_AcqPoints.Value);
            m_IQ_dBm_Avg.Resize(m_AcqPoints.Value);

            // m_IQ_dBm always reflects only the current acquisition; hold traces and
            // last-acquisition max/min read it.
            ConvertWattToDBm(m_MacMeas.IQ_Data_MagSqr, m_IQ_dBm);
			// Averaging needs both the state on and a count of at least 2; otherwise the current
			// data is copied into both averaged traces.
			if ( m_averageState.Value && m_averageNumber.Value >= 2 )
			{
                switch ( (AverageTypePvT)m_AverageType.Value )
                {
                   // Rms averages in magnitude-squared, then converts the result to dBm.
                   case AverageTypePvT.Rms:
                        MathUtilities.VectorAverage<float>(m_MacMeas.IQ_Data_MagSqr,
                                                          m_IQ_MagSqr_Avg,
                                                          m_AcqPoints.Value,
                                                          m_averageCounter.Value,
                                                          MathUtilities.VectorAverageType.Complex
                                                         );
						ConvertWattToDBm(m_IQ_MagSqr_Avg, m_IQ_dBm_Avg);
                        break;
                    // Log averages the dBm values themselves, then converts back to
                    // magnitude-squared so both averaged traces stay paired.
                    case AverageTypePvT.Log:
                        MathUtilities.VectorAverage<float>(m_IQ_dBm,
                                                          m_IQ_dBm_Avg,
                                                          m_AcqPoints.Value,
                                                          m_averageCounter.Value,
                                                          MathUtilities.VectorAverageType.Complex
                                                         );
						ConvertDbmToWatt(m_IQ_dBm_Avg, m_IQ_MagSqr_Avg);
                        break;
                    // Scalar averages voltage magnitudes (square roots of magnitude-squared).
                    // ConvertVoltToDBm squares them back, so a single sample round-trips: 4
                    // becomes 2, and 2 squared is 4 again.
                    case AverageTypePvT.Scalar:
                        ConvertToSqrRoot(m_MacMeas.IQ_Data_MagSqr, m_IQ_Volts);
                        MathUtilities.VectorAverage<float>(m_IQ_Volts,
                                                          m_IQ_Volts_Avg,
                                                          m_AcqPoints.Value,
                                                          m_averageCounter.Value,
                                                          MathUtilities.VectorAverageType.Complex
                                                          );
						ConvertVoltToDBm(m_IQ_Volts_Avg, m_IQ_dBm_Avg);
						ConvertDbmToWatt(m_IQ_dBm_Avg, m_IQ_MagSqr_Avg);
                        break;
                    // Max and Min keep a per-point running extreme of magnitude-squared through
                    // VectorAverage instead of a mean.
                    case AverageTypePvT.Max:
                        MathUtilities.VectorAverage<float>(m_MacMeas.IQ_Data_MagSqr,
                                                          m_IQ_MagSqr_Avg,
                                                          m_AcqPoints.Value,
                                                          m_averageCounter.Value,
                                                          MathUtilities.VectorAverageType.Max
                                                          );
						ConvertWattToDBm(m_IQ_MagSqr_Avg, m_IQ_dBm_Avg);
                        break;
                    case AverageTypePvT.Min:
                        MathUtilities.VectorAverage<float>(m_MacMeas.IQ_Data_MagSqr,
                                                          m_IQ_MagSqr_Avg,
                                                          m_AcqPoints.Value,
                                                          m_averageCounter.Value,
                                                          MathUtilities.VectorAverageType.Min
                                                          );
						ConvertWattToDBm(m_IQ_MagSqr_Avg, m_IQ_dBm_Avg);
                        break;
                }
			}
			else
			{
                  m_MacMeas.IQ_Data_MagSqr.CopyTo<float>( m_IQ_MagSqr_Avg,0,0, m_AcqPoints.Value);
				  m_IQ_dBm.CopyTo<float>( m_IQ_dBm_Avg, 0, 0, m_AcqPoints.Value);
			}

 
			// The envelope published is the averaged dBm trace, and its length becomes
			// m_RfEnvTraceLength.
			m_RawIQDataTrace.Value = ListValueUtil.CopyAndGetSAListValue<float, float>(m_MacMeas.IQ_Data_Volts, m_IQRawData_Copy);
			m_RfEnvelopeTrace.Value = ListValueUtil.CopyAndGetSAListValue<float, float>(m_IQ_dBm_Avg, m_IQ_dBm_Avg_Copy);
            m_RfEnvTraceLength.Value = m_RfEnvelopeTrace.Value.Length;

			// Holds restart on the first acquisition of an average, on every acquisition in single
			// mode with averaging off, or after an explicit request.
			bool needToInitializeMaxMinHold = NeedToInitializeMaxMinHold() || m_NeedToInitMaxMin;

			// Holds are touched only when a burst was found, and the explicit request flag is
			// cleared only here, so it waits for the next acquisition with a burst.
			if ( m_LastBurstFound )
			{
				UpdateMaxMinHoldTrace ( m_IQ_dBm, needToInitializeMaxMinHold );
				if ( m_NeedToInitMaxMin )
				{
					m_NeedToInitMaxMin = false;
				}
			}
			
		}

		/// <summary>
		/// Passes the averaged magnitude-squared trace, so DoAverage must run first.
		/// </summary>
		public void FindBurstWidth()
		{
            m_MacMeas.FindBurstWidth(m_IQ_MagSqr_Avg);
		}

        /// <summary>
        /// The call order carries data: time references feed the point partition and T0, the
        /// per-point arrays feed reference power, mask levels and region power, and reference
        /// powers feed mask levels. Mask levels then feed region power. With no burst it returns at
        /// once, leaving earlier results published.
        /// </summary>
        public void DoLimitChecking( bool useNewRegionLimits )
        {
			if ( ! m_LastBurstFound )
			{
				return;
			}
			
            CalcTimeRefPoint();
            CalcLimitMaskTime();
			CalcTriggerToT0();

            // The index traces are sized before the element loops below write into them.
            m_BurstIndexTrace.Size      = m_NumOfRegionsInTrace.Value;
            m_RegionIndexTrace.Size     = m_NumOfRegionsInTrace.Value;
            m_EnableStateTrace.Size     = m_NumOfRegionsInTrace.Value;

            CalcFirstBurstMetrics();
            CalcRefPower();
            CalcLimitMaskLevel();
            CalcRegionPower();

            UpdateLimitMaskTraces();

			// Published lengths follow m_NumOfRegionsInTrace, which CalcRegionPower also used to
			// size these arrays.
			for ( int i = 0; i < m_NumOfRegionsInTrace.Value; i++ )
            {
				m_AvgPwrAbsTrace[i].Value	= m_AvgPwrAbsArray[i];
				m_MaxPkPwrAbsTrace[i].Value	= m_MaxPkPwrAbsArray[i];
				m_MinPkPwrAbsTrace[i].Value	= m_MinPkPwrAbsArray[i];
            }

			m_AvgPwrRelTrace.Value		= new ListValue(m_AvgPwrRelArray);
			m_MaxPkPwrRelTrace.Value	= new ListValue(m_MaxPkPwrRelArray);
			m_MinPkPwrRelTrace.Value	= new ListValue(m_MinPkPwrRelArray);

			m_RelToUpperLimitTrace.Value = new ListValue(m_RelToUpperLimitArray);
			m_RelToLowerLimitTrace.Value = new ListValue(m_RelToLowerLimitArray);
			
			for ( int i = 0; i < m_NumOfRegionsInTrace.Value; i++ )
			{
                m_BurstIndexTrace[i].Value    = m_BurstIndexArray[i];
                m_RegionIndexTrace[i].Value   = m_RegionIndexArray[i];
                m_EnableStateTrace[i].Value   = m_EnableStateArray[i];
			}
		}

		/// <summary>
		/// Only raises a flag; the restart happens inside DoAverage on the next acquisition that
		/// finds a burst.
		/// </summary>
		public void InitializeMaxMinHoldTrace()
		{
			m_NeedToInitMaxMin = true;
		}

		/// <summary>
		/// Returns true only when a burst was found and either averaging is on with a counter below
		/// 2, or continuous mode is off with averaging off. For example, averaging on with counter
		/// 3 returns false, so holds keep accumulating.
		/// </summary>
		private bool NeedToInitializeMaxMinHold()
		{
			bool retValue = false;
			
			if ( m_LastBurstFound )
			{
				// the new trace with continuous mode is the first acquisition in the count.
                if (( m_averageState.Value && m_averageCounter.Value < 2 ) ||
				    ( !m_ContMode && ! m_averageState.Value ))
                {
					retValue = true;
                }
			}

			return retValue;
		}

        // Calc the time reference of each burst
        private void CalcTimeRefPoint()
        {

			// Builds one time reference per found burst, in seconds from the start of the
			// acquisition. Under Burst sync the reference depends on the per-device time-reference
			// type plus an offset; under Slot sync every reference is 0.
			Utilities.AllocateArray( ref m_BurstTimeRefTimeArray, m_NumOfBurstsFound);
			double relativeTime, timeRefOffset;

			double timeSlot;
			timeSlot = 1.0 / 1200.0;


            // The radio device value indexes the per-device time-reference type array.
            RadioDevice radioDevice = (RadioDevice)m_data.SafeGet<IEnumParameter>( "PvT_RadioDevice" ).Value;
			Keysight.SA.Data.TimeRefType timeRefType = (Keysight.SA.Data.TimeRefType)m_data.SafeGet<IEnumParameterArray>("PvT_TimeRefArray")[(int) radioDevice].Value;
			
			ITimeParameter timeRefTime = m_data.SafeGet<ITimeParameter>( "PvT_TimeRefTime");

			MAC.PvT.BurstSyncType  burstSync = (MAC.PvT.BurstSyncType)m_BurstSync.Value;
			switch ( burstSync )
			{
				case MAC.PvT.BurstSyncType.Burst:
                    for ( int i = 0; i < m_NumOfBurstsFound; i++ )
                    {
						relativeTime = 0;
						switch ( timeRefType )
						{
							case Keysight.SA.Data.TimeRefType.LeadingEdge:
						 		relativeTime	=m_BurstStartTimeArray[i];
							 break;
							// MidPoint example: start 100 µs and width 400 µs give a reference at
							// 300 µs.
							case Keysight.SA.Data.TimeRefType.MidPoint:
						 		relativeTime	=m_BurstStartTimeArray[i] + m_BurstWidthTimeArray[i]/2;
							 break;
							// Index places burst i at i × (1/1200) regardless of where the burst
							// was detected.
							case Keysight.SA.Data.TimeRefType.Index:
						 		relativeTime	=i*timeSlot ;
							 break;
						}


						// The offset is always taken from element 0 of the offset array, whatever
						// the radio device.
						timeRefOffset = m_data.SafeGet<ITimeParameterArray>("PvT_TimeRefOffset")[0].Value;


						relativeTime=relativeTime + timeRefOffset;
						// Rounds to the nearest 1e-10: 1.2345678901e-4 × 1e10 + 0.5 =
						// 1234568.39..., truncated to 1234568, giving 1.234568e-4.
						int tmpValue = (int)(relativeTime * 1e10 + 0.5);
						// The shared time-reference parameter ends up holding the last burst's
						// value.
						timeRefTime.Value = tmpValue/1e10;
						m_BurstTimeRefTimeArray[i] = timeRefTime.Value;
                    }
					break;
				case MAC.PvT.BurstSyncType.Slot:
                    for ( int i = 0; i < m_NumOfBurstsFound; i++ )
                    {
 						relativeTime=	0;
						m_BurstTimeRefTimeArray[i] = relativeTime;
						timeRefTime.Value = relativeTime;
					}
					break;
			}
        }

		/// <summary>
		/// First splits the acquisition into one contiguous span of points per burst. Then, for
		/// each burst and region, it marks the points the region covers inside that span and fills
		/// the four limit arrays by linear interpolation.
		/// </summary>
		private void CalcLimitMaskTime()
		{
			Utilities.AllocateArray( ref m_BurstIndexOfEachPointArray, m_AcqPoints.Value);
			Utilities.AllocateArray( ref m_RegionOfEachPointArray,     m_AcqPoints.Value);

			Utilities.AllocateArray( ref m_UpperAbsLimitMaskArrayInDbm, m_AcqPoints.Value);
			Utilities.AllocateArray( ref m_UpperRelLimitMaskArrayInDb,  m_AcqPoints.Value);
			Utilities.AllocateArray( ref m_LowerAbsLimitMaskArrayInDbm, m_AcqPoints.Value);
			Utilities.AllocateArray( ref m_LowerRelLimitMaskArrayInDb,  m_AcqPoints.Value);

			// Initialize the index array to -1
			for ( int pointId = 0; pointId < m_AcqPoints.Value; pointId++ )
			{
				m_BurstIndexOfEachPointArray[pointId]=-1;
				m_RegionOfEachPointArray[pointId]=-1;
			}

			// A burst's span runs from one past the previous burst's end to the midpoint between
			// its mid-time and the next burst's mid-time; the first starts at 0 and the last ends
			// at the final point.
			int lastPointInPreviousBurst=0;  // the last point of the previous burst
			for ( int burstId = 0; burstId < m_NumOfBurstsFound; burstId++ )
			{
				// Update the start point in BurstIndexOfEachPointArray using the ramp down of previous burst and ramp up of current burstId.
				int beginPoint;
				if ( 0 == burstId )
				{
					beginPoint=0;
				}
				else	// update the beginning point of the burst
				{
					beginPoint=lastPointInPreviousBurst+1;
				}
				
				// Update the end point in BurstIndexOfEachPointArray using the ramp down of burstId and rampup of next burst.
				int endPoint;
				if ( burstId ==  m_NumOfBurstsFound-1 ) // the last burst
				{
					endPoint=m_AcqPoints.Value-1;
				}
				else               // update the endpoint of the burst with the ramp down and the begining of the ramp up of next burst
				{
					// Example: burst 0 at 100 µs width 400 µs has mid-time 300 µs, and burst 1 at
					// 1000 µs width 400 µs has 1200 µs. The midpoint is 750 µs, so at 1 µs per
					// sample endPoint is 749 and burst 1 starts at 750.
					double stopTime= m_BurstStartTimeArray[burstId]+m_BurstWidthTimeArray[burstId]/2;
					double nextStartTime= m_BurstStartTimeArray[burstId+1]+m_BurstWidthTimeArray[burstId+1]/2;
					double midTime =( stopTime + nextStartTime ) /2;
					endPoint=System.Convert.ToInt32( midTime/ m_SampleInterval.Value -1 );
			}
				// Points outside the acquisition are skipped, so a boundary computed past either
				// end never indexes out of range.
				for ( int pointId = beginPoint; pointId <= endPoint; pointId++ )
				{
					if ( pointId >= 0 && pointId < m_AcqPoints.Value )
					{
						m_BurstIndexOfEachPointArray[pointId] = burstId;
					}
				}
			
				// Update the RegionOfEachPointArray and the some mask arrays
				for ( int regionId= 0; regionId < m_NumOfRegionsInBurst; regionId++ )
				{				    
					
					RegionParameters regionParameters = (RegionParameters)m_RegionParameterList[regionId];

					// Regions are placed relative to each burst's time reference: a reference of
					// 300 µs and a region start of -50 µs at 1 µs per sample give point 250.
					int	beginPointInRegion=System.Convert.ToInt32(( m_BurstTimeRefTimeArray[burstId] + regionParameters.StartTime )/ m_SampleInterval.Value);
					int endPointInRegion  =System.Convert.ToInt32(( m_BurstTimeRefTimeArray[burstId] + regionParameters.StopTime )/ m_SampleInterval.Value);
					// A region whose stop lies before its start covers no points and is skipped.
					if ( endPointInRegion - beginPointInRegion < 0 )
					{
						continue;
					}
				
				    double upperAbsLimitStart = regionParameters.UpperAbsLimitStart;	
				    double upperRelLimitStart = regionParameters.UpperRelLimitStart;
				    double lowerAbsLimitStart = regionParameters.LowerAbsLimitStart;
				    double lowerRelLimitStart = regionParameters.LowerRelLimitStart;
					// Slopes are in limit units per sample, measured from the region's unclipped
					// start point so interpolation stays correct after clipping.
					double upperAbsSlope =CalcLimitMaskSlope (beginPointInRegion, endPointInRegion, regionParameters.UpperAbsLimitStart , regionParameters.IsUpperAbsLimitStopSame ,regionParameters.UpperAbsLimitStop );
					double upperRelSlope =CalcLimitMaskSlope (beginPointInRegion, endPointInRegion, regionParameters.UpperRelLimitStart , regionParameters.IsUpperRelLimitStopSame ,regionParameters.UpperRelLimitStop );
					double lowerAbsSlope =CalcLimitMaskSlope (beginPointInRegion, endPointInRegion, regionParameters.LowerAbsLimitStart , regionParameters.IsLowerAbsLimitStopSame ,regionParameters.LowerAbsLimitStop );
					double lowerRelSlope =CalcLimitMaskSlope (beginPointInRegion, endPointInRegion, regionParameters.LowerRelLimitStart , regionParameters.IsLowerRelLimitStopSame ,regionParameters.LowerRelLimitStop );	
				    // Limit all these region points inside the burst
			        int beginPointOfBurst = Math.Max ( beginPointInRegion, beginPoint );
			        int endPointOfBurst   = Math.Min ( endPointInRegion  , endPoint );
				
				    if ( endPointOfBurst - beginPointOfBurst < 0 )
				    {
						continue;
				    }
				
				    for ( int point     = beginPointOfBurst; point <= endPointOfBurst; point++ )
				    {

				        if ( point < 0 || point >= m_AcqPoints.Value )
				        {

				            continue;
				        }
                        // Under Slot sync only region 0 receives points; for every later region
                        // this exits at the first in-range point.
                        if ((MAC.PvT.BurstSyncType)m_BurstSync.Value == MAC.PvT.BurstSyncType.Slot && regionId > 0)
                        {
                            break; // skip the guard parts.
                        }

						m_RegionOfEachPointArray[point ] = regionId;
					
						// Example: a limit going from -10 to -30 over points 100 to 200 has slope
						// -0.2 per point, so point 150 gets -20.
						m_UpperAbsLimitMaskArrayInDbm[point] = upperAbsLimitStart + upperAbsSlope*(point-beginPointInRegion);
						m_UpperRelLimitMaskArrayInDb [point] = upperRelLimitStart + upperRelSlope*(point-beginPointInRegion);
						m_LowerAbsLimitMaskArrayInDbm[point] = lowerAbsLimitStart + lowerAbsSlope*(point-beginPointInRegion);
						m_LowerRelLimitMaskArrayInDb [point] = lowerRelLimitStart + lowerRelSlope*(point-beginPointInRegion);   

				    }

                }   // for ( int regionId= 0; regionId < m_NumOfRegionsInBurst; regionId++ )

				// The next burst's span starts right after this one.
				lastPointInPreviousBurst=endPoint;
			}
		}

        /// <summary>
        /// Stop point is (start + width) / interval, rounded with Convert.ToInt32; without a burst
        /// all four results get the -999 sentinel.
        /// </summary>
        private void CalcFirstBurstMetrics()
        {
            if ( m_NumOfBurstsFound > 0 )
            {
                m_1stBurstStartPoint.Value  =System.Convert.ToInt32 ( m_BurstStartTimeArray[0]/m_SampleInterval.Value );
                m_1stBurstStopPoint.Value   =System.Convert.ToInt32 ( (  m_BurstStartTimeArray[0] +  m_BurstWidthTimeArray[0] )/m_SampleInterval.Value );
                m_1stBurstWidthTime.Value   = m_BurstWidthTimeArray[0];
                m_1stBurstThresholdLvl.Value= m_BurstThresholdResultArray[0];
            }
            else
            {
                m_1stBurstStartPoint.Value  = -999;
                m_1stBurstStopPoint.Value   = -999;
                m_1stBurstWidthTime.Value   = -999d;
                m_1stBurstThresholdLvl.Value= -999d;
            }
        }

		/// <summary>
		/// Converts the first burst's time reference to a sample index for the SCPI BurstT0 value.
		/// </summary>
		private void CalcTriggerToT0()
		{
			if ( m_NumOfBurstsFound > 0 )
			{
				m_1stBurstTimeRefPoint=Convert.ToInt32( m_BurstTimeRefTimeArray[0]/ m_SampleInterval.Value );
			}
            else
            {
                m_1stBurstTimeRefPoint = -999d;
            }
		}

        /// <summary>
        /// Computes each burst's reference power. The reference region comes from the per-device
        /// array under Burst sync or is always region C under Slot sync. Its point range is
        /// computed once from burst 0's time reference, and each point in that range adds averaged
        /// power to whichever burst owns it. Burst 0's raw power gives m_CurrentRefPwr.
        /// </summary>
        private void CalcRefPower()
        {
            Utilities.AllocateArray( ref m_AbsPwrInReferenceRegionValidArray, m_NumOfBurstsFound);
            Utilities.AllocateArray( ref m_AbsPwrInReferenceRegionArray, m_NumOfBurstsFound);
            Utilities.AllocateArray( ref m_NumOfPointsInReferenceRegionArray, m_NumOfBurstsFound);

            RadioDevice radioDevice = (RadioDevice)m_data.SafeGet<IEnumParameter>( "PvT_RadioDevice" ).Value;
            switch ( (MAC.PvT.BurstSyncType)m_BurstSync.Value )
            {
                case MAC.PvT.BurstSyncType.Burst:
                    m_PowerRef.Value=(int)(PvTRegion)m_data.SafeGet<IEnumParameterArray>("PvT_PowerRefArray")[(int) radioDevice].Value;
                    break;
                  
                case MAC.PvT.BurstSyncType.Slot:
                    m_PowerRef.Value=(int)PvTRegion.C;
                    break;
            }

			double avgPowerInRefRegionInV2 = 0;
           
			for ( int burst= 0; burst < m_NumOfBurstsFound; burst++ )
			{
                // Every burst starts invalid at -999, so an early return below leaves all bursts
                // without a reference.
                m_AbsPwrInReferenceRegionValidArray[burst] = false;
				m_AbsPwrInReferenceRegionArray[burst] = -999d;
                m_NumOfPointsInReferenceRegionArray[burst] = 0;
			}

			RegionParameters regionParameters = (RegionParameters)m_RegionParameterList[m_PowerRef.Value];

			int idxPoint4Ref;
			int beginPoint=0;
			int endPoint = m_AcqPoints.Value-1;
			int burstId=0;

			int beginPointInRegion			=Convert.ToInt32(( m_BurstTimeRefTimeArray[burstId] + regionParameters.StartTime )/ m_SampleInterval.Value);
			int endPointInRegion			=Convert.ToInt32(( m_BurstTimeRefTimeArray[burstId] + regionParameters.StopTime  )/ m_SampleInterval.Value);

			// On either early return m_CurrentRefPwr is not written and keeps its previous value.
			if ( endPointInRegion - beginPointInRegion < 0)
			{
				return;
			}

			int beginPointOfBurstInRegion	= Math.Max ( beginPointInRegion , beginPoint );
			int endPointOfBurstInRegion		= Math.Min ( endPointInRegion,    endPoint );
			
			
			if ( endPointOfBurstInRegion - beginPointOfBurstInRegion < 0)
			{
				return;
			}
			
			// Sums start at 0 only once the reference range is known to hold points.
			for ( burstId= 0; burstId < m_NumOfBurstsFound; burstId++ )
			{
				m_AbsPwrInReferenceRegionArray[burstId] =0;
			}
			for ( idxPoint4Ref = beginPointOfBurstInRegion; idxPoint4Ref <= endPointOfBurstInRegion; idxPoint4Ref++ )
			{
                // The current reference power uses raw, unaveraged magnitude-squared from burst
                // 0's points only.
                if (m_BurstIndexOfEachPointArray[idxPoint4Ref] == 0)
				{
					avgPowerInRefRegionInV2 += m_MacMeas.IQ_Data_MagSqr[idxPoint4Ref];
				}

				// For Max and Min Hold
				burstId=m_BurstIndexOfEachPointArray[idxPoint4Ref];
				// Points outside every burst (-1) add to no burst.
				if ( burstId >= 0 )
				{
					m_AbsPwrInReferenceRegionArray[burstId] += m_IQ_MagSqr_Avg[idxPoint4Ref];
					m_NumOfPointsInReferenceRegionArray[burstId]++;
				}
			}

            if ( m_NumOfPointsInReferenceRegionArray[0] > 0 )
            {
                // Mean magnitude-squared to dBm: a mean of 0.01 gives 10·log10(0.01) = -20 dB,
                // plus the input offset.
                m_CurrentRefPwr.Value = 10.0 * Math.Log10 ( avgPowerInRefRegionInV2 / m_NumOfPointsInReferenceRegionArray[0] ) + IoUtils.GetVoltsSqToDbmForInput();
            }
            else
            {
			    m_CurrentRefPwr.Value = -999d;
            }

			// Bursts with at least one reference point get a dBm value and become valid; the rest
			// stay at -999 and invalid.
			double voltsSqToDbmForInput = IoUtils.GetVoltsSqToDbmForInput();
    		for ( burstId= 0; burstId < m_NumOfBurstsFound; burstId++ )
			{
				if ( m_NumOfPointsInReferenceRegionArray[burstId]>0 )
				{
					double temp=m_AbsPwrInReferenceRegionArray[burstId]/m_NumOfPointsInReferenceRegionArray[burstId];
                    m_AbsPwrInReferenceRegionArray[burstId] = 10.0*Math.Log10(temp) + voltsSqToDbmForInput;
                    m_AbsPwrInReferenceRegionValidArray[burstId] = true;
				}
				else
				{
					m_AbsPwrInReferenceRegionArray[burstId]=-999d;
					m_AbsPwrInReferenceRegionValidArray[burstId]=false;
				}
			}
        }
		/// <summary>
		/// Fills the published upper and lower masks and the threshold trace. Points without a
		/// region get ±200 and every point gets burst 0's threshold; region points then combine
		/// absolute and relative limits by each region's fail condition.
		/// </summary>
		private void CalcLimitMaskLevel()
		{
			m_UpperLimitMaskArray.Resize(m_AcqPoints.Value);
			m_LowerLimitMaskArray.Resize(m_AcqPoints.Value);
			m_ThresholdArray.Resize(m_AcqPoints.Value);

			for ( int point= 0; point < m_AcqPoints.Value; point++ )
			{
				m_UpperLimitMaskArray[point] = 200f;
				m_LowerLimitMaskArray[point] = -200f;
				m_LowerLimitMaskArray[point] = -200f;
				m_ThresholdArray[point] = (float) m_BurstThresholdResultArray[0];
			}

			double upperLimit=0;
			double lowerLimit=0;
			
			for ( int point= 0; point < m_AcqPoints.Value; point++ )
			{
				int burstId = m_BurstIndexOfEachPointArray[point];
				int regionId= m_RegionOfEachPointArray[point];

				// A region id is set only on points inside a burst span, so burstId is also valid
				// here.
				if ( regionId >= 0 )
				{
					double upperLimitInAbs = m_UpperAbsLimitMaskArrayInDbm[point];
				    double lowerLimitInAbs = m_LowerAbsLimitMaskArrayInDbm[point];

                    // Without a valid reference the relative limits stay at ±200, so Rel alone
                    // leaves the point unbounded on that side.
                    double upperLimitinRel = 200d;
                    double lowerLimitinRel = -200d;
					if ( m_AbsPwrInReferenceRegionValidArray[burstId] )
					{
						double referencePower = m_AbsPwrInReferenceRegionArray[burstId];
                        upperLimitinRel = referencePower + m_UpperRelLimitMaskArrayInDb[point];
                        lowerLimitinRel = referencePower + m_LowerRelLimitMaskArrayInDb[point];
					}

		            RegionParameters regionParameters = (RegionParameters)m_RegionParameterList[regionId];
					switch ( (AbsRelAndOrType )regionParameters.UpperLimitFailCondition )
                    {
                        case AbsRelAndOrType.Abs:
                            upperLimit = upperLimitInAbs;
                            break;
                        case AbsRelAndOrType.Rel:
                            upperLimit = upperLimitinRel;
                            break;
                        // Example: absolute upper -10 dBm and reference 20 dBm with relative -25
                        // dB gives -5 dBm; Or takes the larger, -5, and And takes the smaller,
                        // -10.
                        case AbsRelAndOrType.Or:
                            upperLimit = Math.Max ( upperLimitInAbs, upperLimitinRel );
                            break;
                        case AbsRelAndOrType.And:
                            upperLimit = Math.Min ( upperLimitInAbs, upperLimitinRel );
                            break;
                    }

					switch ( (AbsRelAndOrType )regionParameters.LowerLimitFailCondition )
                    {
                        case AbsRelAndOrType.Abs:
                            lowerLimit = lowerLimitInAbs;
                            break;
                        case AbsRelAndOrType.Rel:
                            lowerLimit = lowerLimitinRel;
                            break;
                        case AbsRelAndOrType.Or:
                            lowerLimit = Math.Max ( lowerLimitInAbs, lowerLimitinRel );
                            break;
                        case AbsRelAndOrType.And:
                            lowerLimit = Math.Min ( lowerLimitInAbs, lowerLimitinRel );
                            break;
                    }


					m_UpperLimitMaskArray[point] = (float) upperLimit;
					m_LowerLimitMaskArray[point] = (float) lowerLimit;

					// A disabled side is pushed back to ±200 after the combination, so it never
					// fails.
					if ( ! regionParameters.IsUpperEnable )
					{
						m_UpperLimitMaskArray[point] = 200f;
					}

                    if ( ! regionParameters.IsLowerEnable )
                    {
                        m_LowerLimitMaskArray[point] = -200f;
                    }

				}
			}
		}

		/// <summary>
		/// Returns the per-sample slope from start to stop value, or 0 when the region keeps its
		/// start value throughout.
		/// </summary>
		private double CalcLimitMaskSlope (int startPoint, int stopPoint, double startValue, bool isStopValueSame, double stopValue)
		{
			double slope;
			if ( isStopValueSame )
			{
				slope = 0 ;
			}
			else
			{
				slope = ( stopValue - startValue )/( stopPoint-startPoint);
			}
			
			return slope;
		}

		/// <summary>
		/// Averages the averaged magnitude-squared trace over the first burst's points [start,
		/// stop) and converts it to dBm; for example start 100 and stop 600 average 500 points. It
		/// first saves m_CurrentBurstPwr as the previous-frame value. Without a burst it restores
		/// that saved value, clearing both powers while the average counter is below 2.
		/// </summary>
		public void CalcAvgBurstPower()
		{
			if ( m_NumOfBurstsFound > 0 )
			{
				m_PreviousFrameCurrentBurstPwr.Value = m_CurrentBurstPwr.Value;
                m_1stBurstStartPoint.Value  =System.Convert.ToInt32 ( m_BurstStartTimeArray[0]/m_SampleInterval.Value );
                m_1stBurstStopPoint.Value   =System.Convert.ToInt32 ( (  m_BurstStartTimeArray[0] +  m_BurstWidthTimeArray[0] )/m_SampleInterval.Value );

	            m_AvgBurstPwr.Value = 0;

                for ( int i = m_1stBurstStartPoint.Value; i < m_1stBurstStopPoint.Value; i++ )
                {
					m_AvgBurstPwr.Value += m_IQ_MagSqr_Avg[i];
                }
                m_AvgBurstPwr.Value = 10.0 * Math.Log10 ( m_AvgBurstPwr.Value / ( m_1stBurstStopPoint.Value-  m_1stBurstStartPoint.Value ) )
										+ IoUtils.GetVoltsSqToDbmForInput ();
			}
			else
			{
				m_CurrentBurstPwr.Value = m_PreviousFrameCurrentBurstPwr.Value;
				if ( m_averageCounter.Value < 2 )
				{
					m_CurrentBurstPwr.Value = -999d;
                    m_AvgBurstPwr.Value = -999d;
				}
			}
		}
		
		/// <summary>
		/// Same span as CalcAvgBurstPower but on the raw, unaveraged magnitude-squared data.
		/// Without a burst the previous value is kept unless the average counter is below 2.
		/// </summary>
		public void CalcCurrentBurstPower()
		{
			if ( m_NumOfBurstsFound > 0 )
			{
                m_CurrentBurstPwr.Value = 0;
				m_1stBurstStartPoint.Value  =System.Convert.ToInt32 ( m_BurstStartTimeArray[0]/m_SampleInterval.Value );
				m_1stBurstStopPoint.Value   =System.Convert.ToInt32 ( (  m_BurstStartTimeArray[0] +  m_BurstWidthTimeArray[0] )/m_SampleInterval.Value );
				for ( int i = m_1stBurstStartPoint.Value; i < m_1stBurstStopPoint.Value; i++ )
				{
					m_CurrentBurstPwr.Value += m_MacMeas.IQ_Data_MagSqr[i];
				}
				m_CurrentBurstPwr.Value = 10.0 * Math.Log10 ( m_CurrentBurstPwr.Value / ( m_1stBurstStopPoint.Value-  m_1stBurstStartPoint.Value ) )
				+ IoUtils.GetVoltsSqToDbmForInput ();
			}
			else
			{
				if ( m_averageCounter.Value < 2 )
				{
				    m_CurrentBurstPwr.Value = -999d;
                }
			}
		}

		/// <summary>
		/// Runs two passes over the data. The first walks every point: it tracks trace maxima and
		/// minima, builds per-region statistics against the per-point mask, and records the first
		/// mask violation. The second resets the counters and rebuilds the statistics from regions
		/// laid out on burst 0's time reference with constant start-value limits, overwriting what
		/// the first pass produced. The accumulators are then turned into the published per-region
		/// arrays and blanked by the sync-specific rules.
		/// </summary>
		private void CalcRegionPower()
		{
		    Utilities.AllocateArray( ref m_BurstIndexArray	    ,m_NumOfRegionsInTrace.Value );
		    Utilities.AllocateArray( ref m_RegionIndexArray			,m_NumOfRegionsInTrace.Value );
		    Utilities.AllocateArray( ref m_EnableStateArray         ,m_NumOfRegionsInTrace.Value );


		    Utilities.AllocateArray( ref m_AvgPwrAbsArray           ,m_NumOfRegionsInTrace.Value );
		    Utilities.AllocateArray( ref m_AvgPwrRelArray           ,m_NumOfRegionsInTrace.Value );
		    Utilities.AllocateArray( ref m_MaxPkPwrAbsArray         ,m_NumOfRegionsInTrace.Value );
		    Utilities.AllocateArray( ref m_MaxPkPwrRelArray         ,m_NumOfRegionsInTrace.Value );
		    Utilities.AllocateArray( ref m_MinPkPwrAbsArray			,m_NumOfRegionsInTrace.Value );
		    Utilities.AllocateArray( ref m_MinPkPwrRelArray			,m_NumOfRegionsInTrace.Value );
		    Utilities.AllocateArray( ref m_RelToUpperLimitArray		,m_NumOfRegionsInTrace.Value );
		    Utilities.AllocateArray( ref m_RelToLowerLimitArray		,m_NumOfRegionsInTrace.Value );

			// Allocate these array size to be used in the run time, re-initialize these variables for each run
		    Utilities.AllocateArray( ref m_calc_sumMagSqr           ,m_NumOfRegionsInTrace.Value );
		    Utilities.AllocateArray( ref m_calc_maxMagSqrLog        ,m_NumOfRegionsInTrace.Value );
		    Utilities.AllocateArray( ref m_calc_minMagSqrLog        ,m_NumOfRegionsInTrace.Value );
		    Utilities.AllocateArray( ref m_calc_numOfPointsInRegions,m_NumOfRegionsInTrace.Value );
		    Utilities.AllocateArray( ref m_calc_relToUpperLimit     ,m_NumOfRegionsInTrace.Value );
		    Utilities.AllocateArray( ref m_calc_relToLowerLimit     ,m_NumOfRegionsInTrace.Value );

            ITimeParameter timeRefTime = m_data.SafeGet<ITimeParameter>( "PvT_TimeRefTime" );

            int regionId;

			for ( regionId = 0; regionId < m_NumOfRegionsInTrace.Value; regionId++ )
			{
				m_calc_numOfPointsInRegions[regionId]=0;
			}
			// Pass/fail and first-error results are reset on every run, so they describe only this
			// acquisition.
			m_ClimitsFail = false;
            m_1stErrorPoint.Value = -999;
            m_1stErrorTime.Value  = -999d;

		//  Only process the first trace for the time being
			double tmpT0Max = 0;
			double tmpDbmMaxInAvgTrace = 0;
			double tmpDbmMinInAvgTrace = 0;
			for ( int point= 0; point < m_AcqPoints.Value; point++ )
			{
				double dbmValue = m_IQ_dBm[point];
				double mag2Value = m_IQ_MagSqr_Avg[point];
   				double dbmValueAvg = m_IQ_dBm_Avg[point];
                double tmpUpLimitAvg = m_UpperLimitMaskArray[point];
                double tmpLowLimitAvg = m_LowerLimitMaskArray[point];

				// The first point seeds all three trackers. Only tmpDbmMaxInAvgTrace reads the
				// averaged trace; the other two follow the current acquisition.
				if ( point == 0 )
				{
					tmpDbmMaxInAvgTrace = dbmValueAvg;
					tmpT0Max = dbmValue;
					tmpDbmMinInAvgTrace = dbmValue;
				}
				else
				{
					if ( tmpDbmMaxInAvgTrace < dbmValueAvg )
					{
						tmpDbmMaxInAvgTrace = dbmValueAvg;
					}
					
					if ( tmpT0Max < dbmValue ) 
					{
						tmpT0Max = dbmValue;
					}
							
					// Zero power converts to negative infinity, which would otherwise always be
					// the minimum.
					if ( tmpDbmMinInAvgTrace > dbmValue && ! Double.IsNegativeInfinity ( dbmValue ))
					{
						tmpDbmMinInAvgTrace = dbmValue;
					}
				}

				int burstId = m_BurstIndexOfEachPointArray[point];
				regionId	= m_RegionOfEachPointArray[point];
                 
				if ( regionId >= 0 )
				{
                    // Flattened index example: burst 2, region 3 with 5 regions per burst gives
                    // 13.
                    int index = burstId * m_NumOfRegionsInBurst+regionId;
					if ( m_calc_numOfPointsInRegions[index] == 0 )
					{
                        m_calc_sumMagSqr[index] = mag2Value;
                        m_calc_maxMagSqrLog[index] = dbmValueAvg;
                        m_calc_minMagSqrLog[index] = dbmValueAvg;
						// Margins are trace minus limit: -8 dBm against an upper limit of -10
						// gives +2, which counts as a failure.
						m_calc_relToUpperLimit[index] = dbmValueAvg - tmpUpLimitAvg	;
						m_calc_relToLowerLimit[index] = dbmValueAvg - tmpLowLimitAvg	;
					}
					else
					{
						
                        m_calc_sumMagSqr[index] += mag2Value;
                        if ( m_calc_maxMagSqrLog[index] < dbmValueAvg )
                        {
                            m_calc_maxMagSqrLog[index] = dbmValueAvg;
                        }
                        if ( m_calc_minMagSqrLog[index] > dbmValueAvg )
                        {
                            m_calc_minMagSqrLog[index] = dbmValueAvg;
                        }
						if ( m_calc_relToUpperLimit[index] < dbmValueAvg - tmpUpLimitAvg	)
						{
							m_calc_relToUpperLimit[index] = dbmValueAvg - tmpUpLimitAvg	;
						}
						if ( m_calc_relToLowerLimit[index] > dbmValueAvg - tmpLowLimitAvg	)
						{
							m_calc_relToLowerLimit[index] =dbmValueAvg - tmpLowLimitAvg	;
						}
					}	
	
					// The running extremes are tested after every point, so the first point that
					// makes a region fail is the one recorded.
					if ( m_calc_relToUpperLimit[index] > 0 || m_calc_relToLowerLimit[index] < 0 )     // Fails the limit mask
					{
						if ( ! m_ClimitsFail )   // in oder to record the first fail point
						{
							m_ClimitsFail = true;
							double tmpErrorTime=0;
							m_1stErrorPoint.Value = point;
							tmpErrorTime = point * m_SampleInterval.Value;
							// The error time is rounded to 1e-10 s: point 1234 at 1 µs gives
							// 1.234e-3 s, and 12340000.5 truncates back to 1.234e-3.
							int tmpvalue = (int)(tmpErrorTime * 1e10 + 0.5);
							// The error time is relative to the first burst's time reference,
							// which is 0 in Slot sync.
							m_1stErrorTime.Value = tmpvalue/1e10 - m_BurstTimeRefTimeArray[0];
						}
					}
                    
					m_calc_numOfPointsInRegions[index] ++;
				}
			}


			m_MaxPwrInAvgTrace.Value = tmpDbmMaxInAvgTrace;
			m_MaxPwrInLastAcq.Value = tmpT0Max;
			m_MinPwrInLastAcq.Value = tmpDbmMinInAvgTrace;  

            // The dictionary value written here is the same maximum passed to
            // TriggerUtils.AdjustRfBurstRel at the end.
            m_data.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel").Value = m_MaxPwrInLastAcq.Value;

            int beginPoint=0;
            int endPoint = m_AcqPoints.Value-1;

            // Counts go back to 0, so the next pass takes the first-point branch and overwrites
            // each region it reaches. Regions it does not reach end with zero points and are
            // reported as -999.
            for ( regionId = 0; regionId < m_NumOfRegionsInTrace.Value; regionId++ )
            {
                m_calc_numOfPointsInRegions[regionId]=0;
            }

            for ( regionId = 0; regionId < m_NumOfRegionsInTrace.Value; regionId++ )
            {
				RegionParameters regionParameters = (RegionParameters)m_RegionParameterList[regionId];
				
				// Every region here is placed from burst 0's time reference only.
				int beginPointInRegion			=System.Convert.ToInt32(( m_BurstTimeRefTimeArray[0]      + regionParameters.StartTime )/ m_SampleInterval.Value);
				int endPointInRegion			=System.Convert.ToInt32(( m_BurstTimeRefTimeArray[0]      + regionParameters.StopTime  )/ m_SampleInterval.Value);
				if ( endPointInRegion - beginPointInRegion < 0)
				{
					continue;
				}

				int beginPointOfBurstInRegion	= Math.Max ( beginPointInRegion , beginPoint );
				int endPointOfBurstInRegion		= Math.Min ( endPointInRegion,    endPoint );
				if ( endPointOfBurstInRegion - beginPointOfBurstInRegion < 0)
				{
					continue;
				}

                // This pass uses each region's start values as constant limits, with relative
                // limits added to burst 0's reference power when it is valid.
                double upperAbsLimitStart = regionParameters.UpperAbsLimitStart;	
                double upperRelLimitStart = 200d;
                double lowerAbsLimitStart = regionParameters.LowerAbsLimitStart;
                double lowerRelLimitStart = -200d;
				if ( m_AbsPwrInReferenceRegionValidArray[0] )
				{
					double refPwrInRel	= m_AbsPwrInReferenceRegionArray[0];
                    upperRelLimitStart = refPwrInRel+regionParameters.UpperRelLimitStart;
                    lowerRelLimitStart = refPwrInRel+regionParameters.LowerRelLimitStart;
				}

				double upperLimit=0;
				double lowerLimit=0;
			   switch ( (AbsRelAndOrType )regionParameters.UpperLimitFailCondition )
                {
                   case AbsRelAndOrType.Abs:
                        upperLimit = upperAbsLimitStart;
                        break;
                   case AbsRelAndOrType.Rel:
                        upperLimit = upperRelLimitStart;
                        break;
                   case AbsRelAndOrType.Or:
                        upperLimit = Math.Max(upperAbsLimitStart, upperRelLimitStart);
                        break;
                   case AbsRelAndOrType.And:
                        upperLimit = Math.Min(upperAbsLimitStart, upperRelLimitStart);
                        break;
				}
			    switch ( (AbsRelAndOrType )regionParameters.LowerLimitFailCondition )
                {
         	       case AbsRelAndOrType.Abs:
                        lowerLimit = lowerAbsLimitStart;
                        break;
                   case AbsRelAndOrType.Rel:
                        lowerLimit = lowerRelLimitStart;
                        break;
                   case AbsRelAndOrType.Or:
                        lowerLimit = Math.Max(lowerAbsLimitStart, lowerRelLimitStart);
                        break;
                   case AbsRelAndOrType.And:
                        lowerLimit = Math.Min(lowerAbsLimitStart, lowerRelLimitStart);
                        break;
				}
                if ( ! regionParameters.IsUpperEnable)
                {
                    upperLimit = 200d;
                }

                if ( ! regionParameters.IsLowerEnable)
                {
                    lowerLimit = -200d;
                }

				for ( int point     = beginPointOfBurstInRegion; point <= endPointOfBurstInRegion; point++ )
				{
                       double mag2Value = m_IQ_MagSqr_Avg[point];
                       double dbmValueAvg = m_IQ_dBm_Avg[point];
                       double tmpUpLimitAvg = upperLimit;
                       double tmpLowLimitAvg = lowerLimit;
					
						int burstId = m_BurstIndexOfEachPointArray[point];

						if ( regionId >= 0 )
						{
						    int index = burstId * m_NumOfRegionsInBurst+regionId;
							if ( m_calc_numOfPointsInRegions[index] == 0 ) // if only one point, min, max and avg are all the same.
							{
                                m_calc_sumMagSqr[index] = mag2Value;
                                m_calc_maxMagSqrLog[index] = dbmValueAvg;
                                m_calc_minMagSqrLog[index] = dbmValueAvg;
                                m_calc_relToUpperLimit[index] = dbmValueAvg - tmpUpLimitAvg;
                                m_calc_relToLowerLimit[index] = dbmValueAvg - tmpLowLimitAvg;
							}
							else
							{
						
								m_calc_sumMagSqr[index] += mag2Value;
								if ( m_calc_maxMagSqrLog[index] < dbmValueAvg )
								{
									m_calc_maxMagSqrLog[index] = dbmValueAvg;
								}
								if ( m_calc_minMagSqrLog[index] > dbmValueAvg )
								{
									m_calc_minMagSqrLog[index] = dbmValueAvg;
								}
								if ( m_calc_relToUpperLimit[index] < dbmValueAvg - tmpUpLimitAvg	)
								{
									m_calc_relToUpperLimit[index] = dbmValueAvg - tmpUpLimitAvg	;
								}
								if ( m_calc_relToLowerLimit[index] > dbmValueAvg - tmpLowLimitAvg	)
								{
									m_calc_relToLowerLimit[index] =dbmValueAvg - tmpLowLimitAvg	;
								}
							}
							m_calc_numOfPointsInRegions[index] ++;
						}
				}
            }

			int tmpRegionId;
			double refPowerAbs = IoUtils.GetVoltsSqToDbmForInput();
			for ( tmpRegionId   = 0; tmpRegionId < m_NumOfRegionsInTrace.Value; tmpRegionId++ )
			{
				// Integer division already floors: index 13 with 5 regions per burst gives burst
				// 2, region 3.
				int burstId = (int) Math.Floor ((double)(tmpRegionId/m_NumOfRegionsInBurst));
				regionId= tmpRegionId % m_NumOfRegionsInBurst;
				
				m_BurstIndexArray[tmpRegionId]=burstId;
				m_RegionIndexArray[tmpRegionId]=regionId;
				
				if ( m_calc_numOfPointsInRegions[tmpRegionId] > 0 )
				{
					m_EnableStateArray[tmpRegionId]= true;
					// The sum becomes a mean before conversion. The relative results subtract the
					// owning burst's reference power: -12 dBm against 20 dBm gives -32 dB.
					m_calc_sumMagSqr[tmpRegionId]	/= m_calc_numOfPointsInRegions[tmpRegionId];
					m_AvgPwrAbsArray[tmpRegionId]    = 10.0*Math.Log10( 
						m_calc_sumMagSqr[tmpRegionId] )	+ refPowerAbs;
					m_AvgPwrRelArray[tmpRegionId]    = m_AvgPwrAbsArray[tmpRegionId]- m_AbsPwrInReferenceRegionArray[burstId];
					m_MaxPkPwrAbsArray[tmpRegionId]	 = m_calc_maxMagSqrLog[tmpRegionId];
					m_MaxPkPwrRelArray[tmpRegionId]	 = m_MaxPkPwrAbsArray[tmpRegionId]- m_AbsPwrInReferenceRegionArray[burstId];
					m_MinPkPwrAbsArray[tmpRegionId]	 = m_calc_minMagSqrLog[tmpRegionId];
					m_MinPkPwrRelArray[tmpRegionId]	 = m_MinPkPwrAbsArray[tmpRegionId]- m_AbsPwrInReferenceRegionArray[burstId];
					m_RelToUpperLimitArray[tmpRegionId] = m_calc_relToUpperLimit[tmpRegionId];
					m_RelToLowerLimitArray[tmpRegionId] = m_calc_relToLowerLimit[tmpRegionId];
				}
				else
				{
					m_EnableStateArray[tmpRegionId]= false;
					m_AvgPwrAbsArray[tmpRegionId] = -999d;
					m_AvgPwrRelArray[tmpRegionId] = -999d;
					m_MaxPkPwrAbsArray[tmpRegionId] = -999d;
					m_MaxPkPwrRelArray[tmpRegionId] = -999d;
					m_MinPkPwrAbsArray[tmpRegionId] = -999d;
					m_MinPkPwrRelArray[tmpRegionId] = -999d;
					m_RelToUpperLimitArray[tmpRegionId] = -999d;
					m_RelToLowerLimitArray[tmpRegionId] = -999d;
				}


				// for burst sync type, blank the limit results of the regions whose limit state is off.
				switch ( (MAC.PvT.BurstSyncType)m_BurstSync.Value )
				{
					case MAC.PvT.BurstSyncType.Burst:
						IBooleanParameterArray upperRegionStateArray = m_data.SafeGet<IBooleanParameterArray>("PvT_UpperRegionStateArray_BS");
						IBooleanParameterArray lowerRegionStateArray = m_data.SafeGet<IBooleanParameterArray>("PvT_LowerRegionStateArray_BS");
						if ( ! upperRegionStateArray[tmpRegionId].Value ) 
						{
							m_RelToUpperLimitArray[tmpRegionId] = -999d;
						}
						if ( ! lowerRegionStateArray[tmpRegionId].Value )
						{
							m_RelToLowerLimitArray[tmpRegionId] = -999d;
						}
						break;
				}
			}

			// for slot sync type, only the region 0 is useful plus guard parts.
			switch((MAC.PvT.BurstSyncType)m_BurstSync.Value)
			{
				case MAC.PvT.BurstSyncType.Slot:
					IBooleanParameterArray upperMaskStateArray = m_data.SafeGet<IBooleanParameterArray>("PVT_ActiveSlotUpperMaskState");
					IBooleanParameterArray lowerMaskStateArray = m_data.SafeGet<IBooleanParameterArray>("PVT_ActiveSlotLowerMaskState");
					if ( ! upperMaskStateArray[0].Value ) 
					{
						m_RelToUpperLimitArray[0] = -999d;
					}
					if  ( ! lowerMaskStateArray[0].Value )
					{
						m_RelToLowerLimitArray[0] = -999d;
					}
					break;
			}

			// Without a valid reference on burst 0, every relative result and margin is blanked
			// for all regions.
			if ( !  m_AbsPwrInReferenceRegionValidArray[0] )
			{
				for ( tmpRegionId   = 0; tmpRegionId < m_NumOfRegionsInTrace.Value; tmpRegionId++ )
				{
					m_AvgPwrRelArray[tmpRegionId]	 = -999d;
					m_MaxPkPwrRelArray[tmpRegionId]	 = -999d;
					m_MinPkPwrRelArray[tmpRegionId]	 = -999d;
					m_RelToUpperLimitArray[tmpRegionId] = -999d;
					m_RelToLowerLimitArray[tmpRegionId] = -999d;
				}
			}

			// Starts from entry 0 and keeps the largest entry, so -999 entries lose unless every
			// region is empty.
			m_MaxPkPwrAbs = m_MaxPkPwrAbsArray[0];
			for ( tmpRegionId   = 0; tmpRegionId < m_NumOfRegionsInTrace.Value; tmpRegionId++ )
			{
				if ( m_MaxPkPwrAbs < m_MaxPkPwrAbsArray[tmpRegionId] )
				{
					m_MaxPkPwrAbs = m_MaxPkPwrAbsArray[tmpRegionId];
				}
			}

            // Only for an RF-burst-relative trigger: the trigger is adjusted using this
            // acquisition's maximum power.
            if (TriggerUtils.IsRfBurstRel(m_data))
            {
                TriggerUtils.AdjustRfBurstRel(m_MacMeas,
                                              m_data,
                                              m_MaxPwrInLastAcq.Value);
            }
        }
		
		/// <summary>
		/// Publishes the mask and threshold traces built in CalcLimitMaskLevel.
		/// </summary>
		private void UpdateLimitMaskTraces()
        {
			m_UpperLimitMaskTrace.Value = ListValueUtil.CopyAndGetSAListValue<float, float>(m_UpperLimitMaskArray, m_UpperLimitMaskArray_Copy);
            m_LowerLimitMaskTrace.Value = ListValueUtil.CopyAndGetSAListValue<float, float>(m_LowerLimitMaskArray, m_LowerLimitMaskArray_Copy);
            m_ThresholdTrace.Value      = ListValueUtil.CopyAndGetSAListValue<float, float>(m_ThresholdArray, m_ThresholdArray_Copy);
         }

		/// <summary>
		/// Returns 46 values in a fixed order. The order is: 4 acquisition values, 4 first-burst
		/// values, 4 level and count values, 4 first-error values, then five each of absolute and
		/// relative average, max and min for regions 1 to 5. Anything not filled stays NaN, and
		/// -999 results become NaN.
		/// </summary>
		private double[] GetScpiIndex1Result() 
		{
            double DutyFactor = double.NaN;
            double AveragePower = double.NaN;
            double SampleInterval = double.NaN;
            double Acqpoint = double.NaN;
            double Burst1stStart   = double.NaN;
            double Burst1stStop   = double.NaN;
            double BurstT0   = double.NaN;
            double Burst1stWidth   = double.NaN;
            double MaxPowerInAcq   = double.NaN;
            double MinPowerInAcq   = double.NaN;
            double Burst1stThrehold   = double.NaN;
            double AverageCounter   = double.NaN;
            double FirstErrorTime   = double.NaN;
            double FirstErrorMask   = double.NaN;
            double FirstErrorMeasurement   = double.NaN;
            double FirstErrorMeasureMask   = double.NaN;
            double AvgOfRegion1   = double.NaN;
            double AvgOfRegion2   = double.NaN;
            double AvgOfRegion3   = double.NaN;
            double AvgOfRegion4   = double.NaN;
            double AvgOfRegion5   = double.NaN;
            double AvgOfRegion1Rel   = double.NaN;
            double AvgOfRegion2Rel   = double.NaN;
            double AvgOfRegion3Rel   = double.NaN;
            double AvgOfRegion4Rel   = double.NaN;
            double AvgOfRegion5Rel = double.NaN;
            double MaxOfRegion1 = double.NaN;
            double MaxOfRegion2 = double.NaN;
            double MaxOfRegion3 = double.NaN;
            double MaxOfRegion4 = double.NaN;
            double MaxOfRegion5 = double.NaN;
            double MaxOfRegion1Rel = double.NaN;
            double MaxOfRegion2Rel = double.NaN;
            double MaxOfRegion3Rel = double.NaN;
            double MaxOfRegion4Rel = double.NaN;
            double MaxOfRegion5Rel = double.NaN;
            double MinOfRegion1 = double.NaN;
            double MinOfRegion2 = double.NaN;
            double MinOfRegion3 = double.NaN;
            double MinOfRegion4 = double.NaN;
            double MinOfRegion5 = double.NaN;
            double MinOfRegion1Rel = double.NaN;
            double MinOfRegion2Rel = double.NaN;
            double MinOfRegion3Rel = double.NaN;
            double MinOfRegion4Rel = double.NaN;
			double MinOfRegion5Rel = double.NaN;

			switch ( (MAC.PvT.BurstSyncType)m_BurstSync.Value )
			{
				case MAC.PvT.BurstSyncType.Burst:
                   	// Under Burst sync the first-burst geometry is reported even with no burst, as
                   	// NaN from the sentinels. Region and burst-power values are filled only when
                   	// bursts were found.
                   	Burst1stStart = ConvertInvalidValue ( m_1stBurstStartPoint.Value);
                	Burst1stStop = ConvertInvalidValue ( m_1stBurstStopPoint.Value);
                	BurstT0 = ConvertInvalidValue ( m_1stBurstTimeRefPoint);
                	Burst1stWidth = ConvertInvalidValue ( m_1stBurstWidthTime.Value);
					if ( m_NumOfBurstsFound > 0 )
                    {
                    	AveragePower    = m_AvgBurstPwr.Value;
                    	DutyFactor    = m_CurrentBurstPwr.Value;
                   		AvgOfRegion1 = ConvertInvalidValue ( m_AvgPwrAbsTrace[0].Value );
                   		AvgOfRegion2 = ConvertInvalidValue ( m_AvgPwrAbsTrace[1].Value );
                   		AvgOfRegion3 = ConvertInvalidValue ( m_AvgPwrAbsTrace[2].Value );
                   		AvgOfRegion4 = ConvertInvalidValue ( m_AvgPwrAbsTrace[3].Value );
                   		AvgOfRegion5 = ConvertInvalidValue ( m_AvgPwrAbsTrace[4].Value );

                   		AvgOfRegion1Rel = ConvertInvalidValue ( (double)m_AvgPwrRelTrace.Value[0] );
                   		AvgOfRegion2Rel = ConvertInvalidValue ( (double)m_AvgPwrRelTrace.Value[1] );
                   		AvgOfRegion3Rel = ConvertInvalidValue ( (double)m_AvgPwrRelTrace.Value[2] );
                   		AvgOfRegion4Rel = ConvertInvalidValue ( (double)m_AvgPwrRelTrace.Value[3] );
                   		AvgOfRegion5Rel = ConvertInvalidValue ( (double)m_AvgPwrRelTrace.Value[4] );

                   		MaxOfRegion1    = ConvertInvalidValue ( m_MaxPkPwrAbsTrace[0].Value );
                   		MaxOfRegion2    = ConvertInvalidValue ( m_MaxPkPwrAbsTrace[1].Value );
                   		MaxOfRegion3    = ConvertInvalidValue ( m_MaxPkPwrAbsTrace[2].Value );
                   		MaxOfRegion4    = ConvertInvalidValue ( m_MaxPkPwrAbsTrace[3].Value );
                   		MaxOfRegion5    = ConvertInvalidValue ( m_MaxPkPwrAbsTrace[4].Value );

                   		MaxOfRegion1Rel = ConvertInvalidValue ( (double)m_MaxPkPwrRelTrace.Value[0] );
                   		MaxOfRegion2Rel = ConvertInvalidValue ( (double)m_MaxPkPwrRelTrace.Value[1] );
                   		MaxOfRegion3Rel = ConvertInvalidValue ( (double)m_MaxPkPwrRelTrace.Value[2] );
                  		MaxOfRegion4Rel = ConvertInvalidValue ( (double)m_MaxPkPwrRelTrace.Value[3] );
                   		MaxOfRegion5Rel = ConvertInvalidValue ( (double)m_MaxPkPwrRelTrace.Value[4] );

                   		MinOfRegion1    = ConvertInvalidValue ( m_MinPkPwrAbsTrace[0].Value );
                   		MinOfRegion2    = ConvertInvalidValue ( m_MinPkPwrAbsTrace[1].Value );
                   		MinOfRegion3    = ConvertInvalidValue ( m_MinPkPwrAbsTrace[2].Value );
                   		MinOfRegion4    = ConvertInvalidValue ( m_MinPkPwrAbsTrace[3].Value );
                   		MinOfRegion5    = ConvertInvalidValue ( m_MinPkPwrAbsTrace[4].Value );

                   		MinOfRegion1Rel = ConvertInvalidValue ( (double)m_MinPkPwrRelTrace.Value[0] );
                   		MinOfRegion2Rel = ConvertInvalidValue ( (double)m_MinPkPwrRelTrace.Value[1] );
                   		MinOfRegion3Rel = ConvertInvalidValue ( (double)m_MinPkPwrRelTrace.Value[2] );
                   		MinOfRegion4Rel = ConvertInvalidValue ( (double)m_MinPkPwrRelTrace.Value[3] );
						MinOfRegion5Rel = ConvertInvalidValue ( (double)m_MinPkPwrRelTrace.Value[4] );
            		}
					break;
				case MAC.PvT.BurstSyncType.Slot:
					if ( m_NumOfBurstsFound > 0 )
					{
					    // Under Slot sync the reference region's average and the current reference
					    // power replace the burst powers, and only region 1's values are filled.
					    AveragePower = m_AvgPwrAbsArray[m_PowerRef.Value];
                        DutyFactor = m_CurrentRefPwr.Value;
						AvgOfRegion1 = ConvertInvalidValue ( m_AvgPwrAbsTrace[0].Value );
                   		AvgOfRegion1Rel= ConvertInvalidValue ( (double)m_AvgPwrRelTrace.Value[0] );
                   		MaxOfRegion1 = ConvertInvalidValue ( m_MaxPkPwrAbsTrace[0].Value );
                   		MaxOfRegion1Rel = ConvertInvalidValue ( (double)m_MaxPkPwrRelTrace.Value[0] );
                   		MinOfRegion1 = ConvertInvalidValue ( m_MinPkPwrAbsTrace[0].Value );
                   		MinOfRegion1Rel = ConvertInvalidValue ( (double)m_MinPkPwrRelTrace.Value[0] );
					}
					break;
			}

            SampleInterval = ConvertInvalidValue ( m_SampleInterval.Value);
            Acqpoint = ConvertInvalidValue ( m_AcqPoints.Value);
            MaxPowerInAcq = ConvertInvalidValue ( m_MaxPwrInLastAcq.Value );
            MinPowerInAcq = ConvertInvalidValue ( m_MinPwrInLastAcq.Value );
            Burst1stThrehold = ConvertInvalidValue ( m_1stBurstThresholdLvl.Value );
            // This field holds the configured average number, not the running counter.
            AverageCounter   = ConvertInvalidValue ( m_averageNumber.Value );
            FirstErrorTime   = ConvertInvalidValue ( m_1stErrorTime.Value );
            FirstErrorMask   = ConvertInvalidValue ( -999d );     // don't have these results any more in the new option.
            FirstErrorMeasurement   = ConvertInvalidValue ( -999d );
            FirstErrorMeasureMask   = ConvertInvalidValue ( -999d );

			return new double []
	        {            
				SampleInterval,
            	ConvertInvalidValue ( DutyFactor ),
            	ConvertInvalidValue ( AveragePower ),
            	Acqpoint,
            	
            	Burst1stStart   ,// Need these for both slot and boursy, to see the EVM in the slot and burst
            	Burst1stStop    ,
            	BurstT0   ,
            	Burst1stWidth   ,
            	
				MaxPowerInAcq,
            	MinPowerInAcq  ,
            	Burst1stThrehold,
            	AverageCounter   , // Average count
            	
            	FirstErrorTime,
            	FirstErrorMask   , // not valid
            	FirstErrorMeasurement  ,  // not valid
            	FirstErrorMeasureMask  , // not valid

            	AvgOfRegion1  ,
            	AvgOfRegion2    ,
            	AvgOfRegion3    ,
            	AvgOfRegion4    ,
            	AvgOfRegion5    ,

            	AvgOfRegion1Rel  ,
            	AvgOfRegion2Rel  ,
            	AvgOfRegion3Rel  ,
            	AvgOfRegion4Rel  ,
            	AvgOfRegion5Rel  ,

            	MaxOfRegion1  ,
            	MaxOfRegion2    ,
            	MaxOfRegion3    ,
            	MaxOfRegion4    ,
            	MaxOfRegion5    ,

            	MaxOfRegion1Rel  ,
            	MaxOfRegion2Rel  ,
            	MaxOfRegion3Rel  ,
            	MaxOfRegion4Rel  ,
            	MaxOfRegion5Rel  ,

            	MinOfRegion1  ,
            	MinOfRegion2    ,
            	MinOfRegion3    ,
            	MinOfRegion4    ,
            	MinOfRegion5    ,

            	MinOfRegion1Rel  ,
            	MinOfRegion2Rel  ,
            	MinOfRegion3Rel  ,
            	MinOfRegion4Rel  ,
				MinOfRegion5Rel  
        	};
		}

        /// <summary>
        /// Only an exact -999 becomes NaN; -998.9 passes through unchanged.
        /// </summary>
        private double ConvertInvalidValue ( double input )
        {
            if ( input == -999d )
            {
                return Double.NaN;
            }
            else
            {
                return input;
            }
        }
        
        /// <summary>
        /// Clones the source when the local array is null or a different length; otherwise copies
        /// into the existing array so its reference stays the same.
        /// </summary>
        private void GetMacResultArray( double[] arrayFromMac, ref double[] arrayLocal )
        {
            if ( arrayLocal == null || arrayLocal.Length != arrayFromMac.Length )
            {
                arrayLocal = (double[] )(arrayFromMac).Clone ();
                return;
            }
            System.Array.Copy ( arrayFromMac, arrayLocal, arrayFromMac.Length );
        }
        
		#region Data conversion
			   /// <summary>
			   /// Magnitude-squared to dBm: 1e-3 gives -30 dB plus the input offset; zero gives
			   /// negative infinity.
			   /// </summary>
			   private void ConvertWattToDBm( ArraySegmentEx<float> input, ArraySegmentEx<float> output )
				{
					int length = input.Length;
					output.Resize(length);

					double offset = IoUtils.GetVoltsSqToDbmForInput();
					for ( int i = 0; i < length; i++ )
					{
						output[i] = (float) (10.0 * Math.Log10( input[i] )+offset );
					}
				}

				   /// <summary>
				   /// Squares each magnitude first: 0.1 becomes 0.01, which gives -20 dB plus the
				   /// offset.
				   /// </summary>
				   private void ConvertVoltToDBm( ArraySegmentEx<float> input, ArraySegmentEx<float> output )
				{
					int length = input.Length;
					output.Resize(length);

					double offset = IoUtils.GetVoltsSqToDbmForInput();
					for ( int i = 0; i < length; i++ )
					{
						double powerInWatt	= input[i]*input[i];
						output[i] = (float) ( 10.0 * Math.Log10( powerInWatt )+offset );
					}
				}

				   /// <summary>
				   /// Inverse of ConvertWattToDBm using the same offset, so a value round-trips
				   /// through both.
				   /// </summary>
				   private void ConvertDbmToWatt( ArraySegmentEx<float> input, ArraySegmentEx<float> output )
				{
					int length = input.Length;
					output.Resize(length);

					double offset = IoUtils.GetVoltsSqToDbmForInput();
					for ( int i = 0; i < length; i++ )
					{
						output[i]      = (float) Math.Pow ( 10.0 , (input[i] - offset ) / 10.0 );
					}
				}

				   private void ConvertToSqrRoot( ArraySegmentEx<float> input, ArraySegmentEx<float> output )
				{
					int length = input.Length;
					output.Resize(length);

					for ( int i = 0; i < length; i++ )
					{
						output[i] = (float) Math.Sqrt( input[i] );
					}
				}
		#endregion

		#region Max/Min Hold
			/// <summary>
			/// Restarts a hold from the input when its length changed or a restart was requested;
			/// otherwise keeps per-point maxima or minima. Holds that are switched on are then
			/// published from their copy buffers.
			/// </summary>
			private void UpdateMaxMinHoldTrace( ArraySegmentEx<float> input, bool initialize )
			{

				if ( m_MaxHoldState.Value )
				{
					if ( m_MaxHold_IQ_dBm.Length != input.Length )
					{
						m_MaxHold_IQ_dBm.Resize(input.Length);
						input.CopyTo<float>(m_MaxHold_IQ_dBm, 0);
					}
					else
					{
						if ( initialize )
						{
							input.CopyTo<float>(m_MaxHold_IQ_dBm, 0);
						}
					}
				}

				if ( m_MinHoldState.Value )
				{
					if ( m_MinHold_IQ_dBm.Length != input.Length )
					{
						m_MinHold_IQ_dBm.Resize(input.Length);
						input.CopyTo<float>(m_MinHold_IQ_dBm, 0);
					}
					else
					{
						if ( initialize )
						{
							input.CopyTo<float>(m_MinHold_IQ_dBm, 0);
						}
					}
				}

				if ( m_MaxHoldState.Value || m_MinHoldState.Value )
				{
                    // After a restart the holds equal the input, so the comparison loop would
                    // change nothing and is skipped.
                    if ( ! initialize )
                    {
                        for ( int i = 0; i < input.Length; i++ )
                        {
                            if ( m_MaxHoldState.Value && m_MaxHold_IQ_dBm[i] < input[i] )
                            {
                                m_MaxHold_IQ_dBm[i] = input[i];
                            }
                            if ( m_MinHoldState.Value && m_MinHold_IQ_dBm[i] > input[i] )
                            {
                                m_MinHold_IQ_dBm[i] = input[i];
                            }

                        }
                    }

					if ( m_MaxHoldState.Value )
					{
						m_MaxHoldTrace.Value = ListValueUtil.CopyAndGetSAListValue<float, float>(m_MaxHold_IQ_dBm, m_MaxHold_IQ_dBm_Copy);
					}
					if ( m_MinHoldState.Value )
					{
						m_MinHoldTrace.Value = ListValueUtil.CopyAndGetSAListValue<float, float>(m_MinHold_IQ_dBm, m_MinHold_IQ_dBm_Copy);
					}
				}
			}
		#endregion
	}
}
