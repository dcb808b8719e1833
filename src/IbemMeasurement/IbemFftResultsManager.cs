/*
 * Turns the acquisition engine's raw outputs into published results in the shared data dictionary.
 * The constructor resolves every target parameter once. PrepareResources reserves working segments
 * and publishes placeholder traces, and ReleaseResources puts those placeholders back. On a
 * completed acquisition, GetResultsOnMacComplete converts envelope and spectrum from magnitude
 * squared to dBm, publishes the traces, the scalar results and the two-slot trace array, and then
 * tracks the envelope peak for the relative RF burst trigger. Intermediate data updates refresh
 * only band powers and scalar results. The peak stored under DetectedPeakPowerLevelRFBurstRel is
 * also read by the Y reference-level auto-scale.
 */
using Agilent.Common.MemoryManager;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using BriroDor.Measurements.Misc;
using BriroDor.Utils;
using Keysight.SA.Data;
using BTAcpEnums = BriroDor.MAC.BTAcpEnums;

namespace BriroDor.Measurements.IbemMeasurement
{
    /// <summary>
    /// This class maintains the result objects during instrument state changes and mac DATA_CHANGED events to update result objects on MAC COMPLETE.
    /// </summary>
    public partial class IbemFftResultsManager
    {
        #region Member vars
        IDataDictionary m_data;
        IbemFFT         m_mac;
        IMessageService m_messageService;

        IAmplitudeParameter m_TxRefPower;
        IRelativeAmplitudeParameter m_Pos1MHzTxPower;
        IRelativeAmplitudeParameter m_Neg1MHzTxPower;
        IFrequencyParameter m_BandPowersStartFreq;
        IFrequencyParameter m_BandPowersStopFreq;
        IIntParameter m_TxRefIndex;


        IFrequencyParameter m_CenterFrequency;
        IFrequencyParameter m_displayCF;
        IFrequencyParameter m_Span;
        IDoubleParameter m_StartFreq;
        IDoubleParameter m_DeltaFreq;
        IIntParameter m_FftPoints;
        IIntParameter m_DemodPoints;
        IDoubleParameter m_SampleInterval;
        IIntParameter m_envelopePoints;
        ITimeParameter m_DisplayTime;
        IIntParameter m_CurrentBurst;
        IDoubleParameter m_detectedPeakPower;
        IAmplitudeParameter m_MaxRFEnvPower;
        IIntParameter m_setPointCounter;
        /// <summary>
        /// These managers supply the backing storage for the ArraySegmentEx fields below when
        /// PrepareResources runs.
        /// </summary>
        ArrayManager<float> m_ArrayManagerFloat;
        ArrayManager<double> m_ArrayManagerDouble;

        SAListParameterArray<float> m_traceArray;
        SAListParameter<float> m_FftSpectumTrace;
        SAListParameter<float> m_RfEnvelopeTrace;
        SAListParameter<float> m_IqRawDataTrace;
        SAListParameter<double> m_BandPowers;

        /// <summary>
        /// Capacity reserved for both the IQ and FFT segments, taken from IoUtils.MaxIQPoints.
        /// </summary>
        int m_MaxAcqPoints = IoUtils.MaxIQPoints;
        ArraySegmentEx<float> m_IQ_Data_dBm = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_FFT_Data_dBm = new ArraySegmentEx<float>();
        ArraySegmentEx<double> m_BandPowersArray = new ArraySegmentEx<double>();

        /// <summary>
        /// Each result segment has a companion segment that is passed with it to ListValueUtil when
        /// its trace value is built.
        /// </summary>
        ArraySegmentEx<float> m_IQ_Data_dBm_Copy = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_FFT_Data_dBm_Copy = new ArraySegmentEx<float>();
        ArraySegmentEx<double> m_BandPowers_Copy = new ArraySegmentEx<double>();
        #endregion

