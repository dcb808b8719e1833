using System;
using System.Collections.Generic;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using BriroDor.Utils;
using BriroDor.Vsa.Interfaces;
using Agilent.Common.MemoryManager;
using BriroDor.Dsp;
using System.ComponentModel;


namespace BriroDor.Measurements.TxPower
{
    using TxPower = BriroDor.MAC.TxPower;
    /// <summary>
    /// This class gets the MAC results and fills them in data dictionary
    /// </summary>
    public class ResultsGenerator
    {
        #region Private Fields

        /// <summary>
        /// max acq point to allocate memory for buffers
        /// </summary>
        private int m_MaxAcqPoints = 1000000;

        /// <summary>
        /// Array manager object to allocate memory for buffers
        /// </summary>
        ArrayManager<float> m_ArrayManagerFloat;
        /// <summary>
        /// Array manager object to allocate memory for buffers
        /// </summary>
        ArrayManager<double> m_ArrayManagerDouble;

        /// <summary>
        /// tx power macro measurement object
        /// </summary>
        private TxPower m_MacMeas;

        /// <summary>
        /// Data dictionary to set results
        /// </summary>
        private IDataDictionary m_data;

        /// <summary>
        /// raw IQ data trace
        /// </summary>
        private SAListParameter<float> m_RawIQDataTrace;

        /// <summary>
        /// rf env data trace
        /// </summary>
        private SAListParameter<float> m_RfEnvelopeTrace;


        /// <summary>
        /// Max trace (MaxHoldTrace of RF Envelope)
        /// </summary>
        private SAListParameter<float> m_MaxTrace;

        /// <summary>
        /// Min trace (MinHoldTrace of RF Envelope)
        /// </summary>
        private SAListParameter<float> m_MinTrace;

        /// <summary>
        /// Length of RfEnvelope trace
        /// </summary>
        private IIntParameter m_RfEnvTraceLength;

        /// <summary>
        /// average power
        /// </summary>
        private IAmplitudeParameter m_OutputPwr;

        /// <summary>
        /// current power
        /// </summary>
        private IAmplitudeParameter m_CurrentOutputPwr;

        /// <summary>
        /// Full burst width
        /// </summary>
        private ITimeParameter m_FullBurstWidth;

        /// <summary>
        /// measured burst width
        /// </summary>
        private ITimeParameter m_MeasuredBurstWidth;

        /// <summary>
        /// burst width on the UI
        /// </summary>
        private ITimeParameter m_BurstWidthUI;

        /// <summary>
        /// measured burst start time
        /// </summary>
        private ITimeParameter m_MeasuredBurstStartTime;

        /// <summary>
        /// measured burst stop time
        /// </summary>
        private ITimeParameter m_MeasuredBurstStopTime;

        /// <summary>
        /// Threshold above consecutive point
        /// </summary>
        private IIntParameter m_AboveThresholdPts;

        /// <summary>
        /// Burst consecutive points
        /// </summary>
        private IIntParameter m_MeasuredBurstPts;

        /// <summary>
        /// Single timeslot consecutive points
        /// </summary>
        private IIntParameter m_SingleTSPts;

        /// <summary>
        /// Absolute threshold level value
        /// </summary>
        private IAmplitudeParameter m_ThresholdLevel;

        /// <summary>
        /// Threshold type-absolute/relative
        /// </summary>
        private IEnumParameter m_ThresholdType;

        /// <summary>
        /// absolute amplitude threshold 
        /// </summary>
        private IAmplitudeParameter m_AbsAmpThreshold;

        /// <summary>
        /// relative amlitude threshold
        /// </summary>
        private IRelativeAmplitudeParameter m_RelAmpThreshold;

        /// <summary>
        /// current max point in the acq
        /// </summary>
        private IAmplitudeParameter m_CurrentMaxPoint;

        /// <summary>
        /// current min point in the acq
        /// </summary>
        private IAmplitudeParameter m_CurrentMinPoint;

        /// <summary>
        /// toggle the Y axis reference level 
        /// </summary>
        private IBooleanParameter m_DoYAutoScale_RfEnv;


        /// <summary>
        /// Center Frequency
        /// </summary>
        private IFrequencyParameter m_CenterFrequency;

        /// <summary>
        /// acq points used by the measurement
        /// </summary>
        private IIntParameter m_AcqPoints;

        /// <summary>
        /// sweep time or capture time used by the measurement
        /// </summary>
        private ITimeParameter m_Actual_SweepTime;

        /// <summary>
        /// IFbw actually used by the measurement
        /// </summary>
        private IFrequencyParameter m_IFBw;

