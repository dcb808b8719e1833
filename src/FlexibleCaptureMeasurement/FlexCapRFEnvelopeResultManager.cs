/*
 * Keeps the RF envelope trace of a flexible capture, its max-hold and min-hold traces, and the
 * highest and lowest points of the latest trace. A caller passes raw I/Q arrays with a pair count,
 * sample interval and information bandwidth to UpdateRFEnvelopeTraceData. That method resizes the
 * three trace buffers while holding the lock, then fills them through ProcesstRawIQData. The hold
 * traces are seeded from the current trace on the first frame after construction, an empty frame,
 * a disable or a reset call, and accumulate after that. The lock object is exposed as
 * ResultManagerSync, and every update, disable and reset call sets ResultsUpdated.
 */
using System;
using System.Collections.Generic;
using BriroDor.Measurements;
using BriroDor.Types;
using Agilent.Common.MemoryManager;
using BriroDor.Data;
using BriroDor.Measurements.Common;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
    {
    public class FlexCapRFEnvelopeResultManager
        {

        // storage objects
        // data dictionary
        IDataDictionary m_data;
        /// <summary>
        /// The constructor supplies these buffers, and this class resizes and writes them in place,
        /// so the holder of the same objects sees the new contents.
        /// </summary>
        private ArraySegmentEx<float> m_RfEnvelopeTrace;
        private ArraySegmentEx<float> m_RfEnvelopeMaxHoldTrace;
        private ArraySegmentEx<float> m_RfEnvelopeMinHoldTrace;

        /// <summary>
        /// True means the next processed frame copies the trace into the hold trace instead of
        /// comparing. It starts true so the first frame seeds the hold trace.
        /// </summary>
        private bool m_RfEnvelopeMaxHoldReset = true;
        private bool m_RfEnvelopeMinHoldReset = true;

        // local variables
        private object m_LockResultManager = new object();
        private int m_IQPairNumber;
        private double m_ActualSampleInterval;
        private double m_ActualInfoBandWidth;
        private bool m_ResultsUpdated;
        private bool m_Enabled;

        /// <summary>
        /// Sentinel starting values, so any finite sample replaces them. After a frame with zero
        /// pairs they stay at these extremes.
        /// </summary>
        private double m_MaxDbmValue = double.MinValue;
        private int m_MaxValueXAxis;
        private double m_MinDbmValue = double.MaxValue;
        private int m_MinValueXAxis;

        private ITimeParameter m_ActualSampleIntervalParam;
        private IEnumParameter m_BasicIQMeasTypeParam;

        public object ResultManagerSync
            {
            get { return m_LockResultManager; }
            }
        public bool Enabled
            {
            get { return m_Enabled; }
            set { m_Enabled = value; }
            }
        public bool ResultsUpdated
            {
            get { return m_ResultsUpdated; }
            set { m_ResultsUpdated = value; }
            }
        public double MaxValue
            {
            get { return m_MaxDbmValue; }
            }

        public int MaxValueXAxis
            {
            get { return m_MaxValueXAxis; }
            }
        public double MinValue
            {
            get { return m_MinDbmValue; }
            }

        public int MinValueXAxis
            {
            get { return m_MinValueXAxis; }
            }

        public int NumOfIQPairs
            {
            get { return m_IQPairNumber; }
            }

        public ArraySegmentEx<float> MaxHoldTrace
            {
            get { return m_RfEnvelopeMaxHoldTrace; }
            }

        public ArraySegmentEx<float> MinHoldTrace
            {
            get { return m_RfEnvelopeMinHoldTrace; }
            }

        public ArraySegmentEx<float> RFEnvelopeTrace
            {
            get { return m_RfEnvelopeTrace; }
            }
        public double ActualSampleInterval
            {
            get { return m_ActualSampleInterval; }
            }

        public double ActualInfoBw
            {
            get { return m_ActualInfoBandWidth; }
            }

        /// <summary>
        /// Constructor
        /// </summary>
        public FlexCapRFEnvelopeResultManager(IDataDictionary data, ArraySegmentEx<float> rfEnvelopeTrace, ArraySegmentEx<float> rfEnvelopeMaxHoldTrace, ArraySegmentEx<float> rfEnvelopeMinHoldTrace)
            {
            this.m_data = data;

            // Both parameters are fetched once. The sample interval parameter is written on each
            // update and disable so the data dictionary mirrors the stored value.
            m_ActualSampleIntervalParam = this.m_data.SafeGet<ITimeParameter>("Basic IQ Data Rf Envelope Actual Sample Interval");
            m_BasicIQMeasTypeParam = this.m_data.SafeGet<IEnumParameter>("Basic IQ Data Measurement Type");

            m_RfEnvelopeTrace = rfEnvelopeTrace;
            m_RfEnvelopeMaxHoldTrace = rfEnvelopeMaxHoldTrace;
            m_RfEnvelopeMinHoldTrace = rfEnvelopeMinHoldTrace;
            }

        /// <summary>
        /// Update flex capture rf envelope trace
        /// </summary>
        public void UpdateRFEnvelopeTraceData(float[] iq_I_Amp, float[] iq_Q_Phase, double numIQPair, double sampleInterval, double infoBW)
            {
            lock (ResultManagerSync)
                {
                // A NaN pair count is treated as no capture: sizes and values go to zero and both
                // hold flags are set so the next valid frame reseeds. Max and min are not cleared
                // here, but ProcesstRawIQData resets them and its loop runs zero times, leaving
                // the sentinels.
                if (Double.IsNaN(numIQPair))
                    {
                    m_IQPairNumber = 0;
                    m_ActualSampleInterval = 0;
                    m_ActualSampleIntervalParam.Value = 0;
                    m_ActualInfoBandWidth = 0;
                    m_RfEnvelopeTrace.Resize(0);
                    m_RfEnvelopeMaxHoldTrace.Resize(0);
                    m_RfEnvelopeMinHoldTrace.Resize(0);
                    m_RfEnvelopeMaxHoldReset = true;
                    m_RfEnvelopeMinHoldReset = true;
                    }
                else
                    {
                    // The cast truncates, so 1000.7 pairs becomes 1000. The assert checks the
                    // 20000 limit in debug builds only.
                    m_IQPairNumber = (int)numIQPair;
                    AssertUtil.DebugAssert("SequenceAnalyzer", numIQPair <= 20000);
                    m_ActualSampleInterval = sampleInterval;
                    m_ActualSampleIntervalParam.Value = sampleInterval;
                    m_ActualInfoBandWidth = infoBW;
                    // The buffers are resized before processing because the loop indexes 0 to
                    // m_IQPairNumber-1. Both input arrays must hold at least that many elements.
                    m_RfEnvelopeTrace.Resize(m_IQPairNumber);
                    m_RfEnvelopeMaxHoldTrace.Resize(m_IQPairNumber);
                    m_RfEnvelopeMinHoldTrace.Resize(m_IQPairNumber);
                    }

                // Runs while the lock is still held, so holders of ResultManagerSync never see a
                // half-filled trace.
                ProcesstRawIQData(iq_I_Amp, iq_Q_Phase);

                // Results are ready.
                m_ResultsUpdated = true;
                }
            }

        /// <summary>
        /// Clears the same state as the NaN branch. It also resets the extreme values and their
        /// positions directly, because no processing pass follows to do it.
        /// </summary>
        public void DisableRFEnvelopRawData()
            {
            lock (ResultManagerSync)
                {
                //clear IQ Paire
                m_IQPairNumber = 0;
                m_RfEnvelopeTrace.Resize(0);
                m_RfEnvelopeMaxHoldTrace.Resize(0);
                m_RfEnvelopeMinHoldTrace.Resize(0);
                m_ActualSampleInterval = 0;
                m_ActualInfoBandWidth = 0;
                m_ActualSampleIntervalParam.Value = 0;
                m_MaxDbmValue = double.MinValue;
                m_MaxValueXAxis = 0;
                m_MinDbmValue = double.MaxValue;
                m_MinValueXAxis = 0;
                m_RfEnvelopeMaxHoldReset = true;
                m_RfEnvelopeMinHoldReset = true;
                m_ResultsUpdated = true;
                }
            }

        private void ProcesstRawIQData(float[] iq_I_Amp, float[] iq_Q_Phase)
            {
            // Reset so the reported extremes describe only this frame, not earlier ones.
            m_MaxDbmValue = double.MinValue;
            m_MaxValueXAxis = 0;
            m_MinDbmValue = double.MaxValue;
            m_MinValueXAxis = 0;

            double power = Double.NaN;

            double voltsSqToDbmForInput = IoUtils.GetVoltsSqToDbmForInput();
            IBooleanParameter pMaxHoldState = m_data.SafeGet<IBooleanParameter>("RF Env MaxHoldState");
            IBooleanParameter pMinHoldState = m_data.SafeGet<IBooleanParameter>("RF Env MinHoldState");

            IDoubleParameter lSeqActFreq = m_data.SafeGet<IDoubleParameter>("List Seq Active Frequency");
            double impedance = m_data.SafeGet<IImpedanceParameter>("Impedance").Value;
            // Converts the 50 ohm based dBm value to the set impedance. For example, 75 ohm gives
            // 10*log10(1.5), about 1.76 dB, and 50 ohm gives 0.
            double impedanceCorrection = 10 * Math.Log10(impedance / 50.0);

            // Read once per frame, so one type applies to every sample in the frame.
            ListSequencerBasicIQDataMeasType measType = (ListSequencerBasicIQDataMeasType)m_BasicIQMeasTypeParam.Value;
            for (int i = 0; i < m_IQPairNumber; i++)
                {
                if (measType == ListSequencerBasicIQDataMeasType.RfEnvelope)
                    {
                    double termI = iq_I_Amp[i];
                    double termQ = iq_Q_Phase[i];

                    power = termI * termI + termQ * termQ;
                    m_RfEnvelopeTrace[i] = (float)(10 * Math.Log10(power) + voltsSqToDbmForInput + impedanceCorrection);
                    }
                else
                    {
                   m_RfEnvelopeTrace[i] = iq_I_Amp[i];
                    }

                // Max and min values should always be track, even when measurement isn't running.
                // See Trace Slice Measurement for details
                if (m_RfEnvelopeTrace[i] > m_MaxDbmValue)
                    {
                    // The strict comparison keeps the earliest index when several samples share
                    // the peak.
                    m_MaxDbmValue = m_RfEnvelopeTrace[i];
                    m_MaxValueXAxis = i;
                    }
                if (m_RfEnvelopeTrace[i] < m_MinDbmValue)
                    {
                    // Likewise, ties keep the first index of the lowest value.
                    m_MinDbmValue = m_RfEnvelopeTrace[i];
                    m_MinValueXAxis = i;
                    }

                /////////////////////////////////// update MaxHold trace ///////////////////////////////////
                if (pMaxHoldState.Value == true)
                    {
                    // On reset the value is copied rather than compared, so values left from an
                    // earlier frame or an earlier trace length are dropped.
                    if (m_RfEnvelopeMaxHoldReset == true)
                        {
                        m_RfEnvelopeMaxHoldTrace[i] = m_RfEnvelopeTrace[i];
                        }
                    else if (m_RfEnvelopeMaxHoldTrace[i] < m_RfEnvelopeTrace[i])
                        {
                        m_RfEnvelopeMaxHoldTrace[i] = m_RfEnvelopeTrace[i];
                        }
                    }

                /////////////////////////////////// update MinHold trace ///////////////////////////////////
                if (pMinHoldState.Value == true)
                    {
                    // Mirrors the max-hold logic with the comparison reversed.
                    if (m_RfEnvelopeMinHoldReset == true)
                        {
                        m_RfEnvelopeMinHoldTrace[i] = m_RfEnvelopeTrace[i];
                        }
                    else if (m_RfEnvelopeMinHoldTrace[i] > m_RfEnvelopeTrace[i])
                        {
                        m_RfEnvelopeMinHoldTrace[i] = m_RfEnvelopeTrace[i];
                        }
                    }
                }

            /////////////////////////////////// reset flags ///////////////////////////////////
            if (pMaxHoldState.Value == true)
                m_RfEnvelopeMaxHoldReset = false;
            // As with max hold just above, the flag is cleared only while hold is on. A hold that
            // is off keeps its flag set, so switching it on later starts from a fresh copy.
            if (pMinHoldState.Value == true)
                m_RfEnvelopeMinHoldReset = false;
            }

        /// <summary>
        /// Sets the reseed flag only if max hold is currently on. The hold trace itself changes at
        /// the next update, but ResultsUpdated is set now.
        /// </summary>
        public void ResetMaxHoldTrace()
            {
            IBooleanParameter IPMaxHoldState = m_data.SafeGet<IBooleanParameter>("RF Env MaxHoldState");
            if (IPMaxHoldState.Value == true)
                m_RfEnvelopeMaxHoldReset = true;
            m_ResultsUpdated = true;
            }

        /// <summary>
        /// Mirror of ResetMaxHoldTrace for the min-hold trace and its state parameter.
        /// </summary>
        public void ResetMinHoldTrace()
            {
            IBooleanParameter IPMinHoldState = m_data.SafeGet<IBooleanParameter>("RF Env MinHoldState");
            if (IPMinHoldState.Value == true)
                m_RfEnvelopeMinHoldReset = true;
            m_ResultsUpdated = true;
            }

        }
    }
