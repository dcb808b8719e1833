/*
 * Copies the results of a BTAcpFFT analysis object into named result parameters and trace lists
 * held in a shared data dictionary. The constructor looks up each parameter by key once.
 * PrepareResources reserves pooled buffers through the two array managers and must run before any
 * results are pulled; ReleaseResources empties them again. On completion, GetResultsOnMacComplete
 * converts the envelope and spectrum from magnitude squared to dBm, fills the traces and scalar
 * results, and may retune a relative RF burst trigger. GetResultsOnMacNewData refreshes only the
 * band powers and scalar results.
 */
using Agilent.Common.MemoryManager;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using BriroDor.Measurements.Misc;
using BriroDor.Utils;
using Keysight.SA.Data;
using System;
using BTAcpEnums = BriroDor.MAC.BTAcpEnums;

namespace BriroDor.Measurements.AcpMeasurement
{
    /// <summary>
    /// Results are published by writing into parameters owned by the dictionary passed to the
    /// constructor, so other readers of that dictionary see each update as soon as it is assigned.
    /// </summary>
    public class AcpFftResultsManager
    {
        #region Private data members

        private IDataDictionary m_data;
        private BTAcpFFT m_mac;
        private IMessageService m_messageService;
        private IAmplitudeParameter m_TxRefPower;
        private IRelativeAmplitudeParameter m_Pos1MHzTxPower;
        private IRelativeAmplitudeParameter m_Neg1MHzTxPower;
        private IFrequencyParameter m_BandPowersStartFreq;
        private IFrequencyParameter m_BandPowersStopFreq;
        private IIntParameter m_TxRefIndex;
        private IIntParameter m_CurrentBurst;

        private IFrequencyParameter m_CenterFrequency;
        private IFrequencyParameter m_displayCF;    // Effective carrier frequency for display purpose
        private IFrequencyParameter m_Span;
        private IDoubleParameter m_StartFreq;       // Start frequency for the spectrum
        private IDoubleParameter m_DeltaFreq;      // Frequency spacing between spectrum data points
        private IIntParameter m_FftPoints;        // Number of FFT sample points
        private IIntParameter m_DemodPoints;      // Number of IQ/BandPower sample points
        private IDoubleParameter m_SampleInterval;   // Number of seconds between RFEnv sample points
        private IIntParameter m_envelopePoints;   // Actual number of RF Envelope sample points
        private ITimeParameter m_DisplayTime;      // Time for RF Envelope trace display
        private IDoubleParameter m_detectedPeakPower;
        private IDoubleParameter m_MaxRFEnvPower;        // RF Burst threshold power value
        private IIntParameter m_setPointCounter;  // Trace Update Counter

        /// <summary>
        /// Pools from which all six segments below are allocated in PrepareResources: float for
        /// envelope and spectrum, double for band powers.
        /// </summary>
        private ArrayManager<float> m_ArrayManagerFloat;
        private ArrayManager<double> m_ArrayManagerDouble;

        /// <summary>
        /// Display traces: GetTraceArray sets entry 0 to the RF envelope and entry 1 to the
        /// spectrum, so the array needs at least two entries.
        /// </summary>
        private SAListParameterArray<float> m_traceArray;
        private SAListParameter<float> m_FftSpectumTrace;
        private SAListParameter<float> m_RfEnvelopeTrace;
        private SAListParameter<double> m_BandPowers;
        private SAListParameter<float> m_IqRawDataTrace;

        /// <summary>
        /// Exposes the dictionary's CurrentBurst parameter; nothing in this class writes to it.
        /// </summary>
        public IIntParameter CurrentBurst
        {
            get
            {
                return m_CurrentBurst;
            }
        }

        /// <summary>
        /// Capacity reserved for each IQ and FFT segment, read from IoUtils when the object is
        /// built.
        /// </summary>
        private int m_MaxAcqPoints = IoUtils.MaxIQPoints;

        /// <summary>
        /// Working buffers hold the latest converted results; each _Copy buffer is passed as the
        /// second argument to CopyAndGetSAListValue when the matching trace is published.
        /// </summary>
        private ArraySegmentEx<float> m_IQ_Data_dBm = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_IQ_Data_dBm_Copy = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_FFT_Data_dBm = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_FFT_Data_dBm_Copy = new ArraySegmentEx<float>();
        private ArraySegmentEx<double> m_BandPowersArray = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_BandPowers_Copy = new ArraySegmentEx<double>();