        /// <summary>
        /// Sample Interval
        /// </summary>
        private ITimeParameter m_SampleInterval;

        /// <summary>
        /// Start Time of the acquisition
        /// </summary>
        private ITimeParameter m_StartTime;

        /// <summary>
        /// Stop Time of the acquisition
        /// </summary>
        private ITimeParameter m_StopTime;


        /// <summary>
        /// peak to mean ratio
        /// </summary>
        private IAmplitudeParameter m_PeakToMean;

        /// <summary>
        /// Type of measurement method
        /// </summary>
        private IEnumParameter m_MeasMethod;

        /// <summary>
        /// auto or manually enter the burst width
        /// </summary>
        private IBooleanParameter m_BurstWidthAutoMan;

        /// <summary>
        /// Average Type
        /// </summary>
        private IEnumParameter m_AverageType;

        /// <summary>
        /// average mode off/exponential higher than counter
        /// </summary>
        private IExpRepeatParameter m_averageMode;

        /// <summary>
        /// average state on or off
        /// </summary>
        private IBooleanParameter m_averageState;

        /// <summary>
        /// number of averages
        /// </summary>
        private IIntParameter m_averageNumber;

        /// <summary>
        /// average counter
        /// </summary>
        private IIntParameter m_averageCounter;

        /// <summary>
        /// max hold state
        /// </summary>
        private IBooleanParameter m_MaxHoldState;

        /// <summary>
        /// Min hold state
        /// </summary>
        private IBooleanParameter m_MinHoldState;

        /// <summary>
        /// average IQ_dBm values for average display
        /// </summary>
        private ArraySegmentEx<float> m_IQ_dBm_Avg = new ArraySegmentEx<float>();

        /// <summary>
        /// average IQ_magsqr values for average display
        /// </summary>
        private ArraySegmentEx<float> m_IQ_MagSqr_Avg = new ArraySegmentEx<float>();

        /// <summary>
        /// Max hold IQ dBm values for max hold display
        /// </summary>
        private ArraySegmentEx<float> m_MaxHold_IQ_dBm = new ArraySegmentEx<float>();

        /// <summary>
        /// Min hold IQ dBm values for min hold display
        /// </summary>
        private ArraySegmentEx<float> m_MinHold_IQ_dBm = new ArraySegmentEx<float>();

        /// <summary>
        /// Calculated current IQ_dBm values after macro measurement 
        /// </summary>
        private ArraySegmentEx<float> m_IQ_dBm = new ArraySegmentEx<float>();

        /// <summary>
        /// Calculated current IQ_MagSqr values after macro measurement
        /// </summary>
        private ArraySegmentEx<float> m_IQ_MagSqr = new ArraySegmentEx<float>();

        /// <summary>
        /// lock object for min max traces
        /// </summary>
        object m_MinMaxHoldLock = new object();

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the index 1 with output result string
        /// </summary>
        public double[] ScpiIndex1Results
        {
            get
            {
                return GetScpiIndex1Result();
            }
        }


        /// <summary>
        /// Gets the points used to acquire the data
        /// </summary>
        public IIntParameter AcqPoints
        {
            get
            {
                return m_AcqPoints;
            }
        }

        /// <summary>
        /// Gets the sweep time
        /// </summary>
        public ITimeParameter Actual_SweepTime
        {
            get { return m_Actual_SweepTime; }
        }

        /// <summary>
        /// Gets the IFBW used
        /// </summary>
        public IFrequencyParameter IFBw
        {
            get { return m_IFBw; }
        }

        /// <summary>
        /// Gets the sample interval
        /// </summary>
        public ITimeParameter SampleInterval
        {
            get { return m_SampleInterval; }
        }

        /// <summary>
        /// Gets the start time
        /// </summary>
        public ITimeParameter StartTime
        {
            get { return m_StartTime; }
        }

        /// <summary>
        /// Gets the stop time
        /// </summary>
        public ITimeParameter StopTime
        {
            get { return m_StopTime; }
        }

        /// <summary>
        /// Gets the current min point in trace
        /// </summary>
        public IAmplitudeParameter CurrentMinPoint
        {
            get { return m_CurrentMinPoint; }
        }

        /// <summary>
        /// Gets the current max point in trace
        /// </summary>
        public IAmplitudeParameter CurrentMaxPoint
        {
            get { return m_CurrentMaxPoint; }
        }

        /// <summary>
        /// gets the root mean square output power measured 
        /// </summary>
        public IAmplitudeParameter OutputPwr
        {
            get { return m_OutputPwr; }
        }

