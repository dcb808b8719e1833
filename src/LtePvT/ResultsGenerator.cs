using System;
using System.Collections.Generic;
using System.Linq;
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Hooks;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using BriroDor.PlatformDatabaseInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;

#if(UIENABLED)
using Keysight.Ccl.Api.UI;
#else
using Keysight.Ccl.Api;
#endif
using Keysight.Dca.Hooks;
using AgilentApp = BriroDor.Application;

namespace BriroDor.Measurements.LtePvT
{
// This class converts the measurement results picked up from the
// MAC measurement, shifts the traces in time for display and
// calculates the slot, subframe and burst results and the limit checks.
    public class ResultsGenerator
    {
        //Constant values
        private const double IFGAIN_AUTORANGE_LEVEL = -40.0;
        private const int MAX_DISPLAY_POINTS = 1048576;
        private const int MAX_ACQ_POINTS = 4194304;
        

        /// <summary>
        /// This shifts the starting point of the resulting trace by 100us to the left so that the false rising point could
        /// not be observed at the graph edge
        /// </summary>
        private const double TRACE_SHIFT_TIME = -100e-6;

        IDataDictionary m_appData;
        IDataDictionary m_data;
        LtePvTMeasurement m_ltePvTMeasurement;
        PvTTddLte m_macMeas; // Leased from the PvT IQ measurement.
        
        IMeasurementStatusBitsManager m_statusBitsManager;

        //Average parameters
        IBooleanParameter m_averageState;
        IIntParameter m_averageNumber;
        IIntParameter m_averageCounter;
        IExpRepeatParameter m_averageMode;
        IEnumParameter m_averageType;
       
   
        bool m_needToInitMaxMin;
        IBooleanParameter m_maxHoldState;
        IBooleanParameter m_minHoldState;
        bool m_contMode; //In continus measurement or one shot.
        bool m_burstFound;
        int m_numOfSlotsFound;

        //Raw IQ data.
        SAListParameter<float> m_rawIqDataScpi;

        //RF Envelope data for limit results and display
        SAListParameter<float> m_rfEnvelopeTraceScpi;
        SAListParameter<float> m_maxHoldTraceScpi;
        SAListParameter<float> m_minHoldTraceScpi;
        SAListParameter<float> m_entireRfEnvelopeTrace;
		SAListParameter<float> m_upperLimitMaskTrace;
        SAListParameter<float> m_lowerLimitMaskTrace;
        IIntParameter m_rfEnvTraceLength;
        IAmplitudeParameter m_maxPwrInAvgTrace;
        bool m_climitsFail;

        // Results of the measurement obtained from "READ:PVTime?"
        IFrequencyParameter m_centerFrequency;
        IIntParameter m_acqPoints;
        IFrequencyParameter m_ifBw;
        IEnumParameter m_ifFilterShape;
        ITimeParameter m_sampleInterval;
        IIntParameter m_actualAcqPoints;
        ITimeParameter m_actualSampleInterval;
        IIntParameter m_displayStartPoint;

        #region

        ITimeParameter m_resultCaptureTime;
        ITimeParameter m_startTime;
        ITimeParameter m_stopTime;

        //External gains -------------------------------
        IRelativeAmplitudeParameter m_extGainPreamp;
        IRelativeAmplitudeParameter m_extGainMs;
        IRelativeAmplitudeParameter m_extGainBts;
        // 0:User, 1:MS, 2:BTS
        IEnumParameter m_extGainValueSelection;

        IAmplitudeParameter m_meanPower;
        IAmplitudeParameter m_meanPowerSecond;
        IAmplitudeParameter m_offPower;
        IAmplitudeParameter m_minOffPower;
        ITimeParameter m_offPowerTime;
        IAmplitudeParameter m_offPowerAfter;
        IAmplitudeParameter m_maxPower;
        IAmplitudeParameter m_minPower;
        ITimeParameter m_burstWidthTime;
        ITimeParameter m_triggerDiffTime;
        ITimeParameter m_rampUpTime;
        ITimeParameter m_rampDownTime;
        ITimeParameter m_triggerTime;
        ITimeParameter m_burstStartTime;
        ITimeParameter m_burstStopTime;
        ITimeParameter m_rampUpStartTime;
        ITimeParameter m_rampUpStopTime;
        ITimeParameter m_rampDownStartTime;
        ITimeParameter m_rampDownStopTime;
        ITimeParameter m_maxRampDownTime;
        ITimeParameter m_maxRampUpTime;

        //Arrays for display only
        SAListParameter<double> m_slotWidthTrace;
        SAListParameter<double> m_slotAvgPwrTrace;
        // Arrays for SCPI 'READ:SLOT'
        // It's necessary to separate the slot results for SCPI from
        // the ones for displaying.
        SAListParameter<double> m_slotWidthScpi;
        SAListParameter<double> m_slotAvgPwrScpi;

        //Arrays for subframe power and width length
        SAListParameter<double> m_subframeWidthTrace;
        SAListParameter<double> m_subframeAvgPwrTrace;

        // Arrays for SCPI 'READ:SLOT'
        SAListParameter<double> m_subframeWidthScpi;
        SAListParameter<double> m_subframeAvgPwrScpi;

        // Array for whole frame rf envelope power
        SAListParameter<float> m_entireRf70usRmsTrace;
       

        //Arrays for OFF power limit masks
        SAListParameter<float> m_offPowerLimitMaskLine;

        IBooleanParameter m_doYAutoScaleRfEnv;
        // Burst info. number burst found , index of the trace buffer and so on.
        IIntParameter m_numOfSlotsInTrace;
        IIntParameterArray m_slotIndexTrace; //index of the slot drawn in the trace
        int[] m_slotIndexArrayForDisplay; //Index of slot in trace depending on the Slot and Subframe
        bool[] m_slotStateArray;
        double[] m_slotAvgPwrArrayForDisplay; // number of slot found for drawing
        double[] m_slotWidthArrayForDisplay; // number of slot found for drawing

        // Arrays containning std slot data for SCPI results
        double[] m_slotStartTimeArray;
        double[] m_slotWidthTimeArray;
        double[] m_slotPowerArray;
        double[] m_subframePowerArray;
        double[] m_subframeWidthTimeArray;

        // Arrays for subframe power and widths to display by each subframe.
        double[] m_subframePowerArrayForDisplay;
        double[] m_subframeWidthTimeArrayForDisplay;