        #region Properties
        /// <summary>
        /// Exposes the CurrentBurst parameter resolved from the dictionary; nothing in this class
        /// writes it.
        /// </summary>
        public IIntParameter CurrentBurst
        {
            get
            {
                return m_CurrentBurst;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The result methods write into segments whose storage PrepareResources allocates, so
        /// PrepareResources needs to run before GetResultsOnMacComplete or GetResultsOnMacNewData.
        /// </summary>
        public IbemFftResultsManager(IDataDictionary dd, IbemFFT mac, IMessageService messageService,
            ArrayManager<float> arrayMgrFloat, ArrayManager<double> arrayMgrDouble)
        {
            m_data = dd;
            m_mac = mac;
            m_messageService = messageService;
            m_ArrayManagerFloat = arrayMgrFloat;
            m_ArrayManagerDouble = arrayMgrDouble;

            InitializeDataObjects();
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Resolves each dictionary object once by its key, so later updates only assign values; a
        /// key whose object has another type makes the explicit cast throw here rather than during
        /// a result update.
        /// </summary>
        private void InitializeDataObjects()
        {
            m_traceArray = (SAListParameterArray<float>) m_data.SafeGet("ResultTraceArray");
            m_BandPowers = (SAListParameter<double>)m_data["BandPowers"];
            m_TxRefPower = (IAmplitudeParameter)m_data["TxRefPower"];
            m_Pos1MHzTxPower = (IRelativeAmplitudeParameter)m_data["Pos1MHzTxPower"];
            m_Neg1MHzTxPower = (IRelativeAmplitudeParameter)m_data["Neg1MHzTxPower"];
            m_BandPowersStartFreq = (IFrequencyParameter)m_data["BandPowersStartFreq"];
            m_BandPowersStopFreq = (IFrequencyParameter)m_data["BandPowersStopFreq"];
            m_TxRefIndex = (IIntParameter)m_data["TxRefIndex"];

            m_CenterFrequency = (IFrequencyParameter)m_data["Center Frequency"];
            m_displayCF = (IFrequencyParameter)m_data["DisplayCF"];
            m_Span = (IFrequencyParameter)m_data["Span"];
            m_StartFreq = (IDoubleParameter)m_data["Start Freq"];
            m_DeltaFreq = (IDoubleParameter)m_data["Delta Freq"];
            m_FftPoints = m_data.SafeGet<IIntParameter>("FftPoints");
            m_DemodPoints = m_data.SafeGet<IIntParameter>("DemodPoints");
            m_SampleInterval = m_data.SafeGet<IDoubleParameter>("SampleInterval");
            m_envelopePoints = m_data.SafeGet<IIntParameter>("EnvelopePoints");
            m_DisplayTime = m_data.SafeGet<ITimeParameter>("DisplayTime");
            m_CurrentBurst = m_data.SafeGet<IIntParameter>("CurrentBurst");
            m_setPointCounter = m_data.SafeGet<IIntParameter>("Set Point Counter");
            m_detectedPeakPower = (IDoubleParameter) m_data.SafeGet("DetectedPeakPowerLevelRFBurstRel");
            m_MaxRFEnvPower = (IAmplitudeParameter) m_data.SafeGet("MaxRFEnvPower");

            m_FftSpectumTrace = m_data.SafeGet<SAListParameter<float>>("SpectrumTrace");
            m_RfEnvelopeTrace = m_data.SafeGet<SAListParameter<float>>("RfEnvelopeTrace");
            m_IqRawDataTrace = m_data.SafeGet<SAListParameter<float>>("IqRawDataTrace");
        }

        public void PrepareResources()
        {
            // Each segment is allocated at full capacity and then resized to zero, so storage is
            // reserved up front while the logical length stays empty until results arrive.
            m_ArrayManagerFloat.AllocSegment(m_IQ_Data_dBm, m_MaxAcqPoints);
            m_IQ_Data_dBm.Resize(0);
            m_ArrayManagerFloat.AllocSegment(m_FFT_Data_dBm, m_MaxAcqPoints);
            m_FFT_Data_dBm.Resize(0);
            // Band powers get a fixed capacity of 81, the same length GetMacResults resizes to.
            m_ArrayManagerDouble.AllocSegment(m_BandPowersArray, 81);
            m_BandPowersArray.Resize(0);

            m_ArrayManagerFloat.AllocSegment(m_IQ_Data_dBm_Copy, m_MaxAcqPoints);
            m_IQ_Data_dBm_Copy.Resize(0);
            m_ArrayManagerFloat.AllocSegment(m_FFT_Data_dBm_Copy, m_MaxAcqPoints);
            m_FFT_Data_dBm_Copy.Resize(0);
            m_ArrayManagerDouble.AllocSegment(m_BandPowers_Copy, 81);
            m_BandPowers_Copy.Resize(0);

            // Publishes placeholder traces so the traces hold defined values before the first
            // acquisition.
            ClearTraces();
            ClearArraySegment();
        }

        /// <summary>
        /// Returns published traces and segment lengths to the placeholder state; it makes no call
        /// to the array managers.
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

        private void ClearTraces()
        {
            m_FftSpectumTrace.Value = new SAListValue<float>(new float[1]);
            m_RfEnvelopeTrace.Value = new SAListValue<float>(new float[1]);
            m_BandPowers.Value = new SAListValue<double>(new double[]{double.NaN});
            m_IqRawDataTrace.Value = new SAListValue<float>(new float[] { -999,-999});
            // Refreshes the trace array so it shows the placeholders just set instead of earlier
            // results.
            GetTraceArray();
        }

        /// <summary>
        /// Get the results on MAC_COMPLETE
        /// </summary>
        public void GetResultsOnMacComplete()
        {
            // Order matters: DisplayTime and EnvelopePoints use the new sample interval, the
            // traces are published before GetTraceArray copies them into the trace array, and
            // UpdateTriggerLevel comes last.
            m_SampleInterval.Value = m_mac.SampleInterval;
            // DisplayTime is the sample interval times the engine's IQ point count, for example
            // 1e-6 s × 2000 points = 2 ms.
            m_DisplayTime.Value = m_SampleInterval.Value * m_mac.IQ_Data_dBm.Count;
            m_envelopePoints.Value = m_mac.IQ_Data_dBm.Count;
            GetIQData();

            GetFFTData();

            GetRawData();
            GetMacResults();
            GetTraceArray();
            UpdateTriggerLevel();
        }


        /// <summary>
        /// Get the results on MAC_DATA_CHANGED
        /// </summary>
        public void GetResultsOnMacNewData()
        {
            GetMacResults();
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Gets and formats the IQ data
        /// </summary>
        private void GetIQData()
        {
            //Convert Magnitude Squared to dBm
            m_IQ_Data_dBm.Resize( m_mac.RF_Envelope.Count);
            // The segment was first resized to the envelope's length because the conversion writes
            // one output for each input index.
            ConvertMagSqrTodBm(m_mac.RF_Envelope, m_IQ_Data_dBm);

            // Published as RfEnvelopeTrace, which GetTraceArray later places in slot 0.
            m_RfEnvelopeTrace.Value = ListValueUtil.CopyAndGetSAListValue<float, float>(m_IQ_Data_dBm, m_IQ_Data_dBm_Copy);
        }

        /// <summary>
        /// Converts the engine's spectrum to dBm and publishes it with its start, step, centre and
        /// point count; one point or none gives a single zero point.
        /// </summary>
        private void GetFFTData()
        {
            // A null spectrum leaves StartFreq, DeltaFreq, DisplayCF, FftPoints and the spectrum
            // trace holding their previous values.
            if (m_mac.FftData_MagSqr == null)
            {
                return;
            }

            // The frequency axis comes from the engine's band-power range. For example, start 1000
            // MHz, stop 1080 MHz and 800 points give a span of 80 MHz, DeltaFreq of 100 kHz and
            // DisplayCF of 1040 MHz. Zero points sets DeltaFreq to 0 rather than dividing by zero.
            double span = m_mac.BandPowersStopFreq - m_mac.BandPowersStartFreq;
            int numPoints = m_mac.FftData_MagSqr.Count;

            m_StartFreq.Value = m_mac.BandPowersStartFreq;
            m_DeltaFreq.Value = numPoints > 0 ? span / numPoints : 0.0;
            m_displayCF.Value = m_mac.BandPowersStartFreq + span / 2;
            m_FftPoints.Value = numPoints;

            if (numPoints > 1)
            {
                m_FFT_Data_dBm.Resize(numPoints);
                ConvertMagSqrTodBm(m_mac.FftData_MagSqr, m_FFT_Data_dBm);
            }
            else
            {
                m_FFT_Data_dBm.Resize(1);
                m_FFT_Data_dBm.CopyFrom(new float[1]);
            }

            m_FftSpectumTrace.Value = ListValueUtil.CopyAndGetSAListValue<float, float>(m_FFT_Data_dBm, m_FFT_Data_dBm_Copy);
        }

        private void GetRawData()
        {
            m_IqRawDataTrace.Value = ListValueUtil.GetSAListValue<float>(m_mac.IqRawData);
        }

        /// <summary>
        /// The slot order decides which trace each index of ResultTraceArray shows: 0 is the RF
        /// envelope and 1 is the FFT spectrum.
        /// </summary>
        private void GetTraceArray()
        {
            m_traceArray[0].Value = m_RfEnvelopeTrace.Value;
            m_traceArray[1].Value = m_FftSpectumTrace.Value;
        }

        /// <summary>
        /// Gets the results from the MAC.
        /// </summary>
        private void GetMacResults()
        {
            // A null band-power array replaces the result with a single NaN, the same placeholder
            // that ClearTraces publishes.
            if(m_mac.BandPowers != null)
            {
                // In this branch the published list has 81 entries: the engine's values first,
                // then NaN padding, so 79 values leave indices 79 and 80 as NaN.
                m_BandPowersArray.Resize(81);
                for (int index = 0; index < m_mac.BandPowers.Length; index++)
                {
                    m_BandPowersArray[index] = m_mac.BandPowers[index];
                }
                for (int index = m_mac.BandPowers.Length; index < m_BandPowersArray.Length; index++)
                {
                    m_BandPowersArray[index] = double.NaN;
                }
                m_BandPowers.Value = ListValueUtil.CopyAndGetSAListValue<double, double>(m_BandPowersArray, m_BandPowers_Copy);
            }
            else
            { 
                m_BandPowers.Value = new SAListValue<double>(new double[]{double.NaN});
            }
            // Scalar results and the band-power frequency range are copied on every call, so
            // intermediate data updates refresh them too.
            m_TxRefPower.Value = m_mac.TxRefPower;
            m_Pos1MHzTxPower.Value = m_mac.Pos1MHzTxPower;
            m_Neg1MHzTxPower.Value = m_mac.Neg1MHzTxPower;
            m_BandPowersStartFreq.Value = m_mac.BandPowersStartFreq;
            m_BandPowersStopFreq.Value = m_mac.BandPowersStopFreq;
            m_TxRefIndex.Value = m_mac.TxRefIndex;

            // Runs on both the complete and the new-data paths, so an error status that persists
            // is posted again on every update.
            CheckBluetoothErrors();
            
        }

        private double ComputeOmegaO()
        {
            double omegao = 0;
            return omegao;
        }

        //RF Burst Rel Trigger help
        private void UpdateTriggerLevel()
        {
            // Converts the engine's peak envelope power to dB with a fixed +10 offset. A
            // non-positive value, for which Log10 is infinite or undefined, skips the whole
            // update.
            if (m_mac.MaxRfEnvPower > 0.0)
            {
                m_MaxRFEnvPower.Value = 10.0 * System.Math.Log10(m_mac.MaxRfEnvPower) + 10.0;
            }
            else //power is zero, AZ may have occurred. Skip this cycle.
            {
                return;
            }


            double maxRfEnvPower = m_MaxRFEnvPower.Value;
            // A 0.5 dB hysteresis applies. With a stored peak of -20.0, a new peak of -20.3
            // changes nothing, while -20.6 replaces the stored peak and, when the relative RF
            // burst trigger is selected, readjusts the trigger. MaxRFEnvPower itself is updated
            // every cycle.
            if (System.Math.Abs(maxRfEnvPower - m_detectedPeakPower.Value) > 0.5)
            {
                m_detectedPeakPower.Value = maxRfEnvPower;
                if (TriggerUtils.IsRfBurstRel(m_data))
                {
                    TriggerUtils.AdjustRfBurstRel(m_mac, m_data, maxRfEnvPower);

                }
            }
        }

        private void CheckBluetoothErrors()
        {
            BTAcpEnums.ErrorStatus errorStatus =  m_mac.BluetoothResult_ErrorStatus;
            // Any status other than no-error is posted as an advisory message, with the enum
            // member's name as the text.
            if (errorStatus!= BTAcpEnums.ErrorStatus.ERROR_STATUS_NO_ERR)
            {
                m_messageService.PostAdvisoryMsg(errorStatus.ToString());
            }
        }

        /// <summary>
        /// Each magnitude-squared value becomes 10·log10(x) plus the volts-squared-to-dBm offset,
        /// so x = 0.001 gives -30 plus that offset, and a zero input yields negative infinity. The
        /// output must be at least as long as the input.
        /// </summary>
        private void ConvertMagSqrTodBm(ArraySegmentEx<float> input, ArraySegmentEx<float> output)
        {
            double voltsSqToDbm = IoUtils.GetVoltsSqToDbmForInput();
            for (int i = 0; i < input.Length; i++)
            {
                output[i] = (float)(10.0 * System.Math.Log10(input[i]) + voltsSqToDbm);
            }
        }
        #endregion
    }
}