        /// <summary>
        /// Gets the ratio of the instantaneous signal power to the time average power
        /// ratio between peak power min power using peak to mean power
        /// </summary>
        public IAmplitudeParameter PeakToMean
        {
            get { return m_PeakToMean; }
        }

        /// <summary>
        /// Gets the measured burst points
        /// </summary>
        public double MeasuredBurstPoints
        {
            get { return m_MacMeas.MeasuredBurstPoints; }
        }

        /// <summary>
        /// Gets the Measured burst width
        /// </summary>
        public double MeasuredBurstWidth
        {
            get { return m_MacMeas.MeasuredBurstWidth; }
        }

        /// <summary>
        /// Gets the full burst width
        /// </summary>
        public double FullBurstWidth
        {
            get { return m_MacMeas.FullBurstWidth; }
        }


        /// <summary>
        /// Gets averaged IQ in dBm values
        /// </summary>
        public ArraySegmentEx<float> IQ_dBm_Avg
        {
            get { return m_IQ_dBm_Avg; }
        }

        /// <summary>
        /// Gets Max hold trace
        /// </summary>
        public ArraySegmentEx<float> MaxHoldTrace
        {
            get { return m_MaxHold_IQ_dBm; }
        }

        /// <summary>
        /// Gets Min hold trace
        /// </summary>
        public ArraySegmentEx<float> MinHoldTrace
        {
            get { return m_MinHold_IQ_dBm; }
        }


        #endregion

        #region Public Constructor

        /// <summary>
        ///  Constructor
        /// </summary>
        /// <param name="macMeas"> Tx power macro measurement object</param>
        /// <param name="data">Data Dictionary to set results</param>
        /// <param name="maxAcqPoints"> Acquisition points based on VU</param>
        public ResultsGenerator(TxPower macMeas, IDataDictionary data, int maxAcqPoints, ArrayManager<float> arrayManagerFloat, ArrayManager<double> arrayManagerDouble)
        {
            m_MacMeas = macMeas;
            m_data = data;
            m_MaxAcqPoints = maxAcqPoints;
            m_ArrayManagerFloat = arrayManagerFloat;
            m_ArrayManagerDouble = arrayManagerDouble;

            Initialize();
            //don't acquire memory here but at prepareResources
        }

        /// <summary>
        /// Assign the results to the local variables
        /// </summary>
        private void Initialize()
        {
            m_RawIQDataTrace = m_data.SafeGet<SAListParameter<float>>("TXP_RawIQDataTrace");
            m_RfEnvelopeTrace = m_data.SafeGet<SAListParameter<float>>("TXP_RfEnvelopeTrace");
            m_MaxTrace = m_data.SafeGet<SAListParameter<float>>("TXP_MaxHoldTrace");
            m_MinTrace = m_data.SafeGet<SAListParameter<float>>("TXP_MinHoldTrace");
            m_MaxHoldState = (IBooleanParameter)m_data["TXP_MaxHoldState"];
            m_MinHoldState = (IBooleanParameter)m_data["TXP_MinHoldState"];

            m_RfEnvTraceLength = (IIntParameter)m_data["TXP_RfEnvTraceLength"];
            m_CenterFrequency = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
            m_AcqPoints = (IIntParameter)m_data["TXP_ActualAcqPoints"];
            m_Actual_SweepTime = (ITimeParameter)m_data["TXP_Used_CaptureTime"];
            m_IFBw = (IFrequencyParameter)m_data["TXP_InfoBw"];
            m_SampleInterval = (ITimeParameter)m_data["TXP_SampleInterval"];
            m_StartTime = (ITimeParameter)m_data["Start Frequency"];
            m_StopTime = (ITimeParameter)m_data["Stop Frequency"];

            m_MeasMethod = (IEnumParameter)m_data["TXP_MeasMethod"];
            m_BurstWidthAutoMan = (IBooleanParameter)m_data["TXP_BurstWidthAuto"];
            m_OutputPwr = (IAmplitudeParameter)m_data["TXP_OutputPwr"];
            m_BurstWidthUI = (ITimeParameter)m_data["TXP_BurstWidth"];
            m_ThresholdType = (IEnumParameter)m_data["TXP_ThresholdType"];
            m_ThresholdLevel = (IAmplitudeParameter)m_data["TXP_ThresholdLevel"];

            m_CurrentOutputPwr = (IAmplitudeParameter)m_data["TXP_CurrentOutputPwr"];
            m_CurrentMaxPoint = (IAmplitudeParameter)m_data["TXP_CurrentMaxPoint"];
            m_CurrentMinPoint = (IAmplitudeParameter)m_data["TXP_CurrentMinPoint"];
            m_FullBurstWidth = (ITimeParameter)m_data["TXP_FullBurstWidth"];
            m_MeasuredBurstWidth = (ITimeParameter)m_data["TXP_MeasuredBurstWidth"];
            m_MeasuredBurstStartTime = (ITimeParameter)m_data["TXP_BurstStartTime"];
            m_MeasuredBurstStopTime = (ITimeParameter)m_data["TXP_BurstStopTime"];
            m_AboveThresholdPts = (IIntParameter)m_data["TXP_AboveThresholdPts"];
            m_MeasuredBurstPts = (IIntParameter)m_data["TXP_MeasuredBurstPts"];


            m_AbsAmpThreshold = (IAmplitudeParameter)m_data["TXP_AbsAmpThreshold"];
            m_RelAmpThreshold = (IRelativeAmplitudeParameter)m_data["TXP_RelAmpThreshold"];

            m_SingleTSPts = (IIntParameter)m_data["TXP_SingleTimeSlotPts"];
            m_PeakToMean = (IAmplitudeParameter)m_data["TXP_PeakToMean"];
            m_DoYAutoScale_RfEnv = (IBooleanParameter)m_data["TXP_DoYAutoScale_RfEnv"];

            m_AverageType = (IEnumParameter)m_data["Average Type Txp"];
            m_averageMode = (IExpRepeatParameter)m_data["Average Mode"];
            m_averageNumber = (IIntParameter)m_data["Average Number"];
            m_averageState = (IBooleanParameter)m_data["Average State"];
            m_averageCounter = (IIntParameter)m_data["Average Counter"];

        }