        // Invariant array which is used by the read command
        // to obtain the result, so that it is not allocated
        // for every measurement.
        double[] m_readResultsIndex1Array;
        // Displayed slot range and margin taken from the mac.
        int m_displayStartSlot;
        int m_displaySlotNum;
        double m_displayMarginTime;
        double m_maskLevel;  
        // Raw: unprocessed, e.g. Averaging, Max Hold/Min Hold
        ArraySegmentEx<float> m_rawData = new ArraySegmentEx<float>(); // I and Q raw data from MAC
        ArraySegmentEx<float> m_iqMagSqr = new ArraySegmentEx<float>(); // This is processed. linear sqr [W]
        ArraySegmentEx<float> m_iqMagSqrRaw = new ArraySegmentEx<float>(); // Don't process (average, maxhold ....). linear sqr [W]
        ArraySegmentEx<float> m_entireMagSqrAvg = new ArraySegmentEx<float>(); //linear sqr[W]
        ArraySegmentEx<float> m_iqDbm = new ArraySegmentEx<float>(); // This is processed. [dBm]
        ArraySegmentEx<float> m_entireMagSqrAvgDbm = new ArraySegmentEx<float>(); //[dBm]
        ArraySegmentEx<float> m_iqDbmRaw = new ArraySegmentEx<float>(); // Don't process (average, maxhold ....) [dBm]
        ArraySegmentEx<float> m_iqRawDataCopy = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_maxHoldIqDbm = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_minHoldIqDbm = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_upperLimitMaskArray = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_lowerLimitMaskArray = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_entireRf70usRmsDbm = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_offPowerLimitMaskArray = new ArraySegmentEx<float>();

        #endregion

        public bool ContMode
        { set { m_contMode = value;} }
        public bool LastBurstFound
        {
            get { return m_burstFound; }
        }

        public double[] ScpiIndex1Results
        {
            get { return GetScpiIndex1Result(); }
        }

        public ArraySegmentEx<float> IQ_dBm
        {
            get
            {
                return m_iqDbm;
            }
        }
        public ArraySegmentEx<float> MaxHoldTrace
        {
            get
            {
                return m_maxHoldIqDbm;
            }
        }
        public ArraySegmentEx<float> MinHoldTrace
        {
            get
            {
                return m_minHoldIqDbm;
            }
        }
        public bool ClimitsFail
        {
            get
            {
                return m_climitsFail;
            }
        }