        #endregion Private data members

        #region Constructor

        // ---------------------------------------------------------------------
        // Function: AcpFftResultsManager
        // Purpose:
        //     Constructor of the AcpFftResultsManager class. Grab required
        //     object references from the measurement
        //
        // Argument:
        //     dd                           [in]             data dictionary containing result objects
        //
        // Return:      None.
        //--------------------------------------------------------------------------
        public AcpFftResultsManager(IDataDictionary dd, BTAcpFFT mac, IMessageService messageService, ArrayManager<float> arrayMgrFloat, ArrayManager<double> arrayMgrDouble)
        {
            m_data = dd;
            m_mac = mac;
            m_messageService = messageService;
            m_ArrayManagerFloat = arrayMgrFloat;
            m_ArrayManagerDouble = arrayMgrDouble;

            // The fields keep the objects found at this moment, so later replacing an entry under
            // the same key in the dictionary is not seen by this instance.
            InitializeDataObjects();
        }

        // -------------------------------------------------------
        // Function:    InitializeDataObjects
        // Purpose:     Initialize the dictionary objects and the
        //              local shortcut reference
        // Arguments:   none.
        // Returns:     none.
        //--------------------------------------------------------
        private void InitializeDataObjects()
        {
            // Assign the shortcuts to the result objects
            m_traceArray = (SAListParameterArray<float>)m_data.SafeGet("ResultTraceArray");

            // Each direct cast throws InvalidCastException if the object stored under the key has
            // a different type.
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

            m_detectedPeakPower = (IDoubleParameter)m_data.SafeGet("DetectedPeakPowerLevelRFBurstRel");
            m_MaxRFEnvPower = (IDoubleParameter)m_data.SafeGet("MaxRFEnvPower");

            m_FftSpectumTrace = m_data.SafeGet<SAListParameter<float>>("SpectrumTrace");
            m_RfEnvelopeTrace = m_data.SafeGet<SAListParameter<float>>("RfEnvelopeTrace");
            m_IqRawDataTrace = m_data.SafeGet<SAListParameter<float>>("IqRawDataTrace");
        }

        #endregion Constructor

        #region Public methods

        public void PrepareResources()
        {
            // Initialize buffers
            m_ArrayManagerFloat.AllocSegment(m_IQ_Data_dBm, m_MaxAcqPoints);
            // Each segment is allocated at full capacity and then resized to zero length, so it
            // reads as empty until results arrive; IQ and FFT segments get m_MaxAcqPoints entries
            // and the band power segments get 79.
            m_IQ_Data_dBm.Resize(0);

            m_ArrayManagerFloat.AllocSegment(m_FFT_Data_dBm, m_MaxAcqPoints);
            m_FFT_Data_dBm.Resize(0);

            m_ArrayManagerDouble.AllocSegment(m_BandPowersArray, 79);
            m_BandPowersArray.Resize(0);

            m_ArrayManagerFloat.AllocSegment(m_IQ_Data_dBm_Copy, m_MaxAcqPoints);
            m_IQ_Data_dBm_Copy.Resize(0);

            m_ArrayManagerFloat.AllocSegment(m_FFT_Data_dBm_Copy, m_MaxAcqPoints);
            m_FFT_Data_dBm_Copy.Resize(0);

            m_ArrayManagerDouble.AllocSegment(m_BandPowers_Copy, 79);
            m_BandPowers_Copy.Resize(0);

            // ClearTraces gives each trace a short placeholder value and republishes the trace
            // array; ClearArraySegment then repeats the zero-length resize for all six segments.
            ClearTraces();
            ClearArraySegment();
        }

        /// <summary>
        /// Resets the traces to placeholders and every segment to length zero, the same state
        /// PrepareResources ends in.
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
            // Spectrum and envelope each get a single 0 value, band powers a single NaN, and the
            // raw IQ trace two entries of -999.
            m_FftSpectumTrace.Value = new SAListValue<float>(new float[1]);
            m_RfEnvelopeTrace.Value = new SAListValue<float>(new float[1]);
            m_BandPowers.Value = new SAListValue<double>(new double[] { Double.NaN });
            m_IqRawDataTrace.Value = new SAListValue<float>(new float[] { -999f, -999f });

            // Republishes so that trace array entries 0 and 1 refer to the new placeholder values
            // rather than earlier results.
            GetTraceArray();
        }