        #endregion

        #region Public Methods

        /// <summary>
        /// allocate memory for arrays once for all measurements
        /// </summary>
        public void PrepareResources()
        {
            // Each buffer reserves full capacity once and is then shrunk to zero, so later Resize
            // calls within that capacity reuse the same memory instead of allocating per
            // acquisition.
            m_ArrayManagerFloat.AllocSegment(m_IQ_dBm_Avg, m_MaxAcqPoints).Resize(0);
            m_ArrayManagerFloat.AllocSegment(m_IQ_MagSqr_Avg, m_MaxAcqPoints).Resize(0);
            m_ArrayManagerFloat.AllocSegment(m_MaxHold_IQ_dBm, m_MaxAcqPoints).Resize(0);
            m_ArrayManagerFloat.AllocSegment(m_MinHold_IQ_dBm, m_MaxAcqPoints).Resize(0);
            m_ArrayManagerFloat.AllocSegment(m_IQ_dBm, m_MaxAcqPoints).Resize(0);
            m_ArrayManagerFloat.AllocSegment(m_IQ_MagSqr, m_MaxAcqPoints).Resize(0);
        }

        /// <summary>
        /// dealloacte memory 
        /// </summary>
        public void ReleaseResources()
        {
        }

        /// <summary>
        /// reset other traces
        /// </summary>
        public void ResetMaxMinTrace()
        {
            //Added for fix F1794:$16072: TXP output fails when Max Hold is turned Off and On.
            m_IQ_dBm.Resize(0);
            // Emptying the hold buffers makes the length check in UpdateMaxMinHoldTrace reseed
            // them from the next trace, so an old hold history is never carried into a new run.
            m_IQ_dBm_Avg.Resize(0);
            m_MaxHold_IQ_dBm.Resize(0);
            m_MinHold_IQ_dBm.Resize(0);
            //End of Fix
        }