        private bool m_rampUpTimeFail = false;
        public bool RampUpTimeFail
        {
            get { return m_rampUpTimeFail; }
            set { m_rampUpTimeFail = value; }
        }
        private bool m_rampDownTimeFail = false;
        public bool RampDownTimeFail
        {
            get { return m_rampDownTimeFail; }
            set { m_rampDownTimeFail = value; }
        }
        private bool m_offPowerFail = false;
        public bool OffPowerFail
        {
            get { return m_offPowerFail; }
            set { m_offPowerFail = value; }
        }
        public ResultsGenerator(IMeasurement theMeas, PvTTddLte macMeas, IDataDictionary data, IApplication parentApp, IMeasurementStatusBitsManager statusBitsMgr)
        { 
            m_ltePvTMeasurement = (LtePvTMeasurement)theMeas;
            m_macMeas = macMeas;
            m_maskLevel = Double.NaN;
            m_data = data;
            if (parentApp != null)
            {
                m_appData = parentApp.DataDictionary;
            }
            m_statusBitsManager = statusBitsMgr;

            BindResultData();

            m_burstFound = false;

            // Initiailize all arrays to value of a 4-subframe burst for performance. Resize later.
            InitializeFixedArrays();
        }
        private void BindResultData()
        {
            // Scpi and Display traces for obtaining the result. keep the trace even after zooming
            m_rawIqDataScpi = m_data.SafeGet<SAListParameter<float>>("PVT_RawIQData");
            m_rfEnvelopeTraceScpi = m_data.SafeGet<SAListParameter<float>>("PVT_RfEnvelopeTrace");
            m_entireRfEnvelopeTrace = m_data.SafeGet<SAListParameter<float>>("PVT_EntireRfEnvelopeTrace");
            m_maxHoldTraceScpi = m_data.SafeGet<SAListParameter<float>>("PVT_MaxHoldTrace");
            m_minHoldTraceScpi = m_data.SafeGet<SAListParameter<float>>("PVT_MinHoldTrace");
            m_maxHoldState = m_data.SafeGet<IBooleanParameter>("PVT_MaxHoldState");
            m_minHoldState = m_data.SafeGet<IBooleanParameter>("PVT_MinHoldState");
            m_upperLimitMaskTrace = m_data.SafeGet<SAListParameter<float>>("PVT_UpperLimitMaskTrace");
            m_lowerLimitMaskTrace = m_data.SafeGet<SAListParameter<float>>("PVT_LowerLimitMaskTrace");
            m_rfEnvTraceLength = m_data.SafeGet<IIntParameter>("PVT_RfEnvTraceLength");
            m_maxPwrInAvgTrace = m_data.SafeGet<IAmplitudeParameter>("PVT_MaxPower");
            m_doYAutoScaleRfEnv = m_data.SafeGet<IBooleanParameter>("PVT_DoYAutoScale_RfEnv");
            m_centerFrequency = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
            m_acqPoints = m_data.SafeGet<IIntParameter>("PVT_ActualAcqPoints");
            m_resultCaptureTime= m_data.SafeGet<ITimeParameter>("PVT_CaptureTime");
            m_ifBw = m_data.SafeGet<IFrequencyParameter>("PVT_InfoBw");
            m_ifFilterShape = m_data.SafeGet<IEnumParameter>("PVT_IFFilterType");
            m_displayStartPoint = m_data.SafeGet<IIntParameter>("PVT_DisplayStartPoint");
            m_sampleInterval = m_data.SafeGet<ITimeParameter>("PVT_SampleInterval");
            m_actualSampleInterval = m_data.SafeGet<ITimeParameter>("PVT_ActualSampleInterval");
            m_startTime = m_data.SafeGet<ITimeParameter>("Start Frequency");
            m_stopTime = m_data.SafeGet<ITimeParameter>("Stop Frequency");
            m_averageState = m_data.SafeGet<IBooleanParameter>("Average State");
            m_averageNumber = m_data.SafeGet<IIntParameter>("Average Number");
            m_averageCounter = m_data.SafeGet<IIntParameter>("Average Counter");
            m_averageMode = m_data.SafeGet<IExpRepeatParameter>("Average Mode");
            m_averageType = m_data.SafeGet<IEnumParameter>("Average Type PvT");
           
            // External gains --------------------------
            m_extGainPreamp = m_data.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb");
            m_extGainMs = m_data.SafeGet<IRelativeAmplitudeParameter>("ExtGainMsDb"); 
            m_extGainBts = m_data.SafeGet<IRelativeAmplitudeParameter>("ExtGainBtsDb");
            m_extGainValueSelection = m_data.SafeGet<IEnumParameter>("ExternalGainValueSelection");

            m_numOfSlotsInTrace = m_data.SafeGet<IIntParameter>("PVT_NumOfSlotsInTrace");
            m_slotIndexTrace = m_data.SafeGet<IIntParameterArray>("PVT_SlotIndexTrace");
            m_slotWidthTrace = m_data.SafeGet<SAListParameter<double>>("PVT_SlotWidthTrace");
            m_slotAvgPwrTrace = m_data.SafeGet<SAListParameter<double>>("PVT_SlotAvgPwrTrace");
            m_slotWidthScpi = m_data.SafeGet<SAListParameter<double>>("PVT_SlotWidthScpi");
            m_slotAvgPwrScpi = m_data.SafeGet<SAListParameter<double>>("PVT_SlotAvgPwrScpi");
            
            m_subframeWidthTrace = m_data.SafeGet<SAListParameter<double>>("PVT_SubframeWidthTrace");
            m_subframeWidthScpi = m_data.SafeGet<SAListParameter<double>>("PVT_SubframeWidthScpi");
            m_subframeAvgPwrScpi = m_data.SafeGet<SAListParameter<double>>("PVT_SubframePwrScpi");
            m_subframeAvgPwrTrace = m_data.SafeGet<SAListParameter<double>>("PVT_SubframeAvgPwrTrace");
            m_meanPower = m_data.SafeGet<IAmplitudeParameter>("PVT_MeanPower");
            m_meanPowerSecond = m_data.SafeGet<IAmplitudeParameter>("PVT_MeanPowerSecond");
            m_offPower = m_data.SafeGet<IAmplitudeParameter>("PVT_OffPower");
            m_minOffPower = m_data.SafeGet<IAmplitudeParameter>("PVT_MinOffPower");
            m_offPowerTime = m_data.SafeGet<ITimeParameter>("PVT_OffPowerTime");
            m_offPowerAfter = m_data.SafeGet<IAmplitudeParameter>("PVT_OffPowerAfter");
            m_maxPower = m_data.SafeGet<IAmplitudeParameter>("PVT_MaxPower");
            m_minPower = m_data.SafeGet<IAmplitudeParameter>("PVT_MinPower");
            m_burstWidthTime = m_data.SafeGet<ITimeParameter>("PVT_BurstWidthTime");
            m_triggerDiffTime = m_data.SafeGet<ITimeParameter>("PVT_TriggerDiff");
            m_rampUpTime = m_data.SafeGet<ITimeParameter>("PVT_RampUp");
            m_rampDownTime = m_data.SafeGet<ITimeParameter>("PVT_RampDown");
            m_triggerTime = m_data.SafeGet<ITimeParameter>("PVT_TriggerTime");
            m_burstStartTime = m_data.SafeGet<ITimeParameter>("PVT_BurstStart");
            m_burstStopTime = m_data.SafeGet<ITimeParameter>("PVT_BurstStop");
            m_rampUpStartTime = m_data.SafeGet<ITimeParameter>("PVT_RampUpStart");
            m_rampUpStopTime = m_data.SafeGet<ITimeParameter>("PVT_RampUpStop");
            m_rampDownStartTime = m_data.SafeGet<ITimeParameter>("PVT_RampDownStart");
            m_rampDownStopTime = m_data.SafeGet<ITimeParameter>("PVT_RampDownStop");
            m_maxRampUpTime = m_data.SafeGet<ITimeParameter>("PvT_MaxRampUpTime");
            m_maxRampDownTime = m_data.SafeGet<ITimeParameter>("PvT_MaxRampDownTime");
            m_entireRf70usRmsTrace = m_data.SafeGet<SAListParameter<float>>("PVT_EntireRf70usRMSTrace");
            m_offPowerLimitMaskLine = m_data.SafeGet<SAListParameter<float>>("PVT_OffPowerLimitMaskLine");

            PrepareResources(); // Must be after BindResultData().
        }
        public void PrepareResources()
        {
            PrepareArrays();
            m_actualAcqPoints = new IntParameter();
            ClearResults();
        }

        private void InitializeFixedArrays()
        {
            m_slotIndexArrayForDisplay = new Int32[20];
            m_slotStateArray = new bool[20];
            m_slotAvgPwrArrayForDisplay = new double[20];
            m_slotWidthArrayForDisplay = new double[20];
            m_slotStartTimeArray = new double[20];
            m_slotWidthTimeArray = new double[20];
            m_slotPowerArray = new double[20];
            m_readResultsIndex1Array = new double[15];
            
            m_subframePowerArray = new double[10];
            m_subframeWidthTimeArray = new double[10];
            m_subframePowerArrayForDisplay = new double[10];
            m_subframeWidthTimeArrayForDisplay = new double[10];
        }
        public void ReleaseResources() { }

