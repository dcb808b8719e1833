/*
 * Turns one acquisition's output from the MAC measurement object (m_macMeas) into dictionary-bound
 * result parameters, dBm traces, limit-mask traces and a pass/fail flag for a power-versus-time
 * measurement. The constructor binds every parameter by name and joins the parent measurement's
 * array manager, which later supplies storage for the working array segments. Each acquisition
 * needs the order GetMacResults, DoAverage, DoLimitChecking. Each step reads what the previous one
 * wrote: magnitude-squared samples and slot timing, then the dBm trace, then masks and slot
 * results. ClearResults puts every result back to zero or TdscdmaUtilities.InvalidResult between
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Instrument.Shared.Utils;
using Agilent.Common.MemoryManager;
using BriroDor.Application;

namespace BriroDor.Measurements.TdPvT
{
    /// <summary>
    /// Holds the bound parameter references and the working arrays together, so all results of one
    /// acquisition stay in this instance until the next GetMacResults overwrites them; array
    /// segments are sized per acquisition inside the caps set in OnAllocateArraySegments.
    /// </summary>
    public class ResultsGenerator
    {
        // Scpi index1 results
        #region DSP result parameters
        public double[] ScpiIndex1Results
        {
            get
            {
                // A new array is built on every read from the current parameter values, so a
                // caller gets a snapshot that later acquisitions do not change.
                return GetScpiIndex1Result();
            }
        }

        public IIntParameter AcqPoints
        {
            get
            {
                // Holds the decimated acquisition point count written by GetMacResults; it sizes
                // the dBm trace and the limit masks and bounds every per-point loop in the power
                // and limit code.
                return m_acqPoints;
            }
        }

        public IIntParameter ActualAcqPoints
        {
            get
            {
                // Backed by a standalone IntParameter created in PrepareResources rather than a
                // dictionary entry, so it is visible only through this property and the SCPI
                // index1 array.
                return m_actualAcqPoints;
            }
        }

        public ITimeParameter ResultCaptureTime
        {
            get
            {
                // Set to the decimated acquisition time; StopTime is always given the same value
                // right after it.
                return m_resultCaptureTime;
            }
        }

        public IFrequencyParameter IFBW
        {
            get
            {
                // Written from ActualIFBw in GetMacResults; ClearResults does not reset it, so it
                // keeps the last acquisition's value.
                return m_ifbw;
            }
        }

        public IIntParameter DisplayStartPoint
        {
            get
            {
                // Reads InvalidResult after ClearResults and 0 after every GetMacResults.
                return m_displayStartPoint;
            }
        }

        public ITimeParameter SampleInterval
        {
            get
            {
                // Every time-to-index conversion in the power, burst and mask code divides by this
                // value, so a zero interval would turn those indices into overflowing casts.
                return m_sampleInterval;
            }
        }

        public ITimeParameter ActualSampleInterval
        {
            get
            {
                // Like ActualAcqPoints, this is a standalone TimeParameter recreated by each
                // PrepareResources call.
                return m_actualSampleInterval;
            }
        }

        public ITimeParameter StartTime
        {
            get
            {
                // Always 0 while results are valid; the time axis of the trace starts at the first
                // decimated point.
                return m_startTime;
            }
        }

        public ITimeParameter StopTime
        {
            get
            {
                // Equals ResultCaptureTime after both ClearResults and GetMacResults, so
                // start-to-stop spans the whole capture.
                return m_stopTime;
            }
        }
        #endregion

        #region raw data and iq data access
        // no dec iq data
        public ArraySegmentEx<float> RawIQDataArray
        {
            get
            {
                // Length follows the MAC RawData length on each GetMacResults, within the
                // 1,000,000-element segment cap.
                return m_rawData;
            }
        }

        public ArraySegmentEx<double> IQ_dBm
        {
            get
            {
                // Filled by DoAverage, one dBm value per magnitude-squared sample.
                return m_iqDBm;
            }
        }

        public ArraySegmentEx<double> MaxHoldTrace
        {
            get
            {
                // Only updated while the max-hold state parameter is true; otherwise it keeps
                // whatever it last held.
                return m_maxHoldIqDBm;
            }
        }

        public ArraySegmentEx<double> MinHoldTrace
        {
            get
            {
                // Only updated while the min-hold state parameter is true; see
                // UpdateMaxMinHoldTrace for the seeding rules.
                return m_minHold_IQ_dBm;
            }
        }
        #endregion

        // Limits fail or not
        public bool ClimitsFail
        {
            get
            {
                // Reset and set only in CalcSlotResult. DoLimitChecking returns early when no
                // burst is found, and ClearResults does not touch it, so after a burstless
                // acquisition it still reports the last burst's verdict.
                return m_climitsFail;
            }
        }

        // continous measurement or single measurement
        public bool ContMode
        {
            set
            {
                // Write-only here. NeedToInitializeMaxMinHold reads it: in single mode with
                // averaging off, the holds restart on every acquisition that finds a burst.
                m_contMode = value;
            }
        }

        /// <summary>
        /// Whether burst is found or not during the last measurement.
        /// </summary>
        public bool LastBurstFound
        {
            // Set from the MAC SlotFound flag in GetMacResults and cleared by ClearResults;
            // DoLimitChecking does nothing while it is false.
            get { return m_burstFound; }
        }

        // Private data members for manipulating dictionary properties
        private const int MAX_DISPLAY_POINTS = 20000;
        private const int MAX_ACQ_POINTS = 500000;
        /// <summary>
        /// Receives the array manager's allocation event and hands out segment storage through
        /// AllocSegment; it is chained to the measurement's own observer in the constructor.
        /// </summary>
        private BriroDor.MAC.ArrayManagerObserver m_arrManObserver;

        // Data members for intermediate use
        private ArraySegmentEx<float> m_rawData = new ArraySegmentEx<float>(); // raw I/Q data from MAC, dec stage
        /// <summary>
        /// ConvertWattToDBm and CalcPowerResult turn these values into dBm as 10·log10(value) plus
        /// IoUtils.GetVoltsSqToDbmForInput, so they are linear, not logarithmic.
        /// </summary>
        private ArraySegmentEx<float> m_iqMagSqr = new ArraySegmentEx<float>(); // measured power wire from MAC, dec stage, watt
        /// <summary>
        /// DoAverage keeps this at the length of m_iqMagSqr; CalcSlotResult compares it point by
        /// point against the mask arrays.
        /// </summary>
        private ArraySegmentEx<double> m_iqDBm = new ArraySegmentEx<double>();
        /// <summary>
        /// Running per-point maximum of m_iqDBm, seeded by copying a whole trace when its length
        /// differs from the input or a re-initialization is requested.
        /// </summary>
        private ArraySegmentEx<double> m_maxHoldIqDBm = new ArraySegmentEx<double>();
        /// <summary>
        /// Running per-point minimum of m_iqDBm; entries below -200 dBm are treated as unset and
        /// replaced by the next input.
        /// </summary>
        private ArraySegmentEx<double> m_minHold_IQ_dBm = new ArraySegmentEx<double>();
        /// <summary>
        /// Sized to m_acqPoints by the mask builders; points left at the initial 200 are
        /// effectively unbounded.
        /// </summary>
        private ArraySegmentEx<double> m_upperLimitMaskArray = new ArraySegmentEx<double>();
        /// <summary>
        /// The standard mask path leaves every entry at -200, and CalcSlotResult checks it only for
        /// user-defined masks.
        /// </summary>
        private ArraySegmentEx<double> m_lowerLimitMaskArray = new ArraySegmentEx<double>();

        /// <summary>
        /// Source of every bound parameter; DoLimitChecking, CalcPowerResult and the mask code also
        /// read trigger and radio-device settings from it directly on each call.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// Cast from the IMeasurement passed to the constructor; its ArrayManagerObserver becomes
        /// the parent of this instance's observer.
        /// </summary>
        private TdscdmaPvTMeasurement m_tdscdmaPvTMeasurement;
        /// <summary>
        /// Supplies all per-acquisition data; DoAverage also writes back its IsSigSweep flag as
        /// part of the repeat-averaging handshake.
        /// </summary>
        private PvTTdscdma m_macMeas;

        //datasink running average result
        private IBooleanParameter m_averageState;
        /// <summary>
        /// Together with m_averageCounter and m_averageMode, this decides the IsSigSweep toggle in
        /// DoAverage and the hold and autoscale resets.
        /// </summary>
        private IIntParameter m_averageNumber;
        private IIntParameter m_averageCounter;
        private IExpRepeatParameter m_averageMode;
        /// <summary>
        /// Pending request to restart the max/min holds. InitializeMaxMinHoldTrace sets it, and so
        /// does a completed repeat-average cycle. DoAverage clears it once it has been used.
        /// </summary>
        private bool m_needToInitMaxMin;
        // Max Hold states
        private IBooleanParameter m_maxHoldState;
        // Min Hold states
        private IBooleanParameter m_minHoldState;

        // Continuous mode or single mode
        private bool m_contMode;

        // Burst found
        private bool m_burstFound;
        /// <summary>
        /// Copied from the MAC only when a burst is found and forced to 0 otherwise; CalcSlotResult
        /// uses it as the length of the compacted slot arrays.
        /// </summary>
        private int m_numOfSlotsFound;

        //Parameters and Arrays for SCPI usage
        private SAListParameter<double> m_rfEnvelopeTraceScpi;
        /// <summary>
        /// The max-hold trace is published here only while the max-hold state is true.
        /// </summary>
        private SAListParameter<double> m_maxHoldTraceScpi;
        private SAListParameter<double> m_minHoldTraceScpi;
        private SAListParameter<double> m_upperLimitMaskTrace;
        private SAListParameter<double> m_lowerLimitMaskTrace;
        /// <summary>
        /// Always the length of the last published RF envelope trace.
        /// </summary>
        private IIntParameter m_rfEnvTraceLength;
        /// <summary>
        /// Set in CalcSlotResult to the highest dBm value in the current trace and copied on to the
        /// auto-attenuation reference parameter.
        /// </summary>
        private IAmplitudeParameter m_maxPwrInAvgTrace;

        private bool m_climitsFail; // Limits fail or not

        //DSP result parameters
        private IIntParameter m_acqPoints;
        private IFrequencyParameter m_ifbw;

        private ITimeParameter m_sampleInterval;

        private IIntParameter m_actualAcqPoints;
        private ITimeParameter m_actualSampleInterval;

        private IIntParameter m_displayStartPoint;

        private ITimeParameter m_resultCaptureTime;
        private ITimeParameter m_startTime;
        private ITimeParameter m_stopTime;

        // Ext gain
        private IRelativeAmplitudeParameter m_extGainPreamp;
        /// <summary>
        /// Read only by GetExtGainValue, which returns 0 for any of these that is null.
        /// </summary>
        private IRelativeAmplitudeParameter m_extGainMs;
        private IRelativeAmplitudeParameter m_extGainBts;
        private IEnumParameter m_extGainValueSelection;

        /// <summary>
        /// Every value here is in dBm and reads InvalidResult after ClearResults until the matching
        /// calculation runs.
        /// </summary>
        private IAmplitudeParameter m_meanPower;
        private IAmplitudeParameter m_offPower;
        private IAmplitudeParameter m_maxPower;
        private IAmplitudeParameter m_minPower;

        /// <summary>
        /// Burst and ramp times are in seconds; the burst group is filled by CalcBurstResult, the
        /// ramp and trigger group by GetMacResults.
        /// </summary>
        private ITimeParameter m_burstWidthTime;
        private ITimeParameter m_triggerDiffTime;
        private ITimeParameter m_rampUpTime;
        private ITimeParameter m_rampDownTime;
        private ITimeParameter m_triggerTime;
        private ITimeParameter m_burstStartTime;
        private ITimeParameter m_burstStopTime;
        private ITimeParameter m_rampUpStartTime;
        private ITimeParameter m_rampUpStopTime;
        private ITimeParameter m_rampDownStartTime;
        private ITimeParameter m_rampDownStopTime;

        // Slot Results
        private SAListParameter<double> m_slotWidthTrace;
        /// <summary>
        /// Published from the compacted per-active-slot arrays at the end of DoLimitChecking.
        /// </summary>
        private SAListParameter<double> m_slotAvgPwrTrace;
        private IBooleanParameter m_doYAutoScaleRfEnv;

        /// <summary>
        /// Set to the number of slots found in CalcSlotResult; DoLimitChecking copies that many
        /// entries into m_slotIndexTrace.
        /// </summary>
        private IIntParameter m_numOfSlotsInTrace;
        /// <summary>
        /// Resized in GetMacResults and ClearResults, then filled with slot numbers in
        /// DoLimitChecking.
        /// </summary>
        private IIntParameterArray m_slotIndexTrace;

        // indices for slots found
        
        private int[] m_slotIndexArray;
        /// <summary>
        /// Indexed by slot number, 0 to SlotNumber-1, after GetMacResultArray replaces it with the
        /// MAC copy; true marks an active slot.
        /// </summary>
        private bool[] m_slotStateArray;
        /// <summary>
        /// Compacted arrays: entry k describes the k-th active slot in display order, not slot k.
        /// </summary>
        private double[] m_slotAvgPwrArray;
        private double[] m_slotWidthArray;

        /// <summary>
        /// Start, width and power of each slot as reported by the MAC, indexed by slot number. They
        /// start empty, so the first GetMacResultArray call clones the MAC arrays.
        /// </summary>
        private double[] m_slotStartTimeArray;
        private double[] m_slotWidthTimeArray;
        private double[] m_slotPowerArray;

        // for display
        private int m_dspStartSlot;
        /// <summary>
        /// The first displayed slot and how many slots the trace covers; loops over the display run
        /// from start to start+count-1 and wrap with modulo SlotNumber.
        /// </summary>
        private int m_dspSlotNum;
        /// <summary>
        /// Stored only so that the trigger time can be computed as this margin minus the trigger
        /// difference.
        /// </summary>
        private double m_dspMarginTime;

        #region cust mask
        /// <summary>
        /// Chooses between the built-in BTS/MS masks and the four-point custom mask lists below.
        /// </summary>
        private IEnumParameter m_maskSelection;
        /// <summary>
        /// Absolute levels, relative offsets below mean power and breakpoint times; the custom mask
        /// is only applied when every list on one side holds exactly four values.
        /// </summary>
        private IListParameter m_custLowMaskAbs;
        private IListParameter m_custLowMaskRel;
        private IListParameter m_custLowMaskTime;

        private IListParameter m_custUpMaskAbs;
        private IListParameter m_custUpMaskRel;
        private IListParameter m_custUpMaskTime;
        #endregion

        #region constructorForArrayManage
        public ResultsGenerator(IMeasurement theMeas, PvTTdscdma macMeas, IDataDictionary data)
        {
            // An explicit cast, so a measurement of any other type throws InvalidCastException
            // here.
            m_tdscdmaPvTMeasurement = (TdscdmaPvTMeasurement)theMeas;
            m_macMeas = macMeas;
            m_data = data;

            // Binding has to come first, because BindResultData ends by calling PrepareResources
            // and ClearResults, which write through the bound fields.
            BindResultData();

            m_burstFound = false;

            // The working segments get storage only when this observer raises
            // AllocateArraySegments; before that they exist but have no allocated backing.
            m_arrManObserver = new ArrayManagerObserver();
            m_arrManObserver.AllocateArraySegments += OnAllocateArraySegments;
            m_arrManObserver.AddParentArrayManagerObserver(m_tdscdmaPvTMeasurement.ArrayManagerObserver);
        }

        /// <summary>
        /// Sets the maximum capacity of each working segment: 1,000,000 floats for raw I/Q and
        /// MAX_DISPLAY_POINTS (20,000) for the trace, hold and mask segments.
        /// </summary>
        private void OnAllocateArraySegments(object sender, EventArgs args)
        {
            this.AllocSegment<float>(m_rawData, 1000000);
            this.AllocSegment<float>(m_iqMagSqr, MAX_DISPLAY_POINTS);
            this.AllocSegment<double>(m_iqDBm, MAX_DISPLAY_POINTS);

            this.AllocSegment<double>(m_maxHoldIqDBm, MAX_DISPLAY_POINTS);
            this.AllocSegment<double>(m_minHold_IQ_dBm, MAX_DISPLAY_POINTS);

            this.AllocSegment<double>(m_upperLimitMaskArray, MAX_DISPLAY_POINTS);
            this.AllocSegment<double>(m_lowerLimitMaskArray, MAX_DISPLAY_POINTS);
        }
        #endregion
      
        /// <summary>
        /// The first group goes through DicUtil.SafeBind with an expected type, and the later
        /// groups use the dictionary indexer with an as cast. With that cast, an entry of another
        /// type leaves the field null and fails on first use.
        /// </summary>
        private void BindResultData()
        {
            m_rfEnvelopeTraceScpi = DicUtil.SafeBind(m_data, "PVT_RfEnvelopeTrace", typeof(SAListParameter<double>)) as SAListParameter<double>;
            m_maxHoldTraceScpi = DicUtil.SafeBind(m_data, "PVT_MaxHoldTrace", typeof(SAListParameter<double>)) as SAListParameter<double>;
            m_minHoldTraceScpi = DicUtil.SafeBind(m_data, "PVT_MinHoldTrace", typeof(SAListParameter<double>)) as SAListParameter<double>;
            m_maxHoldState = DicUtil.SafeBind(m_data, "PVT_MaxHoldState", typeof(IBooleanParameter)) as IBooleanParameter;
            m_minHoldState = DicUtil.SafeBind(m_data, "PVT_MinHoldState", typeof(IBooleanParameter)) as IBooleanParameter;
            m_upperLimitMaskTrace = DicUtil.SafeBind(m_data, "PVT_UpperLimitMaskTrace", typeof(SAListParameter<double>)) as SAListParameter<double>;
            m_lowerLimitMaskTrace = DicUtil.SafeBind(m_data, "PVT_LowerLimitMaskTrace", typeof(SAListParameter<double>)) as SAListParameter<double>;
            m_rfEnvTraceLength = DicUtil.SafeBind(m_data, "PVT_RfEnvTraceLength", typeof(IIntParameter)) as IIntParameter;
            m_maxPwrInAvgTrace = DicUtil.SafeBind(m_data, "PVT_MaxPower", typeof(IAmplitudeParameter)) as IAmplitudeParameter;
            m_doYAutoScaleRfEnv = DicUtil.SafeBind(m_data, "PVT_DoYAutoScale_RfEnv", typeof(IBooleanParameter)) as IBooleanParameter;

            m_acqPoints = DicUtil.SafeBind(m_data, "PVT_ActualAcqPoints", typeof(IIntParameter)) as IIntParameter;
            m_resultCaptureTime = DicUtil.SafeBind(m_data, "PVT_CaptureTime", typeof(ITimeParameter)) as ITimeParameter;
            m_ifbw = DicUtil.SafeBind(m_data, "PVT_InfoBw", typeof(IFrequencyParameter)) as IFrequencyParameter;
            m_displayStartPoint = DicUtil.SafeBind(m_data, "PVT_DisplayStartPoint", typeof(IIntParameter)) as IIntParameter;

            m_sampleInterval = DicUtil.SafeBind(m_data, "PVT_SampleInterval", typeof(ITimeParameter)) as ITimeParameter;

            m_startTime = DicUtil.SafeBind(m_data, "Start Frequency", typeof(ITimeParameter)) as ITimeParameter;
            m_stopTime = DicUtil.SafeBind(m_data, "Stop Frequency", typeof(ITimeParameter)) as ITimeParameter;

            m_averageState = DicUtil.SafeBind(m_data, "Average State", typeof(IBooleanParameter)) as IBooleanParameter;
            m_averageNumber = DicUtil.SafeBind(m_data, "Average Number", typeof(IIntParameter)) as IIntParameter;
            m_averageCounter = DicUtil.SafeBind(m_data, "Average Counter", typeof(IIntParameter)) as IIntParameter;
            m_averageMode = DicUtil.SafeBind(m_data, "Average Mode", typeof(IExpRepeatParameter)) as IExpRepeatParameter;

            m_extGainPreamp = m_data["ExtGainPreampDb"] as IRelativeAmplitudeParameter;
            m_extGainMs = m_data["ExtGainMsDb"] as IRelativeAmplitudeParameter;
            m_extGainBts = m_data["ExtGainBtsDb"] as IRelativeAmplitudeParameter;
            m_extGainValueSelection = m_data["ExternalGainValueSelection"] as IEnumParameter;

            m_numOfSlotsInTrace = m_data["PVT_NumOfSlotsInTrace"] as IIntParameter;
            m_slotIndexTrace = m_data["PVT_SlotIndexTrace"] as IIntParameterArray;
            m_slotWidthTrace = m_data["PVT_SlotWidthTrace"] as SAListParameter<double>;
            m_slotAvgPwrTrace = m_data["PVT_SlotAvgPwrTrace"] as SAListParameter<double>;

            m_meanPower = m_data["PVT_MeanPower"] as IAmplitudeParameter;
            m_offPower = m_data["PVT_OffPower"] as IAmplitudeParameter;
            m_maxPower = m_data["PVT_MaxPower"] as IAmplitudeParameter;
            m_minPower = m_data["PVT_MinPower"] as IAmplitudeParameter;

            m_burstWidthTime = m_data["PVT_BurstWidthTime"] as ITimeParameter;
            m_triggerDiffTime = m_data["PVT_TriggerDiff"] as ITimeParameter;
            m_rampUpTime = m_data["PVT_RampUp"] as ITimeParameter;
            m_rampDownTime = m_data["PVT_RampDown"] as ITimeParameter;
            m_triggerTime = m_data["PVT_TriggerTime"] as ITimeParameter;
            m_burstStartTime = m_data["PVT_BurstStart"] as ITimeParameter;
            m_burstStopTime = m_data["PVT_BurstStop"] as ITimeParameter;
            m_rampUpStartTime = m_data["PVT_RampUpStart"] as ITimeParameter;
            m_rampUpStopTime = m_data["PVT_RampUpStop"] as ITimeParameter;
            m_rampDownStartTime = m_data["PVT_RampDownStart"] as ITimeParameter;
            m_rampDownStopTime = m_data["PVT_RampDownStop"] as ITimeParameter;

            // mask
            m_maskSelection = m_data["PvT_MaskSelection"] as IEnumParameter;
            m_custLowMaskAbs = m_data["PvT_CustLowMaskAbs"] as IListParameter;
            m_custLowMaskRel = m_data["PvT_CustLowMaskRel"] as SAListParameter<double>;
            m_custLowMaskTime = m_data["PvT_CustLowMaskTime"] as SAListParameter<double>;
            m_custUpMaskAbs = m_data["PvT_CustUpMaskAbs"] as SAListParameter<double>;
            m_custUpMaskRel = m_data["PvT_CustUpMaskRel"] as SAListParameter<double>;
            m_custUpMaskTime = m_data["PvT_CustUpMaskTime"] as SAListParameter<double>;
            
            // Runs last because it resets results through the fields bound above.
            PrepareResources(); // prepare array memory;
        }

        /// <summary>
        /// Empties every segment, recreates the slot arrays and the two standalone parameters, then
        /// clears all results; after ReleaseResources this must run again before the next
        /// acquisition.
        /// </summary>
        public void PrepareResources()
        {
            m_lowerLimitMaskArray.Resize(0);
            m_upperLimitMaskArray.Resize(0);
            m_minHold_IQ_dBm.Resize(0);
            m_maxHoldIqDBm.Resize(0);
            m_iqDBm.Resize(0);
            m_iqMagSqr.Resize(0);
            m_rawData.Resize(0);

            // The four slot-number-sized arrays cover every slot, so slot indexing in
            // CalcPowerResult and the mask code stays in range even before the MAC data arrives.
            m_slotIndexArray = new int[TdscdmaUtilities.SlotNumber];
            m_slotStateArray = new bool[TdscdmaUtilities.SlotNumber];
            m_slotAvgPwrArray = new double[TdscdmaUtilities.SlotNumber];
            m_slotWidthArray = new double[TdscdmaUtilities.SlotNumber];
            // Zero length on purpose: the first GetMacResultArray call sees a length mismatch and
            // clones the MAC arrays instead of copying into them.
            m_slotStartTimeArray = new double[0];
            m_slotWidthTimeArray = new double[0];
            m_slotPowerArray = new double[0];

            // New objects each call, so a reference obtained earlier from ActualAcqPoints or
            // ActualSampleInterval stops seeing updates.
            m_actualAcqPoints = new IntParameter();
            m_actualSampleInterval = new TimeParameter();

            ClearResults();
        }

        /// <summary>
        /// Drops only the slot arrays; segments and bound parameters stay in place.
        /// </summary>
        public void ReleaseResources()
        {
            m_slotIndexArray = null;
            m_slotStateArray = null;
            m_slotAvgPwrArray = null;
            m_slotWidthArray = null;
            m_slotStartTimeArray = null;
            m_slotWidthTimeArray = null;
            m_slotPowerArray = null;
        }

        /// <summary>
        /// Initialize the parameters used to log results.
        /// </summary>
        public void ClearResults() // init results
        {
            // Results read as missing until GetMacResults runs again, which sets LastBurstFound
            // from the MAC.
            m_burstFound = false;

            m_sampleInterval.Value = 0;
            m_acqPoints.Value = 0;
            m_resultCaptureTime.Value = 0;
            m_startTime.Value = 0;
            // Copies the capture time that was just set to 0, so the stop time is 0 too.
            m_stopTime.Value = m_resultCaptureTime.Value;
            m_actualAcqPoints.Value = 0;
            m_actualSampleInterval.Value = 0;
            m_displayStartPoint.Value = TdscdmaUtilities.InvalidResult;

            m_numOfSlotsInTrace.Value = 0;
            // The slot index trace shrinks to zero entries along with the slot count.
            m_slotIndexTrace.Size = m_numOfSlotsInTrace.Value;
            // Empty lists replace the slot traces so no stale per-slot values are published.
            m_slotAvgPwrTrace.Value = new SAListValue<double>(new double[0]);
            m_slotWidthTrace.Value = new SAListValue<double>(new double[0]);

            // Power and time results use the shared InvalidResult marker instead of 0, since 0 dBm
            // and 0 s are real readings.
            m_meanPower.Value = TdscdmaUtilities.InvalidResult;
            m_offPower.Value = TdscdmaUtilities.InvalidResult;
            m_maxPower.Value = TdscdmaUtilities.InvalidResult;
            m_minPower.Value = TdscdmaUtilities.InvalidResult;

            m_burstWidthTime.Value = TdscdmaUtilities.InvalidResult; ;
            m_triggerDiffTime.Value = TdscdmaUtilities.InvalidResult; ;
            m_rampUpTime.Value = TdscdmaUtilities.InvalidResult; ;
            m_rampDownTime.Value = TdscdmaUtilities.InvalidResult; ;
            m_triggerTime.Value = TdscdmaUtilities.InvalidResult; ;
            m_burstStartTime.Value = TdscdmaUtilities.InvalidResult;
            m_burstStopTime.Value = TdscdmaUtilities.InvalidResult;
            m_rampUpStartTime.Value = TdscdmaUtilities.InvalidResult;
            m_rampUpStopTime.Value = TdscdmaUtilities.InvalidResult;
            m_rampDownStartTime.Value = TdscdmaUtilities.InvalidResult;
            m_rampDownStopTime.Value = TdscdmaUtilities.InvalidResult;
        }

        /// <summary>
        /// Get result from MAC. No matter there is a burst or not, this function will alway be called.
        /// Whether a burst is found is checked in this function too.
        /// </summary>
        public void GetMacResults()
        {
            // searching of the beginning of a burst could be failed due to smaller power envelope than that in the setting
            m_burstFound = m_macMeas.SlotFound;

            #region dsp result
            // The DSP block is copied on every call, burst or not, so the envelope trace and mean
            // power stay current even when slot results are skipped.
            m_sampleInterval.Value = m_macMeas.DecimatedSampleInterval;
            m_acqPoints.Value = m_macMeas.DecimatedAcquisitionPoints;
            m_resultCaptureTime.Value = m_macMeas.DecimatedAcquisitionTime;
            m_startTime.Value = 0;
            m_stopTime.Value = m_resultCaptureTime.Value;
            m_actualAcqPoints.Value = m_macMeas.ActualAcquisitionPoints;
            m_actualSampleInterval.Value = m_macMeas.ActualSampleInterval;
            m_ifbw.Value = m_macMeas.ActualIFBw;
            m_meanPower.Value = m_macMeas.MeanPower;
            // Marks the display start as valid again after ClearResults set it to InvalidResult.
            m_displayStartPoint.Value = 0;

            // Each segment is resized to the MAC array's length before the copy, so its length
            // always matches the latest acquisition.
            m_rawData.Resize(m_macMeas.RawData.Length);
            m_iqMagSqr.Resize(m_macMeas.IqDataMagSqr.Length);
            m_macMeas.RawData.CopyTo(m_rawData, 0);
            m_macMeas.IqDataMagSqr.CopyTo(m_iqMagSqr, 0);
            #endregion

            #region burst and slot result
            // Without a burst, only the slot count is zeroed; the slot state, start, width and
            // power arrays keep their previous contents, which DoLimitChecking never reads in that
            // case.
            if (m_burstFound)
            {
                m_numOfSlotsFound = m_macMeas.NumOfSlotsFound;

                // Reuses each local array when the length matches and otherwise replaces it with a
                // clone, so these references can change on any call.
                GetMacResultArray(m_macMeas.SlotActiveState, ref m_slotStateArray);
                GetMacResultArray(m_macMeas.SlotStartTime, ref m_slotStartTimeArray);
                GetMacResultArray(m_macMeas.SlotWidthTime, ref m_slotWidthTimeArray);
                GetMacResultArray(m_macMeas.SlotPower, ref m_slotPowerArray);

                // The index trace is sized here but filled only at the end of DoLimitChecking.
                m_slotIndexTrace.Size = m_numOfSlotsFound;
                m_dspMarginTime = m_macMeas.DisplayMarginTime;

                m_triggerDiffTime.Value = m_macMeas.TriggerDiffTime;

                // Places the trigger on the display time axis. For example, a margin of 100 µs and
                // a trigger difference of 20 µs put the trigger at 80 µs; the standard mask later
                // shifts slot starts by this value.
                m_triggerTime.Value = m_dspMarginTime - m_triggerDiffTime.Value;
                m_rampUpStartTime.Value = m_macMeas.RampUpStartTime;
                m_rampUpStopTime.Value = m_macMeas.RampUpStopTime;
                m_rampUpTime.Value = m_macMeas.RampUpTime;
                m_rampDownStartTime.Value = m_macMeas.RampDownStartTime;
                m_rampDownStopTime.Value = m_macMeas.RampDownStopTime;
                m_rampDownTime.Value = m_macMeas.RampDownTime;
                
                // results of each slot are got in CalcSlotResult() method.
            }
            else
            {
                m_numOfSlotsFound = 0;
            }
            // Taken even without a burst, so the display window always reflects the latest MAC
            // setting.
            m_dspStartSlot = m_macMeas.StartSlot;
            m_dspSlotNum = m_macMeas.SlotNum;
            #endregion
        }

        /// <summary>
        /// Do average for IQ by datasink.
        /// </summary>
        public void DoAverage()
        {
            // ConvertWattToDBm resizes the output to the input length anyway, so the final trace
            // length follows m_iqMagSqr.
            if (m_iqDBm.Length != m_acqPoints.Value)
            {
                m_iqDBm.Resize(m_acqPoints.Value);
            }

            ConvertWattToDBm(m_iqMagSqr, ref m_iqDBm);

            //this is average done by datasink, no average done by mac
            if (m_averageCounter.Value == m_averageNumber.Value && m_averageState.Value && m_averageNumber.Value > 1 && m_averageMode.Value != ExpRepeatParameter.ExpRepeat.Exponential)
            {
                // Applies only to repeat averaging with more than one average once the counter has
                // reached the average number. Arriving there with IsSigSweep false sets it true
                // and flags the holds for restart. Arriving with it true resets the counter to 0,
                // clears the flag and cancels the restart.
                if (m_macMeas.IsSigSweep == true)
                {
                    m_averageCounter.Value = 0;
                    m_macMeas.IsSigSweep = false;
                    m_needToInitMaxMin = false;
                }
                else
                {
                    m_macMeas.IsSigSweep = true;
                    m_needToInitMaxMin = true;
                }
            }

            // Published on every call, burst or not, so the envelope trace always shows the latest
            // data.
            m_rfEnvelopeTraceScpi.Value = ListValueUtil.GetSAListValue(m_iqDBm);
            m_rfEnvTraceLength.Value = m_rfEnvelopeTraceScpi.Value.Length;

            // Both conditions are needed: a pending request and a burst-found acquisition that is
            // the first average pass or single mode without averaging. For example, averaging on,
            // counter 1, burst found and a request set by InitializeMaxMinHoldTrace reseeds the
            // holds from this trace.
            bool needToInit = NeedToInitializeMaxMinHold() && m_needToInitMaxMin;
            UpdateMaxMinHoldTrace(m_iqDBm, needToInit);

            // Cleared after one use whether or not it took effect, so a request made during a
            // burstless acquisition is dropped.
            if (m_needToInitMaxMin)
            {
                m_needToInitMaxMin = false;
            }

            DoYAutoScale();
        }

        /// <summary>
        /// Do limit checking. Remember slot found or not.
        /// </summary>
        public void DoLimitChecking(bool useNewRegionLimits)
        {
            // With no burst, power, burst, mask and slot results keep their previous values, or
            // InvalidResult after ClearResults.
            if (!m_burstFound)
            {
                return;
            }

            #region CalcPowerResult
            // Power results come first because every mask builder raises mask regions to
            // m_maxPower plus 0.01 dB.
            CalcPowerResult();
            CalcBurstResult();
            #endregion
            #region CalcLimitMaskLevel
            // The standard path builds per-slot start and width arrays in seconds on the display
            // time axis, then hands them to the device-specific mask builders.
            if (m_maskSelection.Value.Equals(MaskSelection.Standard))
            {
                double[] slotStartTimeArray = new double[TdscdmaUtilities.SlotNumber];
                double[] slotWidthTimeArray = new double[TdscdmaUtilities.SlotNumber];

                double slotTriggerDiffConst = 0.005; // const 5 ms

                // Read on every call, so a change of trigger source or radio device takes effect
                // on the next limit check.
                var triggerSource = m_data["TriggerSource"] as IEnumParameter;
                var radioDevice = (m_data["Radio Device"] as IEnumParameter<RadioDevice>).Value;

                // For RF-burst triggers, start times come from the MAC measurement while widths
                // are the nominal TdscdmaUtilities.SlotWidth values.
                if (triggerSource.Value.Equals(TriggerSource.RFBurstImmediate) || triggerSource.Value.Equals(TriggerSource.RFBurst))
                {
                    for (int i = 0; i < TdscdmaUtilities.SlotNumber; i++)
                    {
                        slotStartTimeArray[i] = m_slotStartTimeArray[i];
                        slotWidthTimeArray[i] = TdscdmaUtilities.SlotWidth[i];
                    }
                    // consider the trigger delay
                    var trigDelayState = m_data.SafeGet<IBooleanParameter>("RFBurst Trigger Delay State");
                    var trigDelayTime = m_data.SafeGet<ITimeParameter>("RFBurst Trigger Delay");

                    // Shifts every slot start by the same delay, so the mask moves with the
                    // delayed trigger.
                    if (trigDelayState.Value == true)
                    {
                        for (int i = 0; i < TdscdmaUtilities.SlotNumber; i++)
                        {
                            slotStartTimeArray[i] = slotStartTimeArray[i] + trigDelayTime.Value;
                        }
                    }
                }
                else
                {
                    // Other triggers use nominal start times. Slots numbered before the display
                    // start slot get 5 ms added, so they sit after it in time.
                    for (int i = 0; i < TdscdmaUtilities.SlotNumber; i++)
                    {
                        slotStartTimeArray[i] = TdscdmaUtilities.SlotStartTime[i];
                        slotWidthTimeArray[i] = TdscdmaUtilities.SlotWidth[i];
                    }
                    if (m_dspStartSlot != 0)
                    {
                        for (int i = 0; i < m_dspStartSlot; i++)
                        {
                            slotStartTimeArray[i] = slotStartTimeArray[i] + slotTriggerDiffConst;
                        }
                    }
                    // Rebases the timeline so the display start slot lands on the trigger time.
                    // For example, if that slot's nominal start is t0 and the trigger time is 80
                    // µs, it moves to 80 µs and every other slot keeps its offset from it.
                    double diffTime = slotStartTimeArray[m_dspStartSlot];
                    for(int i = 0; i < TdscdmaUtilities.SlotNumber; i++)
                    {
                        slotStartTimeArray[i] -= diffTime;
                    }

                    for(int i = 0; i < TdscdmaUtilities.SlotNumber; i++)
                    {
                        slotStartTimeArray[i] += m_triggerTime.Value;
                    }
                }

                // For BTS, every width is replaced by a fixed 0.000675 s, then slot 1 gets its
                // nominal width back and slot 2 gets 0.000125 s.
                if (radioDevice.Equals(RadioDevice.Bts))
                {
                    for (int i = 0; i < TdscdmaUtilities.SlotNumber; i++)
                    {
                        slotWidthTimeArray[i] = 0.000675;
                    }
                    slotWidthTimeArray[1] = TdscdmaUtilities.SlotWidth[1];
                    slotWidthTimeArray[2] = 0.000125;
                }

                // Only BTS and MS get a built mask; other radio devices keep the wide ±200 initial
                // levels.
                CalcLimitMaskLevel(slotStartTimeArray, slotWidthTimeArray);
            }
            else
            {
                // Custom masks ignore the slot timing and use only the user breakpoints and mean
                // power.
                CalcCustLimitMaskLevel();
            }
            
            #endregion
            #region slot result
            // Must follow mask building, because CalcSlotResult compares each point of the trace
            // against the mask arrays to set the fail flag.
            CalcSlotResult();
            #endregion
            #region update mask trace
            // Masks are published even when the custom lists are malformed, in which case they
            // hold whatever the arrays last contained.
            UpdateLimitMaskTraces();
            #endregion
            #region update slot result trace and parameter
            // Both traces are built from the compacted arrays, so entry k is the k-th active slot
            // in display order.
            m_slotWidthTrace.Value = new SAListValue<double>(m_slotWidthArray);
            m_slotAvgPwrTrace.Value = new SAListValue<double>(m_slotAvgPwrArray);
            // m_numOfSlotsInTrace was just set by CalcSlotResult to the number of slots found,
            // matching the size given to m_slotIndexTrace in GetMacResults.
            for (int i = 0; i < m_numOfSlotsInTrace.Value; i++)
            {
                m_slotIndexTrace[i].Value = m_slotIndexArray[i];
            }
            #endregion
        }

        /// <summary>
        /// Need to initialize Max/Min Hold trace or not.
        /// </summary>
        public void InitializeMaxMinHoldTrace()
        {
            // Only sets a pending flag; DoAverage decides whether the restart happens and clears
            // the flag.
            m_needToInitMaxMin = true;
        }

        /// <summary>
        /// True only when a burst was found and either averaging is on with the counter below 2 or
        /// the measurement is in single mode with averaging off.
        /// </summary>
        private bool NeedToInitializeMaxMinHold()
        {
            bool needInit = false;
            if (m_burstFound)
            {
                if ((m_averageState.Value == true && m_averageCounter.Value < 2) ||
                    (m_contMode == false && m_averageState.Value == false))
                {
                    needInit = true;
                }
            }
            return needInit;
        }

        #region data processing
        #region Calc_Result
        /// <summary>
        /// Computes off, max and min power in dBm from the linear samples. The off-power window is
        /// picked from the slots around the displayed range: before the first slot, after the last
        /// slot, or inside an inactive displayed slot.
        /// </summary>
        private void CalcPowerResult()
        {
            var deviceType = (m_data["Radio Device"] as IEnumParameter<RadioDevice>).Value;
            double tempMax = 0;
            double tempMin = 0;

            double offPwr = 0;
            int count = 0;

            int beforeSlotIdx;
            int nextSlotIdx;
            int tSlotIdx;

            int startPointFrom = 0;
            int stopPointTo = 0;

            // At this chip duration, 16, 48, 96 and 128 chips span 12.5, 37.5, 75 and 100 µs.
            double chipTime = 7.8125e-07; // duration of one chip at 1.28 Mcps

            double sampleInterval = m_sampleInterval.Value;

            tSlotIdx = m_dspStartSlot;
            // Neighbours wrap around: with start slot 0 the preceding slot is SlotNumber-1, and
            // the slot after the last displayed one wraps back to 0.
            beforeSlotIdx = tSlotIdx == 0 ? TdscdmaUtilities.SlotNumber - 1 : tSlotIdx - 1;
            tSlotIdx = (m_dspStartSlot + m_dspSlotNum - 1) % TdscdmaUtilities.SlotNumber;
            nextSlotIdx = tSlotIdx == TdscdmaUtilities.SlotNumber - 1 ? 0 : tSlotIdx + 1;

            // Off window 37.5 to 12.5 µs before the first displayed slot. With a 1 µs sample
            // interval and a slot start of 100 µs, that is points ceil(62.5)=63 to ceil(87.5)=88,
            // or 25 samples.
            if (m_slotStateArray[beforeSlotIdx] == false)
            {
                startPointFrom = (int)Math.Ceiling((m_slotStartTimeArray[m_dspStartSlot] - 48 * chipTime) / sampleInterval);
                stopPointTo = (int)Math.Ceiling((m_slotStartTimeArray[m_dspStartSlot] - 16 * chipTime) / sampleInterval);
            }
            else if (m_slotStateArray[nextSlotIdx] == false)
            {
                // Off window 75 to 100 µs after the end of the last displayed slot, end being
                // start plus measured width.
                startPointFrom = (int)Math.Ceiling((m_slotStartTimeArray[(m_dspStartSlot + m_dspSlotNum - 1) % TdscdmaUtilities.SlotNumber] + m_slotWidthTimeArray[(m_dspStartSlot + m_dspSlotNum - 1) % TdscdmaUtilities.SlotNumber] + 96 * chipTime) / sampleInterval);
                stopPointTo = (int)Math.Ceiling((m_slotStartTimeArray[(m_dspStartSlot + m_dspSlotNum - 1) % TdscdmaUtilities.SlotNumber] + m_slotWidthTimeArray[(m_dspStartSlot + m_dspSlotNum - 1) % TdscdmaUtilities.SlotNumber] + 128 * chipTime) / sampleInterval);
            }
            else
            {
                // Window 75 to 100 µs after the start of an inactive displayed slot; later slots
                // overwrite earlier ones, so the last inactive slot in the range wins.
                for (int i = m_dspStartSlot; i < m_dspStartSlot + m_dspSlotNum; i++)
                {
                    if (m_slotStateArray[i % TdscdmaUtilities.SlotNumber] == false)
                    {
                        startPointFrom = (int)Math.Ceiling((m_slotStartTimeArray[i % TdscdmaUtilities.SlotNumber] + 96 * chipTime) / sampleInterval);
                        stopPointTo = (int)Math.Ceiling((m_slotStartTimeArray[i % TdscdmaUtilities.SlotNumber] + 128 * chipTime) / sampleInterval);
                    }
                }
            }

            // A zero stop index means no window was chosen, so off power is reported as
            // InvalidResult.
            if (stopPointTo != 0)
            {
                count = 0;
                double volt;
                for (int i = startPointFrom; i < stopPointTo; i++)
                {
                    volt = m_iqMagSqr[i];
                    offPwr += volt;
                    count++;
                }
                // Averages the linear values first and converts to dBm afterwards, so this is the
                // mean power over the window, not a mean of dB values.
                m_offPower.Value = 10 * Math.Log10(offPwr/(count)) + IoUtils.GetVoltsSqToDbmForInput();
            }
            else
            {
                m_offPower.Value = TdscdmaUtilities.InvalidResult;
            }

            // Scans the first m_acqPoints samples; the mask builders later compare the trace
            // against this peak plus 0.01 dB.
            tempMax = m_iqMagSqr[0];
            for (int i = 0; i < m_acqPoints.Value; i++)
            {
                if (m_iqMagSqr[i] > tempMax)
                {
                    tempMax = m_iqMagSqr[i];
                }
            }
            m_maxPower.Value = 10 * Math.Log10(tempMax) + IoUtils.GetVoltsSqToDbmForInput();

            // Non-positive samples are skipped so the logarithm of the minimum stays finite.
            tempMin = m_iqMagSqr[0];
            for (int i = 0; i < m_acqPoints.Value; i++)
            {
                if (m_iqMagSqr[i] < tempMin && m_iqMagSqr[i] > 0)
                {
                    tempMin = m_iqMagSqr[i];
                }
            }
            m_minPower.Value = 10 * Math.Log10(tempMin) + IoUtils.GetVoltsSqToDbmForInput();
        }

        /// <summary>
        /// Scans the displayed slots for the first off-to-on edge and then the first on-to-off edge
        /// at or after it. The counters stay unwrapped and are reduced modulo SlotNumber only when
        /// indexing.
        /// </summary>
        private void CalcBurstResult()
        {
            int beforeSlotIdx;
            int nextSlotIdx;
            int tSlotIdx;

            int burstStart = -1;
            int burstStop = -1;
            burstStart = -1;
            for (int tSlotCnt = m_dspStartSlot; tSlotCnt < m_dspStartSlot + m_dspSlotNum; tSlotCnt++)
            {
                if (burstStart == -1)
                {
                    tSlotIdx = tSlotCnt % TdscdmaUtilities.SlotNumber;
                    beforeSlotIdx = tSlotIdx == 0 ? TdscdmaUtilities.SlotNumber - 1 : tSlotIdx - 1;
                    if (m_slotStateArray[beforeSlotIdx] == false && m_slotStateArray[tSlotIdx] == true)
                    {
                        burstStart = tSlotCnt;
                    }
                }

                // Runs in the same iteration as the start check, so a single active slot gives
                // start and stop on the same slot.
                if (burstStart != -1 && burstStop == -1)
                {
                    tSlotIdx = tSlotCnt % TdscdmaUtilities.SlotNumber;
                    nextSlotIdx = tSlotIdx == TdscdmaUtilities.SlotNumber - 1 ? 0 : tSlotIdx + 1;
                    if (m_slotStateArray[tSlotIdx] == true && m_slotStateArray[nextSlotIdx] == false)
                    {
                        burstStop = tSlotCnt;
                    }
                }
            }

            // Example: displayed slots 1 to 4 with states off, on, on, off give start 1 and stop
            // 2, so width = start[2] + width[2] − start[1].
            if (burstStart >= 0 && burstStop >= 0)
            {
                m_burstWidthTime.Value = m_slotStartTimeArray[burstStop % TdscdmaUtilities.SlotNumber] + m_slotWidthTimeArray[burstStop % TdscdmaUtilities.SlotNumber] - m_slotStartTimeArray[burstStart % TdscdmaUtilities.SlotNumber];
                m_burstStartTime.Value = m_slotStartTimeArray[burstStart % TdscdmaUtilities.SlotNumber];
                m_burstStopTime.Value = m_slotStartTimeArray[burstStop % TdscdmaUtilities.SlotNumber] + m_slotWidthTimeArray[burstStop % TdscdmaUtilities.SlotNumber];

            }
            else
            {
                m_burstWidthTime.Value = TdscdmaUtilities.InvalidResult;
                m_burstStartTime.Value = TdscdmaUtilities.InvalidResult;
                m_burstStopTime.Value = TdscdmaUtilities.InvalidResult;
            }
        }

        /// <summary>
        /// Resets both masks to ±200 dBm over m_acqPoints points, then lets the BTS or MS builder
        /// write the upper mask; neither builder touches the lower mask.
        /// </summary>
        private void CalcLimitMaskLevel(double[] StartTimeArray, double[] WidthTimeArray)
        {
            m_upperLimitMaskArray.Resize(m_acqPoints.Value);
            m_lowerLimitMaskArray.Resize(m_acqPoints.Value);

            var deviceType = (m_data["Radio Device"] as IEnumParameter<RadioDevice>).Value;
            for (int i = 0; i < m_acqPoints.Value; i++)
            {
                m_upperLimitMaskArray[i] = 200; // initialize upper limit mask very high
                m_lowerLimitMaskArray[i] = -200; // initialize lower limit mask very low
            }

            if (deviceType.Equals(RadioDevice.Bts))
            {
                CalcBtsMask(StartTimeArray, WidthTimeArray);
            }
            else if (deviceType.Equals(RadioDevice.Ms)) // Ms/UE
            {
                CalcMsMask(StartTimeArray, WidthTimeArray);
            }
        }

        /// <summary>
        /// Builds the BTS upper mask in layers. It starts with a -82 dBm floor, then adds a leading
        /// block when the trace begins inside a burst, per-slot burst and off regions, and a
        /// trailing block when the next slot is active. Raised regions use m_maxPower + 0.01 dB,
        /// which no trace point can exceed because both come from the same samples and conversion.
        /// </summary>
        private void CalcBtsMask(double[] StartTimeArray, double[] WidthTimeArray)
        {
            int beforeSlotIdx;
            int nextSlotIdx;
            int tSlotIdx;

            int idleSlotIdx;

            // Chip counts below convert to time by this factor. For example, 85 chips is 66.40625
            // µs, 53 chips 41.40625 µs, 11 chips 8.59375 µs and 3 chips 2.34375 µs.
            double chipTime = 7.8125e-07; // duration of one chip at 1.28 Mcps

            // unit: chip
            double SlotStartTr = 5;
            double SlotStartTpon = 3; // width of the transient mask after burst off
            double SlotStopTr = 11;
            double SlotOnOffTrans = 24; // SlotOn/Off transient Mask (Maximum transient duration)
            double NormalBurstWidth = 160;
            double MinimumWidthBurstBtsEx = 96;
            double MinimumWidthBurstBtsIn = 88;
            double BurstOffMaskWidth = 85;
            double ShortBurstOffMaskWidth = 53;

            double LtpowerOffMaskMsEx = -82; // BTS ( -82 dBm / 1.28 MHz) , MS (-65 dBm)
            double TransientMaskLevel = -42;

            double sampleInterval = m_sampleInterval.Value;

            // The -82 dBm floor covers every point not raised or set to the transient level later.
            for (int i = 0; i < m_acqPoints.Value; i++)
            {
                m_upperLimitMaskArray[i] = LtpowerOffMaskMsEx;
            }

            tSlotIdx = m_dspStartSlot;
            beforeSlotIdx = tSlotIdx == 0 ? TdscdmaUtilities.SlotNumber - 1 : tSlotIdx - 1;
            nextSlotIdx = tSlotIdx == TdscdmaUtilities.SlotNumber - 1 ? 0 : tSlotIdx + 1;
            idleSlotIdx = 0;
            // Leading block when the slot before the display start is active: raise the mask from
            // point 0 up to an end chosen by the first slot's state and width.
            if (m_slotStateArray[beforeSlotIdx] == true) // In case that RfEnv starts in the middle of a burst
            {
                if (m_slotStateArray[tSlotIdx] == true)
                {
                    // mask1
                    idleSlotIdx = (int)Math.Ceiling(StartTimeArray[tSlotIdx] / sampleInterval);
                    if (idleSlotIdx > m_acqPoints.Value)
                    {
                        idleSlotIdx = m_acqPoints.Value;
                    }

                    for (int i = 0; i < idleSlotIdx; i++)
                    {
                        m_upperLimitMaskArray[i] = m_maxPower.Value + 0.01;
                    }
                }
                else if (WidthTimeArray[tSlotIdx] > NormalBurstWidth * chipTime)
                {
                    // mask2
                    idleSlotIdx = (int)Math.Ceiling((StartTimeArray[tSlotIdx] + BurstOffMaskWidth * chipTime) / sampleInterval);
                    if (idleSlotIdx > m_acqPoints.Value)
                    {
                        idleSlotIdx = m_acqPoints.Value;
                    }
                    for (int i = 0; i < idleSlotIdx; i++)
                    {
                        m_upperLimitMaskArray[i] = m_maxPower.Value + 0.01;
                    }

                    // mask ext
                    int maskExtStart = idleSlotIdx;
                    idleSlotIdx += (int)Math.Ceiling(SlotStartTpon * chipTime / sampleInterval);
                    if (idleSlotIdx > m_acqPoints.Value)
                    {
                        idleSlotIdx = m_acqPoints.Value;
                    }
                    for (int i = maskExtStart; i < idleSlotIdx; i++)
                    {
                        m_upperLimitMaskArray[i] = TransientMaskLevel;
                    }
                }
                else if (WidthTimeArray[tSlotIdx] > MinimumWidthBurstBtsEx * chipTime)
                {
                    // mask3
                    idleSlotIdx = (int)Math.Ceiling((StartTimeArray[tSlotIdx] - SlotStopTr * chipTime) / sampleInterval);
                    if (idleSlotIdx > m_acqPoints.Value)
                    {
                        idleSlotIdx = m_acqPoints.Value;
                    }
                    for (int i = 0; i < idleSlotIdx; i++)
                    {
                        m_upperLimitMaskArray[i] = m_maxPower.Value + 0.01;
                    }

                    // mask ext
                    int maskExtStart = idleSlotIdx;
                    idleSlotIdx += (int)Math.Ceiling(SlotStartTpon * chipTime / sampleInterval);
                    if (idleSlotIdx > m_acqPoints.Value)
                    {
                        idleSlotIdx = m_acqPoints.Value;
                    }
                    for (int i = maskExtStart; i < idleSlotIdx; i++)
                    {
                        m_upperLimitMaskArray[i] = TransientMaskLevel;
                    }
                }
                else
                {
                    // mask4
                    idleSlotIdx = (int)Math.Ceiling((StartTimeArray[tSlotIdx] + ShortBurstOffMaskWidth * chipTime) / sampleInterval);
                    if (idleSlotIdx > m_acqPoints.Value)
                    {
                        idleSlotIdx = m_acqPoints.Value;
                    }

                    for (int i = 0; i < idleSlotIdx; i++)
                    {
                        m_upperLimitMaskArray[i] = m_maxPower.Value + 0.01;
                    }

                    // mask ext
                    int maskExtStart = idleSlotIdx;
                    idleSlotIdx += (int)Math.Ceiling(SlotStartTpon * chipTime / sampleInterval);
                    if (idleSlotIdx > m_acqPoints.Value)
                    {
                        idleSlotIdx = m_acqPoints.Value;
                    }
                    for (int i = maskExtStart; i < idleSlotIdx; i++)
                    {
                        m_upperLimitMaskArray[i] = TransientMaskLevel;
                    }
                }
            }

            // mask for each slot
            for (int idxCnt = 0; idxCnt < m_dspSlotNum; idxCnt++)
            {
                // Only active slots write in this loop; inactive displayed slots keep the floor
                // unless a neighbour's block covers them.
                tSlotIdx = (m_dspStartSlot + idxCnt) % TdscdmaUtilities.SlotNumber;
                beforeSlotIdx = tSlotIdx == 0 ? TdscdmaUtilities.SlotNumber - 1 : tSlotIdx - 1;
                nextSlotIdx = tSlotIdx == TdscdmaUtilities.SlotNumber - 1 ? 0 : tSlotIdx + 1;
                // The BTS per-slot mask rounds the slot start down, while the MS mask rounds it
                // up. A rising edge moves the mask start earlier by 8 chips (5 + 3), which is 6.25
                // µs. At the very start of the trace this is clamped to the first point.
                idleSlotIdx = (int)Math.Floor(StartTimeArray[tSlotIdx] / sampleInterval); // if signal is detected
                if (m_slotStateArray[tSlotIdx] == true)
                {
                    if (m_slotStateArray[beforeSlotIdx] == false)
                    {
                        idleSlotIdx -= (int)Math.Ceiling((SlotStartTr + SlotStartTpon) * chipTime / sampleInterval);
                        if (idleSlotIdx < 0)
                        {
                            idleSlotIdx = 0;
                        }
                    }

                    // slot burst mask
                    int maxIndex = (int)Math.Ceiling((StartTimeArray[tSlotIdx] + WidthTimeArray[tSlotIdx]) / sampleInterval); // slot end;
                    if (maxIndex > m_acqPoints.Value)
                    {
                        maxIndex = m_acqPoints.Value;
                    }
                    for (int i = idleSlotIdx; i < maxIndex; i++)
                    {
                        m_upperLimitMaskArray[i] = m_maxPower.Value + 0.01;
                    }

                    // slot off mask
                    if (m_slotStateArray[nextSlotIdx] == true)
                    {
                        // When the next slot is active too, the gap up to its start stays raised.
                        // If that start index falls before the current end, as when the next slot
                        // wraps around, the block runs to the end of the trace.
                        idleSlotIdx = maxIndex;
                        maxIndex = (int)Math.Ceiling((StartTimeArray[nextSlotIdx]) / sampleInterval);
                        if (maxIndex > m_acqPoints.Value)
                        {
                            maxIndex = m_acqPoints.Value;
                        }
                        if (idleSlotIdx > maxIndex)
                        {
                            maxIndex = m_acqPoints.Value;
                        }
                        for (int i = idleSlotIdx; i < maxIndex; i++)
                        {
                            m_upperLimitMaskArray[i] = m_maxPower.Value + 0.01;
                        }
                    }
                    else // rising of next slot is not in the range
                    {
                        // After a falling edge, 85 chips stay raised, then 3 chips at -42 dBm, and
                        // the floor follows.
                        idleSlotIdx = maxIndex; // start of burst off mask
                        // burst off mask area
                        maxIndex += (int)Math.Ceiling(BurstOffMaskWidth * chipTime / sampleInterval);
                        if (maxIndex > m_acqPoints.Value)
                        {
                            maxIndex = m_acqPoints.Value;
                        }
                        for (int i = idleSlotIdx; i < maxIndex; i++)
                        {
                            m_upperLimitMaskArray[i] = m_maxPower.Value + 0.01;
                        }

                        // mask ext
                        idleSlotIdx = maxIndex;
                        maxIndex += (int)Math.Ceiling(SlotStartTpon * chipTime / sampleInterval);
                        if (maxIndex > m_acqPoints.Value)
                        {
                            maxIndex = m_acqPoints.Value;
                        }

                        for (int i = idleSlotIdx; i < maxIndex; i++)
                        {
                            m_upperLimitMaskArray[i] = TransientMaskLevel;
                        }
                    }
                }
            }

            //Last Slot
            tSlotIdx = (m_dspStartSlot + m_dspSlotNum - 1) % TdscdmaUtilities.SlotNumber;
            // Trailing block: when the slot after the last displayed one is active, the mask is
            // raised from the last slot's end to the end of the trace. The start of that region
            // depends on the last slot's state and the next slot's width.
            nextSlotIdx = tSlotIdx == TdscdmaUtilities.SlotNumber - 1 ? 0 : tSlotIdx + 1;

            if (m_slotStateArray[nextSlotIdx] == true)
            {
                // Rounds down here, while the per-slot end above rounds up, so the trailing block
                // can begin one point earlier.
                idleSlotIdx = (int)Math.Floor((StartTimeArray[tSlotIdx] + WidthTimeArray[tSlotIdx]) / sampleInterval); // last slot end
                int burstOffEndIdx = m_acqPoints.Value; // end of array

                if (m_slotStateArray[tSlotIdx] == true)
                {
                    for (int i = idleSlotIdx; i < burstOffEndIdx; i++)
                    {
                        m_upperLimitMaskArray[i] = m_maxPower.Value + 0.01;
                    }
                }
                else if (WidthTimeArray[nextSlotIdx] > NormalBurstWidth * chipTime)
                {
                    // Next slot wider than 160 chips: the raised region starts 8 chips before the
                    // last slot's end.
                    idleSlotIdx -= (int)Math.Ceiling((SlotStartTr + SlotStartTpon) * chipTime / sampleInterval);
                    for (int i = idleSlotIdx; i < burstOffEndIdx; i++)
                    {
                        m_upperLimitMaskArray[i] = m_maxPower.Value + 0.01;
                    }
                }
                else if (WidthTimeArray[nextSlotIdx] > MinimumWidthBurstBtsEx * chipTime)
                {
                    // Next slot wider than 96 chips: the raised region starts 88 chips (68.75 µs)
                    // after the last slot's end.
                    idleSlotIdx += (int)Math.Ceiling(MinimumWidthBurstBtsIn * chipTime / sampleInterval);
                    for (int i = idleSlotIdx; i < burstOffEndIdx; i++)
                    {
                        m_upperLimitMaskArray[i] = m_maxPower.Value + 0.01;
                    }
                }
                else
                {
                    // Narrow next slot: the raised region starts 24 chips (18.75 µs) after the
                    // last slot's end.
                    idleSlotIdx += (int)Math.Ceiling(SlotOnOffTrans * chipTime / sampleInterval);
                    for (int i = idleSlotIdx; i < burstOffEndIdx; i++)
                    {
                        m_upperLimitMaskArray[i] = m_maxPower.Value + 0.01;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the MS upper mask with the same layering as the BTS builder, but with a -65 dBm
        /// floor, a -50 dBm transient level and its own lead-in, lead-out and transient widths.
        /// Slot starts round up here.
        /// </summary>
        private void CalcMsMask(double[] StartTimeArray, double[] WidthTimeArray)
        {
            int beforeSlotIdx;
            int nextSlotIdx;
            int tSlotIdx;

            int idleSlotIdx;
            int maxIndex;

            // For example, 4, 36 and 84 chips are 3.125, 28.125 and 65.625 µs; 20 and 33 chips are
            // 15.625 and 25.78125 µs.
            double chipTime = 7.8125e-07; // duration of one chip at 1.28 Mcps

            // unit: chip
            double SlotStopTr = 3;
            double SlotStopTpon = 12;
            double SlotStopTavg = 20;
            double SlotOnOffTrans = 33; // SlotOn/Off transient Mask (Maximum transient duration)
            double NormalBurstWidth = 160;
            double MinimumWidthBurstMsEx = 96;
            double LongBurstLeadIn = 4;
            double MediumBurstLeadIn = 84;
            double ShortBurstLeadIn = 36;
            double MediumBurstLeadOut = 83;
            double ShortBurstLeadOut = 35;

            double LtpowerOffMaskMsEx = -65; // BTS ( -82 dBm / 1.28 MHz) , MS (-65 dBm)
            double TransientMaskLevel = -50;

            double sampleInterval = m_sampleInterval.Value;

            for (int i = 0; i < m_acqPoints.Value; i++)
            {
                m_upperLimitMaskArray[i] = LtpowerOffMaskMsEx;
            }

            tSlotIdx = m_dspStartSlot;
            beforeSlotIdx = tSlotIdx == 0 ? TdscdmaUtilities.SlotNumber - 1 : tSlotIdx - 1;
            nextSlotIdx = tSlotIdx == TdscdmaUtilities.SlotNumber - 1 ? 0 : tSlotIdx + 1;
            idleSlotIdx = 0;
            // Leading block when the trace starts inside a burst; unlike the BTS builder, none of
            // these cases adds a transient region after the block.
            if (m_slotStateArray[beforeSlotIdx] == true) // In case that RfEnv starts in the middle of a burst
            {
                if (m_slotStateArray[tSlotIdx] == true)
                {
                    // mask1
                    idleSlotIdx = (int)Math.Ceiling(StartTimeArray[tSlotIdx] / sampleInterval);
                    if (idleSlotIdx > m_acqPoints.Value)
                    {
                        idleSlotIdx = m_acqPoints.Value;
                    }

                    for (int i = 0; i < idleSlotIdx; i++)
                    {
                        m_upperLimitMaskArray[i] = m_maxPower.Value + 0.01;
                    }
                }
                else if (WidthTimeArray[tSlotIdx] > NormalBurstWidth * chipTime)
                {
                    // mask2
                    idleSlotIdx = (int)Math.Ceiling((StartTimeArray[tSlotIdx] - LongBurstLeadIn * chipTime) / sampleInterval);
                    if (idleSlotIdx > m_acqPoints.Value)
                    {
                        idleSlotIdx = m_acqPoints.Value;
                    }
                    for (int i = 0; i < idleSlotIdx; i++)
                    {
                        m_upperLimitMaskArray[i] = m_maxPower.Value + 0.01;
                    }
                }
                else if (WidthTimeArray[tSlotIdx] > MinimumWidthBurstMsEx * chipTime)
                {
                    // mask3
                    idleSlotIdx = (int)Math.Ceiling((StartTimeArray[tSlotIdx] - MediumBurstLeadIn * chipTime) / sampleInterval);
                    if (idleSlotIdx > m_acqPoints.Value)
                    {
                        idleSlotIdx = m_acqPoints.Value;
                    }

                    if (idleSlotIdx > 0)
                    {
                        for (int i = 0; i < idleSlotIdx; i++)
                        {
                            m_upperLimitMaskArray[i] = m_maxPower.Value + 0.01;
                        }
                    }
                }
                else
                {
                    // mask4
                    idleSlotIdx = (int)Math.Ceiling((StartTimeArray[tSlotIdx] - ShortBurstLeadIn * chipTime) / sampleInterval);
                    if (idleSlotIdx > m_acqPoints.Value)
                    {
                        idleSlotIdx = m_acqPoints.Value;
                    }

                    if (idleSlotIdx > 0)
                    {
                        for (int i = 0; i < idleSlotIdx; i++)
                        {
                            m_upperLimitMaskArray[i] = m_maxPower.Value + 0.01;
                        }
                    }
                }
            }

            for (int idxCnt = 0; idxCnt < m_dspSlotNum; idxCnt++)
            {
                tSlotIdx = (m_dspStartSlot + idxCnt) % TdscdmaUtilities.SlotNumber;
                beforeSlotIdx = tSlotIdx == 0 ? TdscdmaUtilities.SlotNumber - 1 : tSlotIdx - 1;
                nextSlotIdx = tSlotIdx == TdscdmaUtilities.SlotNumber - 1 ? 0 : tSlotIdx + 1;
                // Slot start rounds up here, unlike the BTS per-slot mask.
                idleSlotIdx = (int)Math.Ceiling(StartTimeArray[tSlotIdx] / sampleInterval); // if signal is detected
                if (m_slotStateArray[tSlotIdx] == true)
                {
                    // The previous slot is active too, so no rising edge needs a transient region;
                    // the mask is raised from the slot start to the slot end.
                    if (m_slotStateArray[beforeSlotIdx] == true)
                    {
                        // slot burst mask
                        maxIndex = (int)Math.Ceiling((StartTimeArray[tSlotIdx] + WidthTimeArray[tSlotIdx]) / sampleInterval); // slot end;
                        if (maxIndex > m_acqPoints.Value)
                        {
                            maxIndex = m_acqPoints.Value;
                        }
                        for (int i = idleSlotIdx; i < maxIndex; i++)    // idleSlotIdx = m_slotStartTimeArray[tSlotIdx]
                        {
                            m_upperLimitMaskArray[i] = m_maxPower.Value + 0.01;
                        }
                    }
                    else  // rising of current slot is not in the range
                    {
                        // slot start mask
                        idleSlotIdx -= (int)Math.Ceiling(SlotOnOffTrans * chipTime / sampleInterval);
                        // Rising edge: a -50 dBm transient region starts 33 chips before the slot
                        // start and lasts 20 chips, then the mask is raised up to the slot end.
                        // With a 1 µs interval and a start at point 200, the region covers 174–189
                        // and the raised part runs from 190.
                        maxIndex = idleSlotIdx + (int)Math.Ceiling(SlotStopTavg * chipTime / sampleInterval);
                        if (maxIndex > m_acqPoints.Value)
                        {
                            maxIndex = m_acqPoints.Value;
                        }
                        // The start is clamped only after the end was computed from the unclamped
                        // value, so the transient region shortens when it would begin before point
                        // 0.
                        if (idleSlotIdx < 0)
                        {
                            idleSlotIdx = 0;
                        }
                        for (int i = idleSlotIdx; i < maxIndex; i++)
                        {
                            m_upperLimitMaskArray[i] = TransientMaskLevel;
                        }

                        idleSlotIdx = maxIndex;
                        // This end index is clamped to the acquisition length, like the
                        // other MS slot-end indices.
                        maxIndex = (int)Math.Ceiling((StartTimeArray[tSlotIdx] + WidthTimeArray[tSlotIdx]) / sampleInterval);
                        if (maxIndex > m_acqPoints.Value)
                        {
                            maxIndex = m_acqPoints.Value;
                        }
                        for (int i = idleSlotIdx; i < maxIndex; i++)
                        {
                            m_upperLimitMaskArray[i] = m_maxPower.Value + 0.01;
                        }
                    }

                    if (m_slotStateArray[nextSlotIdx] == true)
                    {
                        // Both slots are active, so the gap up to the next slot's start stays
                        // raised; a wrapped next slot raises the mask to the end of the trace.
                        idleSlotIdx = maxIndex;
                        maxIndex = (int)Math.Ceiling(StartTimeArray[nextSlotIdx] / sampleInterval); // start of next slot
                        if (maxIndex > m_acqPoints.Value)
                        {
                            maxIndex = m_acqPoints.Value;
                        }

                        if (idleSlotIdx > maxIndex)
                        {
                            maxIndex = m_acqPoints.Value;
                        }

                        for (int i = idleSlotIdx; i < maxIndex; i++)
                        {
                            m_upperLimitMaskArray[i] = m_maxPower.Value + 0.01;
                        }
                    }
                    else  //falling of current slot is not in the range
                    {
                        // Falling edge: the mask stays raised for 12 chips (9.375 µs) past the
                        // slot end before returning to the floor.
                        idleSlotIdx = maxIndex; // start of slot off section;

                        maxIndex += (int)Math.Ceiling(SlotStopTpon * chipTime / sampleInterval);
                        if (maxIndex > m_acqPoints.Value)
                        {
                            maxIndex = m_acqPoints.Value;
                        }

                        for (int i = idleSlotIdx; i < maxIndex; i++)
                        {
                            m_upperLimitMaskArray[i] = m_maxPower.Value + 0.01;
                        }
                    }
                }
            }

            //Last Slot
            tSlotIdx = (m_dspStartSlot + m_dspSlotNum - 1) % TdscdmaUtilities.SlotNumber;
            nextSlotIdx = tSlotIdx == TdscdmaUtilities.SlotNumber - 1 ? 0 : tSlotIdx + 1;

            if (m_slotStateArray[nextSlotIdx] == true)
            {
                // Trailing block when the slot after the last displayed one is active; the start
                // of the raised region depends on that slot's width, and an active last slot
                // raises it from the slot end.
                idleSlotIdx = (int)Math.Ceiling((StartTimeArray[tSlotIdx] + WidthTimeArray[tSlotIdx]) / sampleInterval); // last slot end
                int burstOffEndIdx = m_acqPoints.Value; // end of array

                if (m_slotStateArray[tSlotIdx] == true)
                {
                    for (int i = idleSlotIdx; i < burstOffEndIdx; i++)
                    {
                        m_upperLimitMaskArray[i] = m_maxPower.Value + 0.01;
                    }
                }
                else if (WidthTimeArray[nextSlotIdx] > NormalBurstWidth * chipTime)
                {
                    // Wide next slot: raised from 3 chips after the last slot's end. The 20 chips
                    // just before that point are then rewritten to the -50 dBm transient level.
                    idleSlotIdx += (int)Math.Ceiling(SlotStopTr * chipTime / sampleInterval);
                    for (int i = idleSlotIdx; i < burstOffEndIdx; i++)
                    {
                        m_upperLimitMaskArray[i] = m_maxPower.Value + 0.01;
                    }

                    #region Ex Mask
                    burstOffEndIdx = idleSlotIdx;
                    idleSlotIdx -= (int)Math.Ceiling(SlotStopTavg * chipTime / sampleInterval);
                    for (int i = idleSlotIdx; i < burstOffEndIdx; i++)
                    {
                        m_upperLimitMaskArray[i] = TransientMaskLevel;
                    }
                    #endregion
                }
                else if (WidthTimeArray[nextSlotIdx] > MinimumWidthBurstMsEx * chipTime)
                {
                    // Medium next slot: raised from 83 chips (64.84375 µs) after the last slot's
                    // end, with the preceding 20 chips at the transient level.
                    idleSlotIdx += (int)Math.Ceiling(MediumBurstLeadOut * chipTime / sampleInterval);
                    for (int i = idleSlotIdx; i < burstOffEndIdx; i++)
                    {
                        m_upperLimitMaskArray[i] = m_maxPower.Value + 0.01;
                    }
                    #region Ex Mask
                    burstOffEndIdx = idleSlotIdx;
                    idleSlotIdx -= (int)Math.Ceiling(SlotStopTavg * chipTime / sampleInterval);
                    for (int i = idleSlotIdx; i < burstOffEndIdx; i++)
                    {
                        m_upperLimitMaskArray[i] = TransientMaskLevel;
                    }
                    #endregion
                }
                else
                {
                    // Narrow next slot: raised from 35 chips (27.34375 µs) after the last slot's
                    // end, with the preceding 20 chips at the transient level.
                    idleSlotIdx += (int)Math.Ceiling(ShortBurstLeadOut * chipTime / sampleInterval);
                    for (int i = idleSlotIdx; i < burstOffEndIdx; i++)
                    {
                        m_upperLimitMaskArray[i] = m_maxPower.Value + 0.01;
                    }
                    #region Ex Mask
                    burstOffEndIdx = idleSlotIdx;
                    idleSlotIdx -= (int)Math.Ceiling(SlotStopTavg * chipTime / sampleInterval);
                    for (int i = idleSlotIdx; i < burstOffEndIdx; i++)
                    {
                        m_upperLimitMaskArray[i] = TransientMaskLevel;
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// Each mask side has four breakpoints, and each level is the larger of the absolute value
        /// and mean power minus the relative value. The whole trace first gets level 0, then the
        /// intervals [time[i], time[i+1]) get level i+1. A side whose lists don't all hold exactly
        /// four values gets nothing written.
        /// </summary>
        private void CalcCustLimitMaskLevel()
        {
            m_upperLimitMaskArray.Resize(m_acqPoints.Value);
            m_lowerLimitMaskArray.Resize(m_acqPoints.Value);

            var deviceType = (m_data["Radio Device"] as IEnumParameter<RadioDevice>).Value;

            int pointFrom;
            int pointTo;

            #region lower limit mask
            if (m_custLowMaskAbs.Value.Length == 4 && m_custLowMaskRel.Value.Length == 4 && m_custLowMaskTime.Value.Length == 4)
            {
                // Example: absolute -30 dBm, relative 10 dB and mean power -15 dBm give -25 dBm,
                // since -25 is above -30.
                if ((double)m_custLowMaskAbs.Value[0] > (m_meanPower.Value - (double)m_custLowMaskRel.Value[0]))
                {
                    for (pointFrom = 0; pointFrom < m_acqPoints.Value; pointFrom++)
                    {
                        m_lowerLimitMaskArray[pointFrom] = (double)m_custLowMaskAbs.Value[0];
                    }
                }
                else
                {
                    for (pointFrom = 0; pointFrom < m_acqPoints.Value; pointFrom++)
                    {
                        m_lowerLimitMaskArray[pointFrom] = m_meanPower.Value - (double)m_custLowMaskRel.Value[0];
                    }
                }

                for (int i = 0; i < 3; i++)
                {
                    // Breakpoint times become point indices by rounding up, so a segment starts at
                    // the first sample at or after its time.
                    pointFrom = (int)Math.Ceiling((double)m_custLowMaskTime.Value[i] / m_sampleInterval.Value);
                    pointTo = (int)Math.Ceiling((double)m_custLowMaskTime.Value[i + 1] / m_sampleInterval.Value);
                    // A segment starting past the trace collapses to an empty range; an end past
                    // the trace is clamped to its length.
                    if (pointFrom > m_acqPoints.Value)
                    {
                        pointFrom = m_acqPoints.Value;
                        pointTo = m_acqPoints.Value;
                    }
                    if (pointTo > m_acqPoints.Value)
                    {
                        pointTo = m_acqPoints.Value;
                    }

                    if ((double)m_custLowMaskAbs.Value[i + 1] > (m_meanPower.Value - (double)m_custLowMaskRel.Value[i + 1]))
                    {
                        for (; pointFrom < pointTo; pointFrom++)
                        {
                            m_lowerLimitMaskArray[pointFrom] = (double)m_custLowMaskAbs.Value[i + 1];
                        }
                    }
                    else
                    {
                        for (; pointFrom < pointTo; pointFrom++)
                        {
                            m_lowerLimitMaskArray[pointFrom] = m_meanPower.Value - (double)m_custLowMaskRel.Value[i + 1];
                        }
                    }
                }
            }
            #endregion

            #region upper limit mask
            // The upper side follows the same rule as the lower: the larger of absolute level and
            // mean minus relative offset.
            if (m_custUpMaskAbs.Value.Length == 4 && m_custUpMaskRel.Value.Length == 4 && m_custUpMaskTime.Value.Length == 4)
            {
                if ((double)m_custUpMaskAbs.Value[0] > (m_meanPower.Value - (double)m_custUpMaskRel.Value[0]))
                {
                    for (pointFrom = 0; pointFrom < m_acqPoints.Value; pointFrom++)
                    {
                        m_upperLimitMaskArray[pointFrom] = (double)m_custUpMaskAbs.Value[0];
                    }
                }
                else
                {
                    for (pointFrom = 0; pointFrom < m_acqPoints.Value; pointFrom++)
                    {
                        m_upperLimitMaskArray[pointFrom] = m_meanPower.Value - (double)m_custUpMaskRel.Value[0];
                    }
                }

                for (int i = 0; i < 3; i++)
                {
                    pointFrom = (int)Math.Ceiling((double)m_custUpMaskTime.Value[i] / m_sampleInterval.Value);
                    pointTo = (int)Math.Ceiling((double)m_custUpMaskTime.Value[i + 1] / m_sampleInterval.Value);
                    if (pointFrom > m_acqPoints.Value)
                    {
                        pointFrom = m_acqPoints.Value;
                        pointTo = m_acqPoints.Value;
                    }
                    if (pointTo > m_acqPoints.Value)
                    {
                        pointTo = m_acqPoints.Value;
                    }

                    if ((double)m_custUpMaskAbs.Value[i + 1] > (m_meanPower.Value - (double)m_custUpMaskRel.Value[i + 1]))
                    {
                        for (; pointFrom < pointTo; pointFrom++)
                        {
                            m_upperLimitMaskArray[pointFrom] = (double)m_custUpMaskAbs.Value[i + 1];
                        }
                    }
                    else
                    {
                        for (; pointFrom < pointTo; pointFrom++)
                        {
                            m_upperLimitMaskArray[pointFrom] = m_meanPower.Value - (double)m_custUpMaskRel.Value[i + 1];
                        }
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Compacts the displayed active slots into the index, width and power arrays. It then
        /// scans the whole trace for its peak and for any point above the upper mask, or below the
        /// lower mask for user-defined masks, to set ClimitsFail.
        /// </summary>
        private void CalcSlotResult()
        {
            m_numOfSlotsInTrace.Value = m_numOfSlotsFound;
            // All three compacted arrays are sized to the number of slots found, and the fill loop
            // writes one entry per active displayed slot.
            Utilities.AllocateArray(ref m_slotIndexArray, m_numOfSlotsInTrace.Value);
            Utilities.AllocateArray(ref m_slotAvgPwrArray, m_numOfSlotsInTrace.Value);
            Utilities.AllocateArray(ref m_slotWidthArray, m_numOfSlotsInTrace.Value);

            // Reset on every call so the verdict reflects only the current trace.
            m_climitsFail = false;

            #region slot result arrays
            double maxReading = 0;
            // The peak search is seeded with point 0, so it works for any values, including
            // all-negative dBm traces.
            maxReading = m_iqDBm[0];

            int count = 0;
            for (int i = m_dspStartSlot; i < m_dspStartSlot + m_dspSlotNum; i++)
            {
                // active slot
                if (m_slotStateArray[i % TdscdmaUtilities.SlotNumber] == true)
                {
                    m_slotIndexArray[count] = i % TdscdmaUtilities.SlotNumber;
                    m_slotWidthArray[count] = m_slotWidthTimeArray[i % TdscdmaUtilities.SlotNumber];
                    m_slotAvgPwrArray[count] = m_slotPowerArray[i % TdscdmaUtilities.SlotNumber];
                    count++;
                }
            }
            #endregion
            #region check limits

            for (int i = 0; i < m_acqPoints.Value; i++)
            {
                double tempDBm = m_iqDBm[i];

                if (maxReading < tempDBm)
                {
                    maxReading = tempDBm;
                }
                if (m_iqDBm[i] > m_upperLimitMaskArray[i])
                {
                    m_climitsFail = true;
                }

                // The lower mask counts only for user-defined masks; the standard path leaves it
                // at -200 dBm.
                if (m_maskSelection.Value.Equals(MaskSelection.UserDefine) && m_iqDBm[i] < m_lowerLimitMaskArray[i])
                {
                    m_climitsFail = true;
                }
            }
            #endregion

            m_maxPwrInAvgTrace.Value = maxReading;

            // for auto attenuation
            var autoAttRef = DicUtil.SafeBind(m_data, "PVT_MaxPwrInLastAcqOrAutoAtten", typeof(IAmplitudeParameter)) as IAmplitudeParameter;
            autoAttRef.Value = m_maxPwrInAvgTrace.Value;
        }

        #region DisplayMaskTrace
        private void UpdateLimitMaskTraces()
        {
            // Publishes the mask arrays exactly as built, at their current length of m_acqPoints.
            m_upperLimitMaskTrace.Value = ListValueUtil.GetSAListValue(m_upperLimitMaskArray);
            m_lowerLimitMaskTrace.Value = ListValueUtil.GetSAListValue(m_lowerLimitMaskArray);
        }
        #endregion
        #endregion
        #endregion

        #region ScpiResult
        private double[] GetScpiIndex1Result()
        {
            // Fixed order of twelve values: sample interval, acquisition points, mean power, burst
            // width, trigger difference, ramp up, ramp down, off power, max power, min power,
            // actual sample interval, actual acquisition points. The integer counts are widened to
            // double.
            double[] index1Results = { m_sampleInterval.Value,  
                                         m_acqPoints.Value,
                                         m_meanPower.Value,
                                         m_burstWidthTime.Value,
                                         m_triggerDiffTime.Value,
                                         m_rampUpTime.Value,
                                         m_rampDownTime.Value,
                                         m_offPower.Value,
                                         m_maxPower.Value,
                                         m_minPower.Value,
                                         m_actualSampleInterval.Value,
                                         m_actualAcqPoints.Value};
            return index1Results;
        }
        #endregion

        #region tools
        // get data from MAC. No boundary check. Use this function for "known" array size of MAC results.
        private void GetMacResultArray(double[] arrayFromMac, ref double[] arrayLocal)
        {
            // Copies in place when the lengths match, so existing references stay valid; otherwise
            // the caller's reference is replaced with a clone of the MAC array.
            if (arrayLocal == null || arrayLocal.Length != arrayFromMac.Length)
            {
                arrayLocal = (double[])arrayFromMac.Clone();
            }
            else
            {
                Array.Copy(arrayFromMac, arrayLocal, arrayFromMac.Length);
            }
        }
        private void GetMacResultArray(int[] arrayFromMac, ref int[] arrayLocal)
        {
            // Same in-place-or-clone rule as the double overload.
            if (arrayLocal == null || arrayLocal.Length != arrayFromMac.Length)
            {
                arrayLocal = (int[])arrayFromMac.Clone();
            }
            else
            {
                Array.Copy(arrayFromMac, arrayLocal, arrayFromMac.Length);
            }
        }
        private void GetMacResultArray(bool[] arrayFromMac, ref bool[] arrayLocal)
        {
            // Same rule again; GetMacResults uses this overload for the slot active states.
            if (arrayLocal == null || arrayLocal.Length != arrayFromMac.Length)
            {
                arrayLocal = (bool[])arrayFromMac.Clone();
            }
            else
            {
                Array.Copy(arrayFromMac, arrayLocal, arrayFromMac.Length);
            }
        }
        private int FindPeakIndex(double[] input)
        {
            // Returns the first index holding the largest value, so ties keep the earliest one; an
            // empty array returns 0.
            int length = input.Length;
            double maxItem = Double.MinValue;
            int maxIndex = 0;

            for (int j = 0; j < length; j++)
            {
                if (input[j] > maxItem)
                {
                    maxItem = input[j];
                    maxIndex = j;
                }
            }
            return maxIndex;
        }
        /// <summary>
        /// from ext gain items
        /// </summary>
        /// <returns>ext gain value in Db</returns>
        private double GetExtGainValue()
        {
            // No selection parameter gives 0 dB. Otherwise Preamp and Bts pick their own gains and
            // any other choice falls back to the MS gain, each treated as 0 dB when its parameter
            // is null.
            if (m_extGainValueSelection != null)
            {
                if ((ExtGain)m_extGainValueSelection.Value == ExtGain.Preamp)
                {
                    if (m_extGainPreamp == null)
                    {
                        return 0;
                    }
                    return (double)m_extGainPreamp.Value;
                }
                else if ((ExtGain)m_extGainValueSelection.Value == ExtGain.Bts)
                {
                    if (m_extGainBts == null)
                    {
                        return 0;
                    }
                    return (double)m_extGainBts.Value;
                }
                else
                {
                    if (m_extGainMs == null)
                    {
                        return 0;
                    }
                    return (double)m_extGainMs.Value;
                }
            }
            return 0;
        }

        private void DoYAutoScale()
        {
            // Autoscale is requested on the first pass of an averaging run (counter below 2) and
            // on every trace when averaging is off.
            if (m_averageState.Value == true)
            {
                if (m_averageCounter.Value < 2)
                {
                    m_doYAutoScaleRfEnv.Value = true;
                }
                else
                {
                    m_doYAutoScaleRfEnv.Value = false;
                }
            }
            else
            {
                m_doYAutoScaleRfEnv.Value = true;
            }
        }

        // dec to raw data
        private void ConvertWattToDBm(ArraySegmentEx<float> input, ref ArraySegmentEx<double> output)
        {
            // The output always ends up with the input's length. Each value is 10·log10(value)
            // plus the input conversion offset, so 1e-3 gives -30 dB plus that offset. A zero
            // sample gives negative infinity, which the min-hold logic later treats as unset.
            if (output.Length != input.Length)
            {
                output.Resize(input.Length);
            }

            // Fetched once before the loop, so every point of one trace uses the same offset.
            double voltsSqToDbm = IoUtils.GetVoltsSqToDbmForInput();
            for (int i = 0; i < input.Length; i++)
            {
                output[i] = 10 * Math.Log10((double)input[i]) + voltsSqToDbm;
            }
        }
        private double[] ConvertVoltToDBm(double[] input)
        {
            double[] output = new double[input.Length];
            for (int i = 0; i < input.Length; i++)
            {
                // Squares the voltage first, so the dB conversion below applies to power-like
                // values, like ConvertWattToDBm.
                output[i] = input[i] * input[i];
            }
            double _adcVolt = IoUtils.GetVoltsSqToDbmForInput();
            for (int i = 0; i < input.Length; i++)
            {
                output[i] = 10 * Math.Log10(output[i]) + _adcVolt;
            }
            return output;
        }

        private void ConvertDbmToWatt(double[] input, ref double[] output)
        {
            Utilities.AllocateArray(ref output, input.Length);
            double _adcVolt = IoUtils.GetVoltsSqToDbmForInput();
            for (int i = 0; i < input.Length; i++)
            {
                // Inverse of ConvertWattToDBm. For example, x = offset − 30 gives 10^(−3) = 1e-3.
                output[i] = (double)Math.Pow(10, (input[i] - _adcVolt) / 10);
            }
        }

        // convert wattSqrRoot to watt
        private double[] ConvertWattSqrRootToWatt(double[] input)
        {
            double[] output = new double[input.Length];
            for (int i = 0; i < input.Length; i++)
            {
                output[i] = input[i] * input[i];
            }
            return output;
        }

        // should take vectory length into account. but skip it because fft size not changed during the measurement;
        private double[] ConvertIQToMagSqr(double[] input)
        {
            // Reads interleaved I,Q pairs, so the output has half the input length; an odd
            // trailing value is ignored.
            int tsLength = input.Length / 2;
            double[] output = new double[tsLength];
            for (int j = 0; j < tsLength; j++)
            {
                output[j] = input[2 * j] * input[2 * j] + input[2 * j + 1] * input[2 * j + 1];
            }
            return output;
        }

        private void ConvertToSqrRoot(double[] input, double[] output)
        {
            // Bounded by the output length, so the input must hold at least that many values.
            int length = output.Length;
            for (int j = 0; j < length; j++)
            {
                output[j] = Math.Sqrt(input[j]);
            }
        }

        // Max/Min function
        private void UpdateMaxMinHoldTrace(ArraySegmentEx<double> input, bool initialize)
        {
            // Seeds each enabled hold by copying the whole input when its length differs from the
            // input, or when a restart is requested. Otherwise it merges point by point: max keeps
            // the larger value, min keeps the smaller or replaces values below -200 dBm. Only
            // enabled holds are published.
            if (m_maxHoldState.Value == true)
            {
                if (m_maxHoldIqDBm == null || m_maxHoldIqDBm.Length != input.Length)
                {
                    m_maxHoldIqDBm.Resize(input.Length);    
                    input.CopyTo(m_maxHoldIqDBm, 0);
                }
                else
                {
                    if (initialize == true)
                    {
                        input.CopyTo(m_maxHoldIqDBm, 0);
                    }
                }
            }

            if (m_minHoldState.Value == true)
            {
                if (m_minHold_IQ_dBm == null || m_minHold_IQ_dBm.Length != input.Length)
                {
                    m_minHold_IQ_dBm.Resize(input.Length);
                    input.CopyTo(m_minHold_IQ_dBm, 0);
                }
                else
                {
                    if (initialize == true)
                    {
                        input.CopyTo(m_minHold_IQ_dBm, 0);
                    }
                }
            }


            if (m_maxHoldState.Value == true || m_minHoldState.Value == true)
            {
                // A freshly seeded hold already equals the input, so the merge only runs when no
                // restart was requested.
                if (initialize == false)
                {
                    for (int i = 0; i < input.Length; i++)
                    {
                        if (m_maxHoldState.Value == true && (m_maxHoldIqDBm[i] < input[i]))
                        {
                            m_maxHoldIqDBm[i] = input[i];
                        }
                        if (m_minHoldState.Value == true)
                        {
                            // The -200 dBm test lets a real reading replace an unset or
                            // negative-infinity entry, which a plain smaller-than comparison never
                            // would.
                            if ((m_minHold_IQ_dBm[i] > input[i]) || (m_minHold_IQ_dBm[i] < -200))
                            {
                                m_minHold_IQ_dBm[i] = input[i];
                            }
                        }
                    }
                }


                // Published only for enabled holds, so a disabled hold's SCPI trace keeps its last
                // value.
                if (m_maxHoldState.Value == true)
                {
                    m_maxHoldTraceScpi.Value = ListValueUtil.GetSAListValue(m_maxHoldIqDBm);
                }
                if (m_minHoldState.Value == true)
                {
                    m_minHoldTraceScpi.Value = ListValueUtil.GetSAListValue(m_minHold_IQ_dBm);
                }
            }
        }
        #endregion

        #region IDataObserver logic
        public ArraySegmentEx<T> AllocSegment<T>(ArraySegmentEx<T> segmentToAllocate, int maxLength)
        {
            // Delegates to the observer, so segment capacity comes from the array manager chain
            // set up in the constructor.
            return m_arrManObserver.AllocSegment(segmentToAllocate, maxLength);
        }

        public void AddParentArrayManagerObserver(IArrayManagerObserver parentArrManObserver)
        {
            // Adds another parent to the same observer the constructor already chained to the
            // measurement's observer.
            m_arrManObserver.AddParentArrayManagerObserver(parentArrManObserver);
        }
        #endregion
    }
}