        /// <summary>
        /// This method gets the macro measurement results and sets them in data dictionary
        /// </summary>
        public void GetMacResults()
        {
            // The stop time field is filled with the acquisition time, so the time axis runs from
            // the start time over the full capture. The start and stop fields are looked up under
            // the frequency keys.
            m_AcqPoints.Value = m_MacMeas.Actual_AcquisitionPoints;
            m_Actual_SweepTime.Value = m_MacMeas.Actual_AcquisitionTime;
            m_StopTime.Value = m_MacMeas.Actual_AcquisitionTime;
            m_SampleInterval.Value = m_MacMeas.Actual_SampleInterval;
            m_CurrentOutputPwr.Value = m_MacMeas.CurrentOutputPwr_Averaged;
            m_CurrentMaxPoint.Value = m_MacMeas.CurrentMaxValueInTrace;
            m_CurrentMinPoint.Value = m_MacMeas.CurrentMinValueInTrace;
            (m_data["TXP_MaxPwrInLastAcqOrAutoAtten"] as IAmplitudeParameter).Value = m_CurrentMaxPoint.Value;
            m_FullBurstWidth.Value = m_MacMeas.FullBurstWidth;
            m_MeasuredBurstWidth.Value = m_MacMeas.MeasuredBurstWidth;

            //Schmoo Fix
            if ((MeasMethod)m_MeasMethod.Value == MeasMethod.MeasBwidth && m_BurstWidthAutoMan.Value == true)
            {
                m_BurstWidthUI.Value = m_MacMeas.MeasuredBurstWidth;
            }
            m_MeasuredBurstStartTime.Value = m_MacMeas.MeasuredBurstStartTime;
            m_MeasuredBurstStopTime.Value = m_MacMeas.MeasuredBurstStopTime;
            m_AboveThresholdPts.Value = m_MacMeas.AboveThresholdPts;
            m_MeasuredBurstPts.Value = m_MacMeas.MeasuredBurstPoints;
            m_SingleTSPts.Value = m_MacMeas.SingleTimeSlotPts;

        }

        /// <summary>
        /// calculates the traces and sets the traces on UI
        /// </summary>
        public void Go()
        {
            // Every working buffer is resized to the acquisition count. PrepareResources must have
            // run first, and the length must not exceed m_MaxAcqPoints, the capacity allocated
            // there.
            int length = m_AcqPoints.Value;
            m_IQ_dBm.Resize(length);
            m_IQ_MagSqr.Resize(length);
            m_IQ_dBm_Avg.Resize(length);
            m_IQ_MagSqr_Avg.Resize(length);
            // The current dB trace is copied before averaging, so the averaging steps below read a
            // stable copy and not the macro measurement's own buffer.
            m_MacMeas.IQ_Data_MagSqrLog.CopyTo(m_IQ_dBm, 0, 0, length);

            // only update the IQ_MagSqr_Avg variable when the average state is ON and average type is RMS
            if (m_averageState.Value)
            {
                AverageTypeTxp type = (AverageTypeTxp)m_AverageType.Value;
                if (type == AverageTypeTxp.Rms)
                {
                    // MagSqr is refreshed only for RMS averaging; for other types m_IQ_MagSqr
                    // keeps stale or unfilled data, which is fine because only the RMS branch
                    // reads it.
                    m_MacMeas.IQ_Data_MagSqr.CopyTo(m_IQ_MagSqr);
                }
            }
            //STEP 1 : Calculate the IQ_dBm_Avg traces based on average type and the counter
            double currPower = 0.0;
            double outPutPower = 0.0;
            if (m_averageState.Value)
            {
                switch ((AverageTypeTxp)m_AverageType.Value)
                {
                    case AverageTypeTxp.Rms:
                        // A counter below 2 means this is the first acquisition of the average
                        // run, so the current trace seeds the average instead of being blended
                        // with leftover data.
                        if (m_averageCounter.Value < 2)
                        {
                            m_IQ_MagSqr.CopyTo(m_IQ_MagSqr_Avg);
                        }
                        else
                        {
                            //user enters linear value
                            MathUtilities.VectorAverage(m_IQ_MagSqr, m_IQ_MagSqr_Avg, (int)m_averageCounter.Value, MathUtilities.VectorAverageType.ExponentialAvg);

                        }
                        // convert to dBm once - performance
                        ConvertWattToDBm(m_IQ_MagSqr_Avg, m_IQ_dBm_Avg);

                        // Output power follows the same rule as the trace: it goes to linear, is
                        // averaged with the running value, and comes back to dBm, so the scalar
                        // and trace results use one averaging domain.
                        currPower = ConvertDbmToWatt(m_CurrentOutputPwr.Value);
                        outPutPower = ConvertDbmToWatt(m_OutputPwr.Value);
                        outPutPower = Averaging.DoAverage(currPower, outPutPower, (int)m_averageCounter.Value, Averaging.AverageType.Scalar);
                        m_OutputPwr.Value = ConvertWattToDBm(outPutPower); //Convert back to dBm

                        break;

                    case AverageTypeTxp.Log:
                        if (m_averageCounter.Value < 2)
                        {
                            m_IQ_dBm.CopyTo(m_IQ_dBm_Avg);
                        }
                        else
                        {
                            //no conversions required - Log Vector average IQ_dBm directly using expAverage object.
                            MathUtilities.VectorAverage(m_IQ_dBm, m_IQ_dBm_Avg, (int)m_averageCounter.Value, MathUtilities.VectorAverageType.ExponentialAvg);

                            //currentPower and avgpower are in dBm. No conversion required.
                        }
                        // Log averaging blends the dBm values directly, so the result is the mean
                        // of the dB readings. For 10 dBm and 20 dBm this gives 15 dBm, not the
                        // roughly 17.4 dBm of an RMS average.
                        m_OutputPwr.Value = Averaging.DoAverage(m_CurrentOutputPwr.Value, m_OutputPwr.Value, (int)m_averageCounter.Value, Averaging.AverageType.Scalar); //Log average
                        break;
                    case AverageTypeTxp.Maximum:
                        // Maximum and Minimum have no first-acquisition seeding here, so they
                        // depend on VectorAverage and DoAverage to handle the counter and the
                        // existing contents of m_IQ_dBm_Avg.
                        MathUtilities.VectorAverage(m_IQ_dBm, m_IQ_dBm_Avg, (int)m_averageCounter.Value,
                                                    MathUtilities.VectorAverageType.Maximum);
                        m_OutputPwr.Value = Averaging.DoAverage(m_CurrentOutputPwr.Value, m_OutputPwr.Value,
                                                                (int)m_averageCounter.Value,
                                                                Averaging.AverageType.Maximum); //Maximum average
                        break;
                    case AverageTypeTxp.Minimum:
                        MathUtilities.VectorAverage(m_IQ_dBm, m_IQ_dBm_Avg, (int)m_averageCounter.Value,
                                                    MathUtilities.VectorAverageType.Minimum);
                        m_OutputPwr.Value = Averaging.DoAverage(m_CurrentOutputPwr.Value, m_OutputPwr.Value,
                                                                (int)m_averageCounter.Value,
                                                                Averaging.AverageType.Minimum); //Minimum average
                        break;
                    // Any other average type leaves both the averaged trace and OutputPwr as they
                    // were from the previous acquisition, except that the trace was resized above.
                    default:
                        break;
                }
            }
            else // average state off
            {
                // With averaging off, the displayed trace and output power are just the current
                // acquisition.
                m_IQ_dBm.CopyTo(m_IQ_dBm_Avg);
                m_OutputPwr.Value = m_CurrentOutputPwr.Value;
            }
            /*
             * <call the pwr.calc after average>
             * This will update the output power or current power based on
             * average type and counter--stateless design depends on the
             * macro measurement output always being currpower.
             */

            m_PeakToMean.Value = m_CurrentMaxPoint.Value - m_OutputPwr.Value;

            m_RawIQDataTrace.Value = m_MacMeas.IQ_Data_Volts.GetSAListValue();
            m_RfEnvelopeTrace.Value = m_IQ_dBm_Avg.GetSAListValue();
            m_RfEnvTraceLength.Value = m_RfEnvelopeTrace.Value.Length;


            if (m_MaxHoldState.Value || m_MinHoldState.Value)
            {
                // Hold traces are fed the raw current trace, not the averaged one, so max and min
                // hold follow single acquisitions regardless of the average type.
                UpdateMaxMinHoldTrace(m_IQ_dBm);   // calculate the max and min hold traces
                
            }
            SetYAutoScale();
        }