        public void ClearResults()
        {
            // Instead of pickuping the value from the mac measurement,
            // Initiailze the results for preventing the errors from happen
            // such as when reading the trace without do the "restart".
            m_burstFound = false;
            m_sampleInterval.Value = 0.0;
            m_acqPoints.Value = 0;
            m_resultCaptureTime.Value = 0.0;
            m_startTime.Value = TRACE_SHIFT_TIME;
            m_stopTime.Value = m_resultCaptureTime.Value;
            m_actualAcqPoints.Value = 0;
            m_actualSampleInterval.Value = 0;
            m_displayStartPoint.Value = -999;
            m_numOfSlotsInTrace.Value = 0;
            m_slotIndexTrace.Size = m_numOfSlotsInTrace.Value;


            m_slotAvgPwrTrace.Value = new SAListValue<double>(new double[] { });
            m_slotWidthTrace.Value = new SAListValue<double>(new double[] { });
            m_slotAvgPwrScpi.Value = new SAListValue<double>(new double[] { });
            m_slotWidthScpi.Value = new SAListValue<double>(new double[] { });
            m_subframeAvgPwrTrace.Value = new SAListValue<double>(new double[] { });
            m_subframeWidthTrace.Value = new SAListValue<double>(new double[] { });
            m_subframeAvgPwrScpi.Value = new SAListValue<double>(new double[] { });
            m_subframeWidthScpi.Value = new SAListValue<double>(new double[] { });
            m_entireRf70usRmsTrace.Value = new SAListValue<float>(new float[] { });
            m_offPowerLimitMaskLine.Value = new SAListValue<float>(new float[] { });

            m_meanPower.Value = Double.NaN;
            m_meanPowerSecond.Value = Double.NaN;
            m_offPower.Value = Double.NaN;
            m_minOffPower.Value = Double.NaN;
            m_offPowerTime.Value = Double.NaN;
            m_offPowerAfter.Value = Double.NaN;
            m_maxPower.Value = Double.NaN;
            m_minPower.Value = Double.NaN;
            m_burstWidthTime.Value = Double.NaN;
            m_triggerDiffTime.Value = Double.NaN;
            m_rampUpTime.Value = Double.NaN;
            m_rampDownTime.Value = Double.NaN;
            m_triggerTime.Value = Double.NaN;
            m_burstStartTime.Value = Double.NaN;
            m_burstStopTime.Value = Double.NaN;
            m_rampUpStartTime.Value = Double.NaN;
            m_rampUpStopTime.Value = Double.NaN;
            m_rampDownStartTime.Value = Double.NaN;
            m_rampDownStopTime.Value = Double.NaN;

        }

        private void PrepareArrays()
        {
            ArrayManager<float> arrayManager = m_ltePvTMeasurement.GetArrayManager<float>();
            arrayManager.AllocSegment(m_rawData, 8388608); //I Q raw data from MAC
            m_rawData.Resize(0);
            arrayManager.AllocSegment(m_iqRawDataCopy, 8388608);
            m_iqRawDataCopy.Resize(0);
            arrayManager.AllocSegment(m_entireMagSqrAvgDbm, MAX_ACQ_POINTS);
            m_entireMagSqrAvgDbm.Resize(0);
            arrayManager.AllocSegment(m_entireMagSqrAvg, MAX_ACQ_POINTS);
            m_entireMagSqrAvg.Resize(0);
            arrayManager.AllocSegment(m_iqMagSqr, MAX_DISPLAY_POINTS);
            m_iqMagSqr.Resize(0);
            arrayManager.AllocSegment(m_iqMagSqrRaw, MAX_DISPLAY_POINTS);
            m_iqMagSqrRaw.Resize(0);
            arrayManager.AllocSegment(m_iqDbm, MAX_DISPLAY_POINTS);
            m_iqDbm.Resize(0);

            arrayManager.AllocSegment(m_iqDbmRaw, MAX_DISPLAY_POINTS);
            m_iqDbmRaw.Resize(0);
            arrayManager.AllocSegment(m_maxHoldIqDbm, MAX_DISPLAY_POINTS);
            m_maxHoldIqDbm.Resize(0);
            arrayManager.AllocSegment(m_minHoldIqDbm, MAX_DISPLAY_POINTS);
            m_minHoldIqDbm.Resize(0);
            arrayManager.AllocSegment(m_upperLimitMaskArray, MAX_DISPLAY_POINTS);
            m_upperLimitMaskArray.Resize(0);
            arrayManager.AllocSegment(m_lowerLimitMaskArray, MAX_DISPLAY_POINTS);
            m_lowerLimitMaskArray.Resize(0);
            arrayManager.AllocSegment(m_entireRf70usRmsDbm, MAX_DISPLAY_POINTS);
            m_entireRf70usRmsDbm.Resize(0);
            arrayManager.AllocSegment(m_offPowerLimitMaskArray, MAX_DISPLAY_POINTS);
            m_offPowerLimitMaskArray.Resize(0);
            
        }

