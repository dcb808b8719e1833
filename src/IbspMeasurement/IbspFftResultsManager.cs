/*
 * Copies each IbspFFT MAC result into the measurement's data-dictionary parameters and list
 * traces. PrepareResources must run first: it reserves native float and double segments from the
 * supplied array managers and resets every trace to a placeholder. GetResultsOnMacComplete then
 * refreshes the spectrum, band powers, envelope, the two-entry result trace array and raw IQ. It
 * finally turns the MAC's peak envelope power into DetectedPeakPowerLevelRFBurstRel, which the Y
 * auto-scale dep infos read and which can retune an RF-burst-relative trigger.
 * GetResultsOnMacNewData refreshes only band powers and scalar results.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using BriroDor.Data;
using Keysight.SA.Data;
using Agilent.SAPhysics;
using BriroDor.Utils;
using BriroDor.MAC;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Misc;
using Agilent.Common.MemoryManager;
using BriroDor.Vsa;
using Keysight.NativeMemory.Arrays;
using BriroDor.Instrument.Shared.Utils;

namespace BriroDor.Measurements.IbspMeasurement
{
    public class IbspFftResultsManager
    {
        /// <summary>
        /// Capacity of both band-power segments; MAC band powers fill it from the front and unused
        /// slots are padded with NaN.
        /// </summary>
        private const int m_MaxBandPowersPoints = 79;

        private IDataDictionary m_data;
        private BriroDor.MAC.IbspFFT m_mac;
        private IMessageService m_messageService;

        // Data object
        private IAmplitudeParameter m_TxRefPower;
        private IRelativeAmplitudeParameter m_Pos500kHzTxPower;
        private IRelativeAmplitudeParameter m_Neg500kHzTxPower;
        private IFrequencyParameter m_BandPowersStartFreq;
        private IFrequencyParameter m_BandPowersStopFreq;
        private IIntParameter m_TxRefIndex;
        private IFrequencyParameter m_displayCF;
        private IFrequencyParameter m_DisplaySpan;
        private IDoubleParameter m_StartFreq;
        private IDoubleParameter m_DeltaFreq;
        private IIntParameter m_FftPoints;
        private IDoubleParameter m_SampleInterval;
        private IIntParameter m_envelopePoints;
        private ITimeParameter m_DisplayTime;
        private IIntParameter m_CurrentBurst;
        private ITimeParameter m_GuardStartTime;
        private ITimeParameter m_FftStopTime;
        private ITimeParameter m_GuardPosition;
        private ITimeParameter m_TimeOffset;
        private ITimeParameter m_MeasTime;
        private IIntParameter m_setPointCounter;
        private IDoubleParameter m_detectedPeakPower;
        private IAmplitudeParameter m_MaxRFEnvPower;
        private ArrayManager<float> m_ArrayManagerFloat;
        private ArrayManager<double> m_ArrayManagerDouble;

        // Trace array
        private SAListParameterArray<float> m_traceArray;

        // SA List trace
        private SAListParameter<float> m_FftSpectumTrace;
        private SAListParameter<float> m_RfEnvelopeTrace;
        private SAListParameter<double> m_BandPowers;
        private SAListParameter<float> m_IqRawDataTrace;
        private SAListParameter<float> m_EDRSyncFound;

        /// <summary>
        /// Exposes the CurrentBurst parameter, which this class looks up but never writes.
        /// </summary>
        public IIntParameter CurrentBurst
        {
            get
            {
                return m_CurrentBurst;
            }
        }

        // Native Memory
        private int m_MaxAcqPoints = IoUtils.MaxIQPoints;

        /// <summary>
        /// Each working segment is paired with a _Copy segment below, and the two are passed
        /// together to ListValueUtil.CopyAndGetSAListValue. Both have no storage until
        /// PrepareResources allocates it.
        /// </summary>
        private ArraySegmentEx<float> m_IQ_Data_dBm = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_FFT_Data_dBm = new ArraySegmentEx<float>();
        private ArraySegmentEx<double> m_BandPowersArray = new ArraySegmentEx<double>();

        private ArraySegmentEx<float> m_IQ_Data_dBm_Copy = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_FFT_Data_dBm_Copy = new ArraySegmentEx<float>();
        private ArraySegmentEx<double> m_BandPowers_Copy = new ArraySegmentEx<double>();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dd"></param>
        /// <param name="mac"></param>
        /// <param name="messageService"></param>
        public IbspFftResultsManager(IDataDictionary dd, BriroDor.MAC.IbspFFT mac, IMessageService messageService,
            ArrayManager<float> arrayMgrFloat, ArrayManager<double> arrayMgrDouble)
        {
            m_data = dd;
            m_mac = mac;
            m_messageService = messageService;
            m_ArrayManagerFloat = arrayMgrFloat;
            m_ArrayManagerDouble = arrayMgrDouble;

            InitializeDataObjects();
        }

        private void InitializeDataObjects()
        {
            // Each parameter is resolved once here, and later methods use only these cached
            // references.
            m_traceArray = (SAListParameterArray<float>)m_data.SafeGet("ResultTraceArray");

            m_BandPowers = (SAListParameter<double>)m_data["BandPowers"];
            m_TxRefPower = (IAmplitudeParameter)m_data["TxRefPower"];
            m_Pos500kHzTxPower = (IRelativeAmplitudeParameter)m_data["Pos500kHzTxPower"];
            m_Neg500kHzTxPower = (IRelativeAmplitudeParameter)m_data["Neg500kHzTxPower"];
            m_BandPowersStartFreq = (IFrequencyParameter)m_data["BandPowersStartFreq"];
            m_BandPowersStopFreq = (IFrequencyParameter)m_data["BandPowersStopFreq"];
            m_TxRefIndex = (IIntParameter)m_data["TxRefIndex"];
            m_displayCF = (IFrequencyParameter)m_data["DisplayCF"];
            m_DisplaySpan = (IFrequencyParameter)m_data["DisplaySpan"];
            m_StartFreq = (IDoubleParameter)m_data["Start Freq"];
            m_DeltaFreq = (IDoubleParameter)m_data["Delta Freq"];
            m_FftPoints = m_data.SafeGet<IIntParameter>("FftPoints");
            m_SampleInterval = m_data.SafeGet<IDoubleParameter>("SampleInterval");
            m_envelopePoints = m_data.SafeGet<IIntParameter>("EnvelopePoints");
            m_DisplayTime = m_data.SafeGet<ITimeParameter>("DisplayTime");
            m_CurrentBurst = m_data.SafeGet<IIntParameter>("CurrentBurst");
            m_GuardStartTime = m_data.SafeGet<ITimeParameter>("GuardStartTime");
            m_FftStopTime = m_data.SafeGet<ITimeParameter>("FftStopTime");
            m_GuardPosition = m_data.SafeGet<ITimeParameter>("GuardPosition");
            m_TimeOffset = m_data.SafeGet<ITimeParameter>("TimeOffset");
            m_MeasTime = m_data.SafeGet<ITimeParameter>("MeasTime");
            m_setPointCounter = m_data.SafeGet<IIntParameter>("Set Point Counter");
            m_detectedPeakPower = (IDoubleParameter)m_data.SafeGet("DetectedPeakPowerLevelRFBurstRel");
            m_MaxRFEnvPower = (IAmplitudeParameter)m_data.SafeGet("MaxRFEnvPower");

            m_FftSpectumTrace = m_data.SafeGet<SAListParameter<float>>("SpectrumTrace");
            m_RfEnvelopeTrace = m_data.SafeGet<SAListParameter<float>>("RfEnvelopeTrace");
            m_IqRawDataTrace = m_data.SafeGet<SAListParameter<float>>("IqRawDataTrace");
            m_EDRSyncFound = m_data.SafeGet<SAListParameter<float>>("EDRSyncFound");

        }

        /// <summary>
        /// Each segment is allocated at full capacity, m_MaxAcqPoints for IQ and FFT and 79 for
        /// band powers. Each is then resized to length 0, so the Get methods set the real lengths
        /// later.
        /// </summary>
        public void PrepareResources()
        {
            m_ArrayManagerFloat.AllocSegment(m_IQ_Data_dBm, m_MaxAcqPoints);
            m_IQ_Data_dBm.Resize(0);

            m_ArrayManagerFloat.AllocSegment(m_FFT_Data_dBm, m_MaxAcqPoints);
            m_FFT_Data_dBm.Resize(0);

            m_ArrayManagerDouble.AllocSegment(m_BandPowersArray, m_MaxBandPowersPoints);
            m_BandPowersArray.Resize(0);

            m_ArrayManagerFloat.AllocSegment(m_IQ_Data_dBm_Copy, m_MaxAcqPoints);
            m_IQ_Data_dBm_Copy.Resize(0);

            m_ArrayManagerFloat.AllocSegment(m_FFT_Data_dBm_Copy, m_MaxAcqPoints);
            m_FFT_Data_dBm_Copy.Resize(0);

            m_ArrayManagerDouble.AllocSegment(m_BandPowers_Copy, m_MaxBandPowersPoints);
            m_BandPowers_Copy.Resize(0);

            ClearTraces();
            ClearArraySegment();

        }

        /// <summary>
        /// Resets traces and sets every segment length to 0; it makes no call on the array
        /// managers.
        /// </summary>
        public void ReleaseResources()
        {
            ClearTraces();
            ClearArraySegment();
        }

        private void ClearArraySegment()
        {
            m_IQ_Data_dBm.Resize(0);
            m_FFT_Data_dBm.Resize(0);
            m_BandPowersArray.Resize(0);

            m_IQ_Data_dBm_Copy.Resize(0);
            m_FFT_Data_dBm_Copy.Resize(0);
            m_BandPowers_Copy.Resize(0);
        }

        /// <summary>
        /// Placeholders are one zero for spectrum and envelope, a single NaN band power and two
        /// -999 raw IQ values. The trace array is refreshed last so its two entries show them too.
        /// </summary>
        private void ClearTraces()
        {
            m_FftSpectumTrace.Value = new SAListValue<float>(new float[1]);
            m_RfEnvelopeTrace.Value = new SAListValue<float>(new float[1]);
            m_BandPowers.Value = new SAListValue<double>(new double[] { Double.NaN });
            m_IqRawDataTrace.Value = new SAListValue<float>(new float[] { -999f, -999f });

            GetTraceArray();
        }

        /// <summary>
        /// The sample interval is stored before GetIQData, which multiplies it by the envelope
        /// length. The trigger update runs last, once every trace is filled.
        /// </summary>
        public void GetResultsOnMacComplete()
        {
            // Update DD objects
            m_SampleInterval.Value = m_mac.FirstSample;
            GetFFTData();
            GetIBSperiousResults();
            GetIQData();
            // Runs after GetFFTData and GetIQData, so both entries hold the current values.
            GetTraceArray();
            GetRawData();
            // update ruling trigger level if necessary
            UpdateTriggerLevel();

        }

        /// <summary>
        /// Spectrum, envelope, raw IQ and the trigger level keep their last values; only band
        /// powers, scalar band results and the EDR sync list change.
        /// </summary>
        public void GetResultsOnMacNewData()
        {
            GetIBSperiousResults();
        }


        /// <summary>
        /// DisplayTime is sample interval times envelope sample count; for example, 1000 samples at
        /// 1e-6 s give 1e-3 s. The buffer is resized to that count before conversion, because the
        /// converter writes one output per input sample.
        /// </summary>
        private void GetIQData()
        {
            m_DisplayTime.Value = m_SampleInterval.Value * m_mac.RF_Envelope.Count;
            m_envelopePoints.Value = m_mac.RF_Envelope.Count;

            m_IQ_Data_dBm.Resize(m_mac.RF_Envelope.Count);
            ConvertMagSqrTodBm(m_mac.RF_Envelope, m_IQ_Data_dBm);

            m_RfEnvelopeTrace.Value = ListValueUtil.CopyAndGetSAListValue(m_IQ_Data_dBm, m_IQ_Data_dBm_Copy);

        }

        /// <summary>
        /// With no FFT data, nothing is updated and the previous spectrum and frequency parameters
        /// stay. For example, band powers from 100 to 102 MHz over 1000 points give a 2 MHz span, a
        /// 2 kHz step and a 101 MHz centre.
        /// </summary>
        private void GetFFTData()
        {
            if (m_mac.FftData_MagSqr != null)
            {

                double span = m_mac.BandPowersStopFreq - m_mac.BandPowersStartFreq;
                int numPoints = m_mac.FftData_MagSqr.Count;
                m_DisplaySpan.Value = span;
                // With zero points this division yields an infinity, or NaN when the span is also
                // zero, and that is what gets stored as the delta frequency.
                double dFreq = span / numPoints;
                var valueOfError = m_mac.BluetoothResult_ErrorStatus;


                m_DeltaFreq.Value = dFreq;
                m_StartFreq.Value = m_mac.BandPowersStartFreq;

                m_displayCF.Value = m_mac.BandPowersStartFreq + span / 2;

                m_FftPoints.Value = numPoints;

                if (numPoints > 0)
                {
                    m_FFT_Data_dBm.Resize(numPoints);
                }


                // A single point is handled like none: the buffer becomes one zero value instead
                // of a converted sample.
                if (numPoints > 1)
                {
                    ConvertMagSqrTodBm(m_mac.FftData_MagSqr, m_FFT_Data_dBm);
                }
                else
                {
                    m_FFT_Data_dBm.Resize(1);
                    m_FFT_Data_dBm.CopyFrom(new float[1]);
                }

                m_FftSpectumTrace.Value = ListValueUtil.CopyAndGetSAListValue(m_FFT_Data_dBm, m_FFT_Data_dBm_Copy);

            }
        }

        private void GetRawData()
        {
            m_IqRawDataTrace.Value = ListValueUtil.GetSAListValue(m_mac.IqRawData);

        }

        /// <summary>
        /// Slot 0 takes the RF envelope value and slot 1 the spectrum value.
        /// </summary>
        private void GetTraceArray()
        {
            m_traceArray[0].Value = m_RfEnvelopeTrace.Value;
            m_traceArray[1].Value = m_FftSpectumTrace.Value;


        }

        /// <summary>
        /// With band powers present, the segment takes its full 79-slot length and the MAC values
        /// fill the front; for 10 values, slots 10 to 78 are NaN. The copy relies on the MAC array
        /// holding no more than 79 entries. Without band powers the trace becomes a single NaN.
        /// </summary>
        private void GetIBSperiousResults()
        {
            if (m_mac.BandPowers != null)
            {
                m_BandPowersArray.Resize(m_MaxBandPowersPoints);
                for (int i = 0; i < m_mac.BandPowers.Length; i++)
                {
                    m_BandPowersArray[i] = m_mac.BandPowers[i];
                }

                // Upper bound is the buffer's full length, so every trailing slot becomes NaN.
                for (int j = m_mac.BandPowers.Length; j < m_BandPowersArray.Length; j++ )
                {
                    m_BandPowersArray[j] = Double.NaN;
                }

                m_BandPowers.Value = ListValueUtil.CopyAndGetSAListValue(m_BandPowersArray, m_BandPowers_Copy);

            }
            else
            {
                m_BandPowers.Value = new SAListValue<double>(new double[] { Double.NaN });
            }
            
            // These scalars are copied whether or not band powers were present.
            m_TxRefPower.Value = m_mac.TxRefPower;
            m_Pos500kHzTxPower.Value = m_mac.Pos500kHzTxPower;
            m_Neg500kHzTxPower.Value = m_mac.Neg500kHzTxPower;
            m_BandPowersStartFreq.Value = m_mac.BandPowersStartFreq;
            m_BandPowersStopFreq.Value = m_mac.BandPowersStopFreq;
            m_TxRefIndex.Value = m_mac.TxRefIndex;
            m_GuardStartTime.Value = m_mac.GuardIntervalStart;
            m_FftStopTime.Value = m_mac.BurstFallingEdge;
            m_GuardPosition.Value = m_mac.GuardPosition;
            m_TimeOffset.Value = m_mac.TimeOffset;
            m_MeasTime.Value = m_mac.MeasTime;

            

            m_EDRSyncFound.Value = ListValueUtil.GetSAListValue(m_mac.EDRSyncFound);

        }

        private double ComputeOmegaO()
        {
            return 0.0;
        }

        /// <summary>
        /// The MAC's linear peak is converted to dB and raised by 10; for example, 0.01 becomes -20
        /// + 10 = -10. Zero or below has no finite logarithm, so the method returns and the stored
        /// peak and trigger stay as they were.
        /// </summary>
        private void UpdateTriggerLevel()
        {
            // poll the current burst power
            if (m_mac.MaxRfEnvPower > 0)
            {
                m_MaxRFEnvPower.Value = 10 * Math.Log10(m_mac.MaxRfEnvPower) + 10.0;
            }
            else
            {
                return;
            }

            // update display and hardware if there's a change
            double curMaxRFEnvPwr = m_MaxRFEnvPower.Value;
            // Changes of 0.5 or less are ignored; for example, -10 against a stored -10.4 updates
            // neither the shared detected peak nor the hardware trigger.
            if (Math.Abs(curMaxRFEnvPwr - m_detectedPeakPower.Value) > 0.5)
            {
                m_detectedPeakPower.Value = curMaxRFEnvPwr;

                // update hardware too if this RF Burst trigger is in effect
                if (TriggerUtils.IsRfBurstRel(m_data))
                {
                    TriggerUtils.AdjustRfBurstRel((IMacEngine)m_mac, m_data, curMaxRFEnvPwr);
                }
            }
        }

        /// <summary>
        /// Convert the entire list from MagnitudeSquared to dBm.
        /// </summary>
        /// <param name="input"></param>
        private void ConvertMagSqrTodBm(ArraySegmentEx<float> input, ArraySegmentEx<float> output)
        {
            // Each value becomes 10 times log10 of the magnitude squared plus an input-dependent
            // offset from IoUtils. For example, 1e-3 gives -30 plus that offset, and a zero sample
            // gives negative infinity. Output must hold at least input.Length elements.
            double magSqrTodBm = IoUtils.GetVoltsSqToDbmForInput();
            for (int i = 0; i < input.Length; i++)
            {
                output[i] = (float)(10d * Math.Log10(input[i]) + magSqrTodBm);
            }
        }

    }
}