        /// <summary>
        /// This method gets the macro measurement results and sets them in data dictionary
        /// by filling with invalid values suitable for each parameter.
        /// </summary>
        public void FillWithInvalidValues()
        {
            int length = m_AcqPoints.Value;
            m_IQ_dBm.Resize(length);
            m_IQ_MagSqr.Resize(length);
            m_IQ_dBm_Avg.Resize(length);
            m_IQ_MagSqr_Avg.Resize(length);

            // -999 marks invalid points in every buffer, including MagSqr, where it is not a real
            // linear power.
            m_IQ_dBm.Fill(-999f);
            m_IQ_MagSqr.Fill(-999f);
            m_IQ_dBm_Avg.Fill(-999f);
            m_IQ_MagSqr_Avg.Fill(-999f);

            m_OutputPwr.Value = -999;  
            m_CurrentOutputPwr.Value = -999;
            // Peak-to-mean is reported as 0 rather than the gap between two invalid values.
            m_PeakToMean.Value = 0;
            m_CurrentMaxPoint.Value = -999;
            m_CurrentMinPoint.Value = -999;
            m_FullBurstWidth.Value = m_FullBurstWidth.DefaultValue;
            m_MeasuredBurstWidth.Value = m_MeasuredBurstWidth.DefaultValue;
            m_BurstWidthUI.Value = m_BurstWidthUI.DefaultValue;
            m_MeasuredBurstStartTime.Value = m_MeasuredBurstStartTime.DefaultValue;
            m_MeasuredBurstStopTime.Value = m_MeasuredBurstStopTime.DefaultValue;
            m_AboveThresholdPts.Value = 0;
            m_MeasuredBurstPts.Value = m_MeasuredBurstPts.DefaultValue;
            m_SingleTSPts.Value = m_SingleTSPts.DefaultValue;

            m_RawIQDataTrace.Value = new SAListValue<float>(new float[length * 2]);
            m_RfEnvelopeTrace.Value = m_IQ_dBm_Avg.GetSAListValue();
            m_RfEnvTraceLength.Value = m_RfEnvelopeTrace.Value.Length;


            if (m_MaxHoldState.Value || m_MinHoldState.Value)
            {
                UpdateMaxMinHoldTrace(m_IQ_dBm);   // calculate the max and min hold traces

            }

        }