        ////Pick up and calculate the results of the mac measurement
        public void GetMacResults()
        {
            // Burst found flag
            m_burstFound = m_macMeas.SlotFound;

            // Getting the results of the MAC and time gating it.
            m_sampleInterval.Value = m_macMeas.DecimatedSampleInterval;
            m_acqPoints.Value = m_macMeas.DecimatedAcquisitionPoints;
            m_resultCaptureTime.Value = m_macMeas.DecimatedAcquisitionTime;
            m_startTime.Value = TRACE_SHIFT_TIME;
            m_stopTime.Value = m_resultCaptureTime.Value;

            // Resulting parameters from mac
            m_actualAcqPoints.Value = m_macMeas.ActualAcquisitionPoints;
            m_actualSampleInterval.Value = m_macMeas.ActualSampleInterval;
            m_ifBw.Value = m_macMeas.ActualIFBw;
            m_displayStartPoint.Value = Convert.ToInt32(m_macMeas.LatestDisplayStartTime / m_actualSampleInterval.Value);
           
            {
                // copy MAC results
                m_rawData.Resize(m_macMeas.RawData.Length);
                m_iqMagSqr.Resize(m_macMeas.IqDataMagSqr.Length);
                m_iqMagSqrRaw.Resize(m_macMeas.IqDataMagSqrRaw.Length);
                m_entireMagSqrAvg.Resize(m_macMeas.EntireMagSqrAvg.Length);
                m_entireMagSqrAvgDbm.Resize(m_macMeas.EntireMagSqrAvg.Length);

                m_macMeas.RawData.CopyTo(m_rawData, 0);
                m_macMeas.IqDataMagSqr.CopyTo(m_iqMagSqr, 0);
                m_macMeas.IqDataMagSqrRaw.CopyTo(m_iqMagSqrRaw, 0);

                int tracePointsToPickup = m_macMeas.TracePointsToPickup;

                CopyArray(m_macMeas.EntireMagSqrAvg, m_displayStartPoint.Value, tracePointsToPickup, ref m_entireMagSqrAvg);
                ConvertWattToDBm(m_entireMagSqrAvg, ref m_entireMagSqrAvgDbm);
                m_entireRfEnvelopeTrace.Value = ListValueUtil.GetSAListValue(m_entireMagSqrAvgDbm);

                if (m_macMeas.AllOffPowerState && m_macMeas.LinkType == RadioDevice.BTS)
                {
                    m_entireRf70usRmsDbm.Resize(m_macMeas.EntireRf70usRmsDbm.Length);
                    ListValueUtil.Fill(m_entireRf70usRmsDbm,0);
                    CopyArray(m_macMeas.EntireRf70usRmsDbm, m_displayStartPoint.Value, tracePointsToPickup, ref m_entireRf70usRmsDbm);
                    m_entireRf70usRmsTrace.Value = ListValueUtil.GetSAListValue(m_entireRf70usRmsDbm);

                    m_offPowerLimitMaskArray.Resize(m_acqPoints.Value);
                    m_macMeas.OffPowerLimitLine.CopyTo(m_offPowerLimitMaskArray, 0);
                    m_offPowerLimitMaskLine.Value = ListValueUtil.GetSAListValue(m_offPowerLimitMaskArray);
                }
            }


            GetMacResultArray(m_macMeas.SlotActiveState, ref m_slotStateArray);
            GetMacResultArray(m_macMeas.SlotStartTime, ref m_slotStartTimeArray);
            GetMacResultArray(m_macMeas.SlotWidthTime, ref m_slotWidthTimeArray);
            GetMacResultArray(m_macMeas.SlotPower, ref m_slotPowerArray);
            GetMacResultArray(m_macMeas.SubframePower, ref m_subframePowerArray);           
            GetMacResultArray(m_macMeas.SubframeWidthTime, ref m_subframeWidthTimeArray);
            if ((m_macMeas.LinkType == RadioDevice.BTS) && (!m_macMeas.AutoTimingAdjust))
            {
                m_numOfSlotsFound = m_macMeas.NumOfSlotsFound;
            }
            else
            {
                // Only take the number of slots when a slot was found.
                if (m_burstFound)
                {
                    m_numOfSlotsFound = m_macMeas.NumOfSlotsFound;
                }
                else
                {
                    m_numOfSlotsFound = 0; 
                }
                    
            }                    
            m_slotIndexTrace.Size = m_numOfSlotsFound;

            #region Calc time limit results for SCPI
            {
                m_displayMarginTime = m_macMeas.DisplayMarginTime;

                m_triggerDiffTime.Value = m_macMeas.TriggerDiffTime;
                
                if (Double.IsNaN(m_triggerDiffTime.Value))//No trigger difference, use the display margin only
                {
                    m_triggerTime.Value = m_displayMarginTime - 0.0 ;
                }
                else
                {
                    m_triggerTime.Value = m_displayMarginTime - m_triggerDiffTime.Value ;
                }
                m_triggerTime.Value += TRACE_SHIFT_TIME;

                // arrange times to display
                m_rampUpStartTime.Value = m_macMeas.RampUpStartTime + TRACE_SHIFT_TIME;
                m_rampUpStopTime.Value = m_macMeas.RampUpStopTime + TRACE_SHIFT_TIME;
                m_rampUpTime.Value = m_macMeas.RampUpTime;
                m_rampDownStartTime.Value = m_macMeas.RampDownStartTime + TRACE_SHIFT_TIME;
                m_rampDownStopTime.Value = m_macMeas.RampDownStopTime + TRACE_SHIFT_TIME;
                m_rampDownTime.Value = m_macMeas.RampDownTime;
            }
            #endregion

            #region Assign results to set parameters.
            {
                m_meanPower.Value = m_macMeas.MeanPower;
                m_meanPowerSecond.Value = m_macMeas.MeanPowerSecond;
                m_offPower.Value = m_macMeas.OffPower;
                m_offPowerTime.Value = m_macMeas.OffPowerTime + TRACE_SHIFT_TIME;               
                m_minOffPower.Value = m_macMeas.MinOffPower;
                m_offPowerAfter.Value = m_macMeas.OffPowerAfter;
                m_minPower.Value = m_macMeas.MinPower;
                m_maxPower.Value = m_macMeas.MaxPower;
                
                //Gating infos from the MAC measurment
                this.m_displayStartSlot = m_macMeas.StartSlot;
                this.m_displaySlotNum = m_macMeas.SlotNum;
           }
           #endregion

            #region

            m_upperLimitMaskArray.Resize(m_acqPoints.Value);
            m_lowerLimitMaskArray.Resize(m_acqPoints.Value);

            for (int i = 0; i < m_acqPoints.Value; i++)
            {
                // Set the lower mask to -200 dBm; only upper mask will show
                m_lowerLimitMaskArray[i] = (float)(-200);
            }

         
            m_macMeas.DecimatedUpperLimitLine.CopyTo(m_upperLimitMaskArray, 0);
            UpdateLimitMaskTraces();

            #endregion

            if (m_macMeas.LinkType == RadioDevice.BTS)
            {
                m_maskLevel = m_macMeas.BTSOffPowerLimit;
            }
            else
            {
                m_maskLevel = m_macMeas.UEOffPowerLimit;
            }
        }

        private void CopyArray(ArraySegmentEx<float> src, int start, int length, ref ArraySegmentEx<float> dst)
        {
            int validLength =  System.Math.Min(length, src.Length - start);
            if (dst.Length != validLength)
            {
                dst.Resize(validLength);
            }
            for (int i = 0; i < validLength; i++)
            {
                dst[i] = src[start + i];
            }
        }

        public void DoAverage()
        {
            // convert m_iqMagSqr to m_iqDbm
            if (m_iqDbm.Length != m_acqPoints.Value)
            {
                m_iqDbm.Resize(m_acqPoints.Value);
            }
            ConvertWattToDBm(m_iqMagSqr, ref m_iqDbm);

            if (m_iqDbmRaw.Length != m_acqPoints.Value)
            {
                m_iqDbmRaw.Resize(m_acqPoints.Value);
            }
            ConvertWattToDBm(m_iqMagSqrRaw, ref m_iqDbmRaw);

            m_rfEnvelopeTraceScpi.Value = ListValueUtil.GetSAListValue(m_iqDbm);
            m_rawIqDataScpi.Value = ListValueUtil.CopyAndGetSAListValue(m_rawData, m_iqRawDataCopy);
            m_rfEnvTraceLength.Value = m_rfEnvelopeTraceScpi.Value.Length;

            bool needToInitialize = this.NeedToInitializeMaxMinHold() || m_needToInitMaxMin;
            // Copy iqdbm to m_maxHoldIqDbm
            UpdateMaxMinHoldTrace(m_iqDbmRaw, needToInitialize);
            if (m_needToInitMaxMin)
            {
                m_needToInitMaxMin = false;
            }

            DoYAutoScale();
        }