        /// <summary>
        /// Order matters: the envelope and spectrum are converted and published before
        /// GetTraceArray copies them into the trace array.
        /// </summary>
        public void GetResultsOnMacComplete()
        {
            m_SampleInterval.Value = m_mac.SampleInterval;
            // Display time is the sample interval times the IQ point count; for example, 1e-6 s
            // with 2000 points gives 0.002 s.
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
        /// Lighter path for intermediate updates: traces, frequency axis values and trigger level
        /// stay as the last completion left them.
        /// </summary>
        public void GetResultsOnMacNewData()
        {
            GetMacResults();
        }

        // ---------------------------------------------------------------------
        // Function: GetIQData
        // Purpose:
        //     Put the IQ data (time vs. magnitude) obtained from MAC to the
        //     output traces
        //
        // Argument:    None.
        //
        // Return:      None.
        //--------------------------------------------------------------------------
        private void GetIQData()
        {
            // Sized to the envelope count first, because ConvertMagSqrTodBm writes by index up to
            // the input length.
            m_IQ_Data_dBm.Resize(m_mac.RF_Envelope.Count);
            ConvertMagSqrTodBm(m_mac.RF_Envelope, m_IQ_Data_dBm);
            m_RfEnvelopeTrace.Value = ListValueUtil.CopyAndGetSAListValue(m_IQ_Data_dBm, m_IQ_Data_dBm_Copy);
        }

        // ---------------------------------------------------------------------
        // Function: GetFFTData
        // Purpose:
        //     Put the scalar magnitude squared  FFT data (frequency vs. amplitude)
        //     obtained from MAC to the output traces
        //
        // Argument:    None.
        //
        // Return:      None.
        //--------------------------------------------------------------------------
        private void GetFFTData()
        {
            // When no spectrum is available, the frequency parameters, the point count and the
            // spectrum trace all keep their previous values.
            if (m_mac.FftData_MagSqr != null)
            {
                // Span comes from the analysis object's band-power edges, not from the Span
                // parameter; for example, edges at 2.401e9 and 2.403e9 Hz give a span of 2e6 Hz,
                // and with 400 points the spacing is 5000 Hz.
                double span = m_mac.BandPowersStopFreq - m_mac.BandPowersStartFreq;
                int fftpoints = m_mac.FftData_MagSqr.Count;
                m_FftPoints.Value = fftpoints;

                m_Span.Value = span;
                double startfreq = m_CenterFrequency.Value - span / 2;
                double deltafreq = span / fftpoints;
                m_DeltaFreq.Value = deltafreq;
                m_StartFreq.Value = m_mac.BandPowersStartFreq;
                // Display center is the midpoint of the band-power edges, which can differ from
                // m_CenterFrequency.
                m_displayCF.Value = m_mac.BandPowersStartFreq + span / 2;

                if (fftpoints > 0)
                {
                    m_FFT_Data_dBm.Resize(fftpoints);
                }
                // With one point the buffer was just sized to 1; with zero points the first resize
                // is skipped. Either way the else branch leaves a single 0 value instead of
                // converting.
                if (fftpoints > 1)
                {
                    ConvertMagSqrTodBm(m_mac.FftData_MagSqr, m_FFT_Data_dBm);
                }
                else
                {
                    m_FFT_Data_dBm.Resize(1);
                    m_FFT_Data_dBm.CopyFrom(new float[1]);
                }
                m_FftSpectumTrace.Value = ListValueUtil.CopyAndGetSAListValue(m_FFT_Data_dBm, m_FFT_Data_dBm_Copy);
                // Every trace array entry gets the spectrum here; GetTraceArray later puts the
                // envelope back into entry 0.
                for (int i = 0; i < m_traceArray.Size; i++)
                {
                    m_traceArray[i].Value = m_FftSpectumTrace.Value;
                }
            }
        }

        private void GetRawData()
        {
            // The raw IQ trace is published straight from the analysis object, with no dBm
            // conversion and no copy buffer.
            m_IqRawDataTrace.Value = ListValueUtil.GetSAListValue(m_mac.IqRawData);
        }

        private void GetTraceArray()
        {
            // Index 0 always holds the envelope and index 1 the spectrum after this call.
            m_traceArray[0].Value = m_RfEnvelopeTrace.Value;
            m_traceArray[1].Value = m_FftSpectumTrace.Value;
        }

        private void GetMacResults()
        {
            if (m_mac.BandPowers != null)
            {
                // The segment is held at 79 entries; slots past the analysis object's band count
                // are filled with NaN, so 75 band powers leave 4 NaN entries at the end.
                m_BandPowersArray.Resize(79);
                for (int i = 0; i < m_mac.BandPowers.Length; i++)
                {
                    m_BandPowersArray[i] = m_mac.BandPowers[i];
                }

                for (int i = m_mac.BandPowers.Length; i < m_BandPowersArray.Length; i++)
                {
                    m_BandPowersArray[i] = Double.NaN;
                }

                m_BandPowers.Value = ListValueUtil.CopyAndGetSAListValue(m_BandPowersArray, m_BandPowers_Copy);
            }
            else
            {
                // A missing band power array publishes a single NaN, the same value ClearTraces
                // sets.
                m_BandPowers.Value = new SAListValue<double>(new double[] { Double.NaN });
            }
            m_TxRefPower.Value = m_mac.TxRefPower;
            m_Pos1MHzTxPower.Value = m_mac.Pos1MHzTxPower;
            m_Neg1MHzTxPower.Value = m_mac.Neg1MHzTxPower;
            m_BandPowersStartFreq.Value = m_mac.BandPowersStartFreq;
            m_BandPowersStopFreq.Value = m_mac.BandPowersStopFreq;
            m_TxRefIndex.Value = m_mac.TxRefIndex;

            // Runs on every call, so repeated data updates that carry the same error post the
            // advisory again.
            CheckBluetoothErrors();
        }

        private double ComputeOmegaO()
        {
            return 0;
        }

        // ---------------------------------------------------------------------
        // Function: UpdateTriggerLevel
        // Purpose:
        //     Update the trigger level with the latest value of max power.
        //
        // Argument:    None.
        //
        // Return:      None.
        //--------------------------------------------------------------------------
        private void UpdateTriggerLevel()
        {
            // A zero or negative peak power leaves both trigger parameters unchanged and avoids
            // taking Log10 of a value that is not positive.
            if (m_mac.MaxRfEnvPower > 0)
            {
                // For example, a max of 0.01 gives 10 * (-2) + 10 = -10.
                m_MaxRFEnvPower.Value = 10 * Math.Log10(m_mac.MaxRfEnvPower) + 10;
            }
            else return;

            double newPower = m_MaxRFEnvPower.Value;

            // Half-dB hysteresis: smaller moves leave the stored peak and the trigger as they are.
            // For example, -10 against a stored -10.3 is ignored, but -10 against -10.6 updates
            // both.
            if (Math.Abs(newPower - m_detectedPeakPower.Value) > 0.5)
            {
                m_detectedPeakPower.Value = newPower;
                // The trigger is adjusted only when the dictionary's trigger settings report a
                // relative RF burst trigger.
                if (TriggerUtils.IsRfBurstRel(m_data))
                    TriggerUtils.AdjustRfBurstRel(m_mac, m_data, newPower);
            }
        }

        private void CheckBluetoothErrors()
        {
            BTAcpEnums.ErrorStatus btErrorStatus = m_mac.BluetoothResult_ErrorStatus;
            // Zero means no error; any other status posts its enum text as an advisory message.
            if (btErrorStatus != 0)
            {
                m_messageService.PostAdvisoryMsg(btErrorStatus.ToString());
            }
        }

        // ---------------------------------------------------------------------
        // Function: ConvertMagSqrTodBm
        // Purpose:
        //     Converts the magnitude squared value to dBm given the RF input level.
        //
        // Argument:
        //     input                      [in]             Magnitude squared data to be converted
        //     output                     [out]            Converted data in dBm
        //
        // Return:      None.
        //--------------------------------------------------------------------------
        private void ConvertMagSqrTodBm(ArraySegmentEx<float> input, ArraySegmentEx<float> output)
        {
            // The offset is fetched once per call and added to every point: dBm = 10*log10(x) +
            // offset; with x = 1e-3 and an offset of 0 this gives -30.
            double lightSpeedAdj = IoUtils.GetVoltsSqToDbmForInput();
            for (int i = 0; i < input.Length; i++)
            {
                // A zero input yields negative infinity and a negative input yields NaN, as
                // Math.Log10 returns them.
                output[i] = (float)(10 * Math.Log10(input[i]) + lightSpeedAdj);
            }
        }
        #endregion Private methods
    }

}