        /// <summary>
        /// Gets the Index 1 result as an array
        /// This array contains
        ///  0...Sample interval
        ///  1...CurrentOutputPower
        ///  2...OutputPower
        ///  3...Acquisition points
        ///  4...AbsThreshold
        ///  5...Points in threshold, depending on the measurement method
        ///  6...Current max point
        ///  7...Current min point
        ///  8...Full burst width
        ///  9...Measured burst width
        ///  10..Measured burst points
        /// </summary>
        /// <returns>Index 1 result array</returns>
        private double[] GetScpiIndex1Result()
        {
            double pointsInThreshold = 0.0;
            // The point count returned depends on the method: burst points for the burst-width
            // method, above-threshold points for method 0, and single-timeslot points otherwise.
            if ((MeasMethod)m_MeasMethod.Value == MeasMethod.MeasBwidth)
            {
                pointsInThreshold = m_MeasuredBurstPts.Value;
            }
            else if ((int)(MeasMethod)m_MeasMethod.Value == 0)
            {
                pointsInThreshold = m_AboveThresholdPts.Value;
            }
            else
            {
                pointsInThreshold = m_SingleTSPts.Value;
            }


            // The order of this array is the index-1 result layout listed in the summary;
            // reordering it changes what each position returns.
            double[] index1Result = new double[]
                                        {
                                            m_SampleInterval.Value,
                                            m_CurrentOutputPwr.Value,
                                            m_OutputPwr.Value,
                                            m_AcqPoints.Value,
                                            m_AbsAmpThreshold.Value,
                                            pointsInThreshold,
                                            m_CurrentMaxPoint.Value,
                                            m_CurrentMinPoint.Value,
                                            m_FullBurstWidth.Value,
                                            m_MeasuredBurstWidth.Value,
                                            m_MeasuredBurstPts.Value,
                                            
                                        };
            return index1Result;
        }



        /// <summary>
        /// Gets the minimum and max value from an array
        /// </summary>
        /// <param name="length">Number of points in the trace</param>
        private void GetMinMaxOfTrace(int length)
        {
            // These starting values assume the trace stays between -1e6 and 1e6 dBm; an empty
            // trace reports min 1e6 and max -1e6.
            double minVal = 1000000;
            double maxVal = -1000000;
            for (int i = 0; i < length; i++)
            {
                if (m_IQ_dBm_Avg[i] < minVal) minVal = m_IQ_dBm_Avg[i];
                if (m_IQ_dBm_Avg[i] > maxVal) maxVal = m_IQ_dBm_Avg[i];
            }
            m_CurrentMinPoint.Value = minVal;
            m_CurrentMaxPoint.Value = maxVal;
        }
                   

        /// <summary>
        /// set Y auto scale only for the first average or when average is OFF
        /// </summary>
        private void SetYAutoScale()
        {
            if (!m_averageState.Value)
            {
                m_DoYAutoScale_RfEnv.Value = true;
                return;
            }

            // The Y axis auto-scales only on the first averaged acquisition, so later averages
            // keep a steady scale while the trace settles.
            if (m_averageCounter.Value < 2) 
            {
                m_DoYAutoScale_RfEnv.Value = true;
                return;
            }

            // set the y auto scale false for the rest.
            m_DoYAutoScale_RfEnv.Value = false;
        }


        /// <summary>
        /// find the peak sample index in the trace
        /// </summary>
        /// <param name="input">input array</param>
        /// <returns>index of the largest sample</returns>
        private int FindPeakIndex(double[] input)
        {
            int length = input.Length;
            double maxVal = double.MinValue;
            int maxInd = 0;

            for (int i = 0; i < length; i++)
            {
                // Strict greater-than keeps the first index when several points tie at the peak;
                // an empty input returns 0.
                if (input[i] > maxVal)
                {
                    maxVal = input[i];
                    maxInd = i;
                }
            }

            return maxInd;

        }