        public void DoLimitChecking(bool useNewRegionLimits)
        {
            double[] slotStartTimeArray = m_slotStartTimeArray;
            IEnumParameter triggerSourceNum = m_data["TriggerSource"] as IEnumParameter;
            RadioDevice radioDevice = (m_data["Radio Device"] as IEnumParameter<RadioDevice>).Value;

            double m_displayStart = slotStartTimeArray[m_displayStartSlot];
            LteBWType linkType;
            for (int i = 0; i < 20; i++)
            {
                slotStartTimeArray[i] = slotStartTimeArray[i] - m_displayStart + this.m_displayMarginTime;
            }
            CalcBurstResult();

            // calculate slot time and power (AVG, start and stop time) results
            CalcSlotResult();

            m_slotWidthTrace.Value = new SAListValue<double>(m_slotWidthArrayForDisplay);
            m_slotAvgPwrTrace.Value = new SAListValue<double>(m_slotAvgPwrArrayForDisplay);
            m_subframeWidthTrace.Value = new SAListValue<double>(m_subframeWidthTimeArrayForDisplay);
            m_subframeAvgPwrTrace.Value = new SAListValue<double>(m_subframePowerArrayForDisplay);

            // ----- For SCPI results -----
            linkType = (LteBWType)m_data.SafeGet<IEnumParameter>("ModeLTEPresetToStandardState").Value;
            if (linkType == LteBWType.ListMode) // When running list mode
            {
                m_slotWidthScpi.Value = new SAListValue<double>(m_slotWidthTimeArray);
                m_slotAvgPwrScpi.Value = new SAListValue<double>(m_slotPowerArray);
                m_subframeWidthScpi.Value = new SAListValue<double>(m_subframeWidthTimeArray);
                m_subframeAvgPwrScpi.Value = new SAListValue<double>(m_subframePowerArray);
                return;  // In list mode the whole arrays are returned
            }
           
            // Otherwise restrict the slot results to 20 entries and the subframe results to 10 entries.
            double[] array20Width = new double[20];
            if (m_slotWidthTimeArray.Length > 20)
            {
                for (int i = 0; i < array20Width.Length; i++)
                {
                    array20Width[i] = m_slotWidthTimeArray[i];
                }
                m_slotWidthScpi.Value = new SAListValue<double>(array20Width);
            }
            else
            {
                m_slotWidthScpi.Value = new SAListValue<double>(m_slotWidthTimeArray);
            }

             double[] array20Pwr = new double[20];
             if (m_slotPowerArray.Length > 20)
             {
                 for (int i = 0; i < array20Pwr.Length; i++)
                 {
                     array20Pwr[i] = m_slotPowerArray[i];
                 }
                 m_slotAvgPwrScpi.Value = new SAListValue<double>(array20Pwr);
             }
             else
             {
                 m_slotAvgPwrScpi.Value = new SAListValue<double>(m_slotPowerArray);
             }
                       
             double[] array10Width = new double[10];
             if (m_subframeWidthTimeArray.Length > 10)
             {
                 for (int i = 0; i < array10Width.Length; i++)
                 {
                     array10Width[i] = m_subframeWidthTimeArray[i];
                 }
                 m_subframeWidthScpi.Value = new SAListValue<double>(array10Width);
             }
             else
             {
                 m_subframeWidthScpi.Value = new SAListValue<double>(m_subframeWidthTimeArray);
             }

             double[] array10Pwr = new double[10];
             if (m_subframePowerArray.Length > 10)
             {
                 for (int i = 0; i < array10Pwr.Length; i++)
                 {
                     array10Pwr[i] = m_subframePowerArray[i];
                 }
                 m_subframeAvgPwrScpi.Value = new SAListValue<double>(array10Pwr);
             }
             else
             {
                 m_subframeAvgPwrScpi.Value = new SAListValue<double>(m_subframePowerArray);
             }
        }

        public void InitializeMaxMinHoldTrace()
        {
            m_needToInitMaxMin = true;
        }

        private bool NeedToInitializeMaxMinHold()
        {
            bool need = false;
            if (m_burstFound)
            {
                if ((m_averageState.Value && m_averageCounter.Value < 2)
                 || (!m_contMode && (!m_averageState.Value)))
                {
                    need = true;
                }
            }
            return need;
        }

        private void CalcBurstResult()
        {
            int start = -1, end = -1;
            int curSlot;
            int aheadSlot;
            int nextSlot;

            RadioDevice radioDevice = (m_data["Radio Device"] as IEnumParameter<RadioDevice>).Value;
            LteBWType linkType = (LteBWType)m_data.SafeGet<IEnumParameter>("ModeLTEPresetToStandardState").Value;
            bool isSingleAntennalistMode = (radioDevice == RadioDevice.UE) && (linkType == LteBWType.ListMode);
            // This method references the previous slot state.
            int slotLength = isSingleAntennalistMode ? 20 : 20;
            for (int i = m_displayStartSlot; i < m_displayStartSlot + m_displaySlotNum; i++)
            {
                //To find first (leftmost) burst start
                if (start == -1)
                {
                    curSlot = i % slotLength;
                    aheadSlot = (curSlot == 0) ? slotLength - 1 : curSlot - 1;
                    if (m_slotStateArray[aheadSlot] == false && m_slotStateArray[curSlot] == true)
                    {
                        start = i;
                    }
                }

                // To find last (rightmost) burst stop
                if ((start != -1) && (end == -1))
                {
                    curSlot = i % slotLength;
                    nextSlot = (curSlot == (slotLength - 1)) ? 0 : curSlot + 1;
                    if (m_slotStateArray[curSlot] == true && m_slotStateArray[nextSlot] == false)
                    {
                        end = i;
                    }
                }
            }

            if ((0 <= start) && (0 <= end))
            {
                if (end >= start)
                {
                    m_burstWidthTime.Value = m_slotStartTimeArray[end % slotLength] + m_slotWidthTimeArray[end % slotLength] - m_slotStartTimeArray[start % slotLength];
                    m_burstStartTime.Value = m_slotStartTimeArray[start % slotLength] + TRACE_SHIFT_TIME;
                    m_burstStopTime.Value = m_slotStartTimeArray[end % slotLength] + m_slotWidthTimeArray[end % slotLength] + TRACE_SHIFT_TIME;
                }
                else
                {
                    m_burstWidthTime.Value = Double.NaN;
                    m_burstStartTime.Value = Double.NaN;
                    m_burstStopTime.Value = Double.NaN;
                }
            }
            else
            {
                m_burstWidthTime.Value = Double.NaN;
                m_burstStartTime.Value = Double.NaN;
                m_burstStopTime.Value = Double.NaN;
            }
        }