        /// <summary>
        /// converts an array of Watt values to dBm values
        /// </summary>
        /// <param name="input">Input values in Watt</param>
        /// <param name="output">Converted values in dBm</param>
        private void ConvertWattToDBm(ArraySegmentEx<float> input, ArraySegmentEx<float> output)
        {
            // The offset is fetched on each call; it converts volts squared into dBm for the
            // current input path. A value of 1 gives an offset of 0 dB from the log term.
            double VoltsSqToDbm = IoUtils.GetVoltsSqToDbmForInput();
            for (int j = 0; j < input.Length; j++)
            {
                output[j] = (float)(10 * ((double)Math.Log10(input[j])) + VoltsSqToDbm);
            }
        }

        /// <summary>
        /// converts an input to dBm value
        /// </summary>
        /// <param name="input">Input value to convert in Watt</param>
        /// <returns>Converted value in dBm</returns>
        private double ConvertWattToDBm(double input)
        {
            double output = 0.0;
            double VoltsSqToDbm = IoUtils.GetVoltsSqToDbmForInput();
            output = 10 * ((double)Math.Log10(input)) + VoltsSqToDbm;
            return output;
        }

        /// <summary>
        /// Calculates the max and min hold traces
        /// </summary>
        /// <param name="input">current trace in dBm</param>
        private void UpdateMaxMinHoldTrace(ArraySegmentEx<float> input)
        {
            if (m_MaxHoldState.Value)
            {
                // A hold trace is reseeded from the current trace when its length no longer
                // matches the acquisition or its first point holds -999.999, so a changed point
                // count never indexes past the old buffer. For max hold the -999 fill used for
                // invalid results does not match this marker, so it is treated as real data.
                if (m_MaxHold_IQ_dBm.Length != input.Length || m_MaxHold_IQ_dBm[0] == -999.999f)
                {
                    m_MaxHold_IQ_dBm.Resize(input.Length);
                    input.CopyTo(m_MaxHold_IQ_dBm);
                }
            }
            if (m_MinHoldState.Value)
            {

                // Same reseed rule as max hold, except that the -999 invalid fill also reseeds;
                // reseeding copies the current trace, so on that
                // pass the compare loop below leaves every point unchanged.
                if (m_MinHold_IQ_dBm.Length != input.Length || m_MinHold_IQ_dBm[0] == -999.999f || m_MinHold_IQ_dBm[0] == -999f)
                {
                    m_MinHold_IQ_dBm.Resize(input.Length);
                    input.CopyTo(m_MinHold_IQ_dBm);
                }
            }

            if ((m_MaxHoldState.Value == true) || (m_MinHoldState.Value == true))
            {
               
                // One pass updates both holds; max keeps the larger value per point and min keeps
                // the smaller.
                for (int i = 0; i < input.Length; i++)
                {
                    if (m_MaxHoldState.Value == true)
                    {
                        if (m_MaxHold_IQ_dBm == null)
                        {
                            break;
                        }
                        if (m_MaxHold_IQ_dBm[i] < input[i])
                        {
                            m_MaxHold_IQ_dBm[i] = input[i];
                        }

                    }
                    if (m_MinHoldState.Value == true)
                    {
                        if (m_MinHold_IQ_dBm == null)
                        {
                            break;
                        }
                        if (m_MinHold_IQ_dBm[i] > input[i])
                        {
                            m_MinHold_IQ_dBm[i] = input[i];
                        }
                    }
                }
                if (m_MaxHoldState.Value == true)
                {
                    m_MaxTrace.Value = m_MaxHold_IQ_dBm.GetSAListValue();
                }
                if (m_MinHoldState.Value == true)
                {
                    m_MinTrace.Value = m_MinHold_IQ_dBm.GetSAListValue();
                }
            }
            
        }

        /// <summary>
        /// converts an input to  Watt value
        /// </summary>
        /// <param name="input">Input value to convert in dBm</param>
        /// <returns>Converted value in Watt</returns>
        private double ConvertDbmToWatt(double input)
        {
            double output = 0.0;
            double VoltsSqToDbm = IoUtils.GetVoltsSqToDbmForInput();
            // This is the inverse of ConvertWattToDBm, using the same offset, so a round trip
            // returns the original dBm value.
            output = Math.Pow(10, (input - VoltsSqToDbm) / 10);
            return output;
        }

        
        #endregion


    }//end of ResultsGenerator




}