        private void CalcSlotResult()
        {
            //------ For Slot / Subframe ----------
            int startSubframe = m_displayStartSlot % 2;
            int startSubframeIndex = (m_displayStartSlot)/2 + startSubframe;
            int subframeNum = (m_displaySlotNum - startSubframe)/2;
            int index =0;

            RadioDevice radioDevice = (m_data["Radio Device"] as IEnumParameter<RadioDevice>).Value;
            LteBWType linkType = (LteBWType)m_data.SafeGet<IEnumParameter>("ModeLTEPresetToStandardState").Value;
            bool isSingleAntennalistMode = (radioDevice == RadioDevice.UE) && (linkType == LteBWType.ListMode);
            
            if (((m_macMeas.PrachAndSrsSelection == PvTTddLte.PrachPreambleFormat.Format0) && 
                ((radioDevice == RadioDevice.UE)&&(linkType != LteBWType.ListMode))) ||
                radioDevice == RadioDevice.BTS)
            {
                Utilities.AllocateArray(ref m_subframePowerArrayForDisplay, subframeNum);
                Utilities.AllocateArray(ref m_subframeWidthTimeArrayForDisplay, subframeNum);

                for (int i = startSubframeIndex; i < startSubframeIndex + subframeNum; i++)
                {
                    m_subframePowerArrayForDisplay[index] = m_subframePowerArray[i % 10];
                    m_subframeWidthTimeArrayForDisplay[index] = m_subframeWidthTimeArray[i % 10];
                    index++;
                }
            }
            // ---- ends -----


            m_climitsFail = false;
            m_rampUpTimeFail = false;
            m_rampDownTimeFail = false;
            m_offPowerFail = false;

            double iqMax = 0.0;
            iqMax = m_iqDbm[0];

            int slotNumber = isSingleAntennalistMode ? 20 : 20;
            m_numOfSlotsInTrace.Value = m_numOfSlotsFound;
            if (!isSingleAntennalistMode || m_macMeas.PrachAndSrsSelection == PvTTddLte.PrachPreambleFormat.Format0)
            {
                //SAlist to register the slot array
                Utilities.AllocateArray(ref m_slotIndexArrayForDisplay, m_numOfSlotsInTrace.Value);
                Utilities.AllocateArray(ref m_slotAvgPwrArrayForDisplay, m_numOfSlotsInTrace.Value);
                Utilities.AllocateArray(ref m_slotWidthArrayForDisplay, m_numOfSlotsInTrace.Value);

                int slotNumInTrace = 0;
                for (int i = m_displayStartSlot; i < m_displayStartSlot + m_displaySlotNum; i++)
                {
                    if (m_slotStateArray[i % slotNumber])
                    {
                        m_slotIndexArrayForDisplay[slotNumInTrace] = i % slotNumber;
                        m_slotWidthArrayForDisplay[slotNumInTrace] = this.m_slotWidthTimeArray[i % slotNumber];
                        m_slotAvgPwrArrayForDisplay[slotNumInTrace] = m_slotPowerArray[i % slotNumber];
                        slotNumInTrace++;
                    }
                }

                for (int i = 0; i < m_numOfSlotsInTrace.Value; i++)
                {
                    this.m_slotIndexTrace[i].Value = m_slotIndexArrayForDisplay[i];
                }
            }
            //---------------------------

            for (int i = 0; i < m_acqPoints.Value; i++)
            {
                double iqArrayValue = m_iqDbm[i];
                if (iqMax < iqArrayValue)
                {
                    iqMax = iqArrayValue;
                }
            }

            #region  Up down limit checking

            IEnumParameter linkTypeDet = m_data["DemodLTELinkType"] as IEnumParameter;
           IBooleanParameter m_autoTimingAdjust = m_data["PvT_AutoTimingAdjust"] as IBooleanParameter;
            // BTS link with auto timing adjust disabled: check against the BTS transient period
            if ( m_autoTimingAdjust!=null&&m_autoTimingAdjust.Value == false && (LteLinkType)linkTypeDet.Value == LteLinkType.BS)
            {
                if (!Double.IsNaN(m_rampUpTime.Value) && (m_rampUpTime.Value) > (double)(m_data["PvT_BTSTransientPeriod"] as IDoubleParameter).Value)
                {
                    m_climitsFail = true;
                    m_rampUpTimeFail = true;
                }
                if (!Double.IsNaN(m_rampDownTime.Value) && (m_rampDownTime.Value) > (double)(m_data["PvT_BTSTransientPeriod"] as IDoubleParameter).Value)
                {
                    m_climitsFail = true;
                    m_rampDownTimeFail = true;
                }
            }
            // Otherwise check against the maximum ramp up and ramp down times
            else
            {
                if (!Double.IsNaN(m_rampUpTime.Value) && (m_rampUpTime.Value) > (double)(m_data["PvT_MaxRampUpTime"] as IDoubleParameter).Value)
                {
                    m_climitsFail = true;
                    m_rampUpTimeFail = true;
                }
                if (!Double.IsNaN(m_rampDownTime.Value) && (m_rampDownTime.Value) > (double)(m_data["PvT_MaxRampDownTime"] as IDoubleParameter).Value)
                {
                    m_climitsFail = true;
                    m_rampDownTimeFail = true;
                }
            }
            #endregion

            if (!Double.IsNaN(m_offPower.Value) && m_offPower.Value > this.m_maskLevel)
            {
                m_climitsFail = true;
                m_offPowerFail = true;
            }

            // if information for limit checking is not sufficient, it's fail
            if ((m_climitsFail == false) && (m_burstFound == false))
            {
                m_climitsFail = true;
            }
            
            //This value is for the auto limit mask and span
            (BriroDor.Utils.DicUtil.SafeBind(m_data, "PVT_MaxPwrInLastAcqOrAutoAtten", typeof(IAmplitudeParameter)) as IAmplitudeParameter).Value = iqMax + 10.0;//adding 10dB


        }

        private void UpdateLimitMaskTraces()
        {
            m_upperLimitMaskTrace.Value = ListValueUtil.GetSAListValue(m_upperLimitMaskArray);
            m_lowerLimitMaskTrace.Value = ListValueUtil.GetSAListValue(m_lowerLimitMaskArray);
        }

        /// <summary>
        /// Index1 means the measurement results coordinated within the 'Index1' group
        /// which are returned by the MEAS, FETCH and READ commands.
        /// The result parameters are read directly into a preallocated array.
        /// </summary>
        private double[] GetScpiIndex1Result()
        {
            m_readResultsIndex1Array[0] = m_sampleInterval.Value;     //[s]
            m_readResultsIndex1Array[1] = m_acqPoints.Value;          //[points]
            m_readResultsIndex1Array[2] = m_meanPower.Value;          //[dbm]
            m_readResultsIndex1Array[3] = m_burstWidthTime.Value;     //[s]
            m_readResultsIndex1Array[4] = m_triggerDiffTime.Value;    //[s]
            m_readResultsIndex1Array[5] = m_rampUpTime.Value;         //[s]
            m_readResultsIndex1Array[6] = m_rampDownTime.Value;       //[s]
            m_readResultsIndex1Array[7] = m_offPower.Value;           //[dbm]
            m_readResultsIndex1Array[8] = m_maxPower.Value;           //[dbm]
            m_readResultsIndex1Array[9] = m_minPower.Value;           //[dbm]
            m_readResultsIndex1Array[10] = m_actualSampleInterval.Value;//[s]
            m_readResultsIndex1Array[11] = m_actualAcqPoints.Value;   //[points]
            m_readResultsIndex1Array[12] = m_offPowerAfter.Value;     //[dBm]
            m_readResultsIndex1Array[13] = m_meanPowerSecond.Value;   //[dBm]
            m_readResultsIndex1Array[14] = m_offPowerTime.Value;   //[s]
            return m_readResultsIndex1Array;
        }

        private void GetMacResultArray(double[] arrayFromMac, ref double[] arrayLocal)
        {
            if (arrayLocal == null || arrayLocal.Length != arrayFromMac.Length)
            {
                arrayLocal = (double[])arrayFromMac.Clone();
                return;
            }
            Array.Copy(arrayFromMac, arrayLocal, arrayFromMac.Length);
        }

        private void GetMacResultArray(int[] arrayFromMac, ref int[] arrayLocal)
        {
            if (arrayLocal == null || arrayLocal.Length != arrayFromMac.Length)
            {
                arrayLocal = (int[])arrayFromMac.Clone();
                return;
            }
            Array.Copy(arrayFromMac, arrayLocal, arrayFromMac.Length);
        }

        private void GetMacResultArray(bool[] arrayFromMac, ref bool[] arrayLocal)
        {
            if (arrayLocal == null || arrayLocal.Length != arrayFromMac.Length)
            {
                arrayLocal = (bool[])arrayFromMac.Clone();
                return;
            }
            Array.Copy(arrayFromMac, arrayLocal, arrayFromMac.Length);
        }

        private double GetExtGainValue()
        {
            if (m_extGainValueSelection != null)
            {
                if (ExtGain.User == (ExtGain)m_extGainValueSelection.Value)
                {
                    // User
                    if (m_extGainPreamp == null)
                    {
                        return 0.0;
                    }
                    return m_extGainPreamp.Value;
                }
                else if (ExtGain.Bts == (ExtGain)m_extGainValueSelection.Value)
                {
                    if (m_extGainBts == null)
                    {
                        return 0.0;
                    }
                    return m_extGainBts.Value;
                }
                else
                {
                    if (m_extGainMs == null)
                    {
                        return 0.0;
                    }
                    return m_extGainMs.Value;
                }
            }
            else
            {
                return 0.0;
            }
        }

        private void DoYAutoScale()
        {

            if (m_averageState.Value)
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

        /// <summary>
        /// Converts linear power values to dBm.
        /// </summary>
        /// <param name="input"></param>
        /// <param name="output"></param>
        private void ConvertWattToDBm(ArraySegmentEx<float> input, ref ArraySegmentEx<float> output)
        {
            if (output.Length != input.Length)
            {
                output.Resize(input.Length);
            }
            double vsqToDbm = BriroDor.Utils.IoUtils.GetVoltsSqToDbmForInput();
            for (int i = 0; i < input.Length; i++)
            {
                if (input[i] < Single.Epsilon)
                {
                    input[i] = Single.Epsilon; // to make sure not log(0) = -inf value
                }
                output[i] = (float)(10.0*Math.Log10(input[i]) + vsqToDbm);
            }
        }

        private void UpdateMaxMinHoldTrace(ArraySegmentEx<float> input, bool initialize)
        {
            if (m_maxHoldState.Value)
            {
                if (this.m_maxHoldIqDbm == null || m_maxHoldIqDbm.Length != input.Length)
                {
                    this.m_maxHoldIqDbm.Resize(input.Length);
                    input.CopyTo(m_maxHoldIqDbm, 0);
                }
                else
                {
                    if (initialize)
                    {
                        input.CopyTo(m_maxHoldIqDbm, 0);
                    }
                }
            }
            if (m_minHoldState.Value)
            {
                if (this.m_minHoldIqDbm == null || m_minHoldIqDbm.Length != input.Length)
                {
                    this.m_minHoldIqDbm.Resize(input.Length);
                    input.CopyTo(m_minHoldIqDbm, 0);
                }
                else
                {
                    if (initialize)
                    {
                        input.CopyTo(m_minHoldIqDbm, 0);
                    }
                }
            }

            if (m_maxHoldState.Value || m_minHoldState.Value)
            {
                if (!initialize)
                {
                    for (int i = 0; i < input.Length; i++)
                    {
                        if (m_maxHoldState.Value)
                        {
                            if (m_maxHoldIqDbm[i] < input[i])
                            {
                                m_maxHoldIqDbm[i] = input[i];
                            }
                        }
                        if (m_minHoldState.Value)
                        {
                    		if (m_minHoldIqDbm[i] > input[i] || m_minHoldIqDbm[i] < -200)
                            {
                                m_minHoldIqDbm[i] = input[i];
                            }
                        }
                    }
                }
                if (m_maxHoldState.Value)
                {
                    m_maxHoldTraceScpi.Value = ListValueUtil.GetSAListValue(m_maxHoldIqDbm);
                }
                if (m_minHoldState.Value)
                {
                    m_minHoldTraceScpi.Value = ListValueUtil.GetSAListValue(m_minHoldIqDbm);
                }
            }
        }
    }
}
