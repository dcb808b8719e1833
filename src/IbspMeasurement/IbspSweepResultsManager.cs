/*
 * Turns the results of an IbspSweep run into published parameters and traces in a shared data
 * dictionary. The constructor resolves every dictionary entry once, and PrepareResources allocates
 * the working segments from the two array managers and resets the traces. After a completed run,
 * GetResultsOnMacComplete fills the timing values, the RF envelope, the spectrum, the band powers
 * and the two-slot trace array, then adjusts the trigger level. GetResultsOnMacNewData refreshes
 * only the band-power results. ReleaseResources puts the traces back to their placeholder lists
 * and empties the segments.
 */
using System;
using BriroDor.MAC.Ibsp;
using Agilent.Common.MemoryManager;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.MAC;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.Measurements.Misc;
using BriroDor.Utils;

namespace BriroDor.Measurements.IbspMeasurement
{
	public class IbspSweepResultsManager
    {
        private BriroDor.InstInterfaces.IDataDictionary m_data;
        private IbspSweep m_mac;
        private IMessageService m_messageService;
        private Keysight.SA.Data.IAmplitudeParameter m_TxRefPower;
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_Pos500kHzTxPower;
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_Neg500kHzTxPower;
        private Keysight.SA.Data.IFrequencyParameter m_BandPowersStartFreq;
        private Keysight.SA.Data.IFrequencyParameter m_BandPowersStopFreq;
        private Keysight.SA.Data.IIntParameter m_TxRefIndex;
        private Keysight.SA.Data.IFrequencyParameter m_CenterFrequency;
        private Keysight.SA.Data.IFrequencyParameter m_DisplaySpan;
        private Keysight.SA.Data.IFrequencyParameter m_displayCF;
        private Keysight.SA.Data.IDoubleParameter m_StartFreq;
        private Keysight.SA.Data.IDoubleParameter m_DeltaFreq;
        private Keysight.SA.Data.IIntParameter m_FftPoints;
        private Keysight.SA.Data.IIntParameter m_DemodPoints;
        private Keysight.SA.Data.IDoubleParameter m_SampleInterval;
        private Keysight.SA.Data.IIntParameter m_envelopePoints;
        private Keysight.SA.Data.ITimeParameter m_DisplayTime;
        private Keysight.SA.Data.IIntParameter m_CurrentBurst;
        private Keysight.SA.Data.ITimeParameter m_GuardStartTime;
        private Keysight.SA.Data.ITimeParameter m_FftStopTime;
        private Keysight.SA.Data.ITimeParameter m_GuardPosition;
        private Keysight.SA.Data.ITimeParameter m_TimeOffset;
        private Keysight.SA.Data.ITimeParameter m_MeasTime;
        private Keysight.SA.Data.IDoubleParameter m_detectedPeakPower;
        private Keysight.SA.Data.IAmplitudeParameter m_MaxRFEnvPower;

        private ArrayManager<float> m_ArrayManagerFloat;
        private ArrayManager<double> m_ArrayManagerDouble;

		/// <summary>
		/// Capacity, in samples, that PrepareResources reserves for each float working segment.
		/// </summary>
		private int m_MaxAcqPoints = 4194304;

        private ArraySegmentEx<float> m_Spec_Data_dBm = new ArraySegmentEx<float>();
        private ArraySegmentEx<double> m_BandPowersArray = new ArraySegmentEx<double>();

        private SAListParameterArray<float> m_traceArray;
        private SAListParameter<float> m_SpectumTrace;
        private SAListParameter<float> m_RfEnvelopeTrace;
        private SAListParameter<float> m_IqRawDataTrace;
        private SAListParameter<double> m_BandPowers;

        /// <summary>
        /// The three segments ending in _Copy are passed to ListValueUtil together with their
        /// source data each time a trace or the band-power list is published.
        /// </summary>
        private ArraySegmentEx<float> m_IQ_Data_dBm_Copy = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_Spec_Data_dBm_Copy = new ArraySegmentEx<float>();
        private ArraySegmentEx<double> m_BandPowers_Copy = new ArraySegmentEx<double>();

        /// <summary>
        /// Gives callers the CurrentBurst parameter resolved from the dictionary; nothing in this
        /// class writes its value.
        /// </summary>
        public IIntParameter CurrentBurst
        {
            get
            {
                return m_CurrentBurst;
            }
        }

		/// <summary>
		/// Keeps the collaborators and resolves the dictionary entries at once, so the dictionary
		/// must already hold every key that InitializeDataObjects looks up.
		/// </summary>
		public IbspSweepResultsManager(IDataDictionary dd, IbspSweep mac, IMessageService messageService, ArrayManager<float> arrayMgrFloat, ArrayManager<double> arrayMgrDouble)
        {
            m_data = dd;
            m_mac = mac;
            m_messageService = messageService;

            m_ArrayManagerFloat = arrayMgrFloat;
            m_ArrayManagerDouble = arrayMgrDouble;

            InitializeDataObjects();
        }

        /// <summary>
        /// Caches each parameter by key, some through the indexer and some through SafeGet; the
        /// explicit casts throw if an entry found here has a different type.
        /// </summary>
        void InitializeDataObjects()
        {
            m_traceArray = (Keysight.SA.Data.SAListParameterArray<float>)m_data.SafeGet("ResultTraceArray");
            m_BandPowers = (Keysight.SA.Data.SAListParameter<double>)m_data["BandPowers"];
            m_TxRefPower = (Keysight.SA.Data.IAmplitudeParameter)m_data["TxRefPower"];
            m_Pos500kHzTxPower = (Keysight.SA.Data.IRelativeAmplitudeParameter)m_data["Pos500kHzTxPower"];
            m_Neg500kHzTxPower = (Keysight.SA.Data.IRelativeAmplitudeParameter)m_data["Neg500kHzTxPower"];
            m_BandPowersStartFreq = (Keysight.SA.Data.IFrequencyParameter)m_data["BandPowersStartFreq"];
            m_BandPowersStopFreq = (Keysight.SA.Data.IFrequencyParameter)m_data["BandPowersStopFreq"];
            m_TxRefIndex = (Keysight.SA.Data.IIntParameter)m_data["TxRefIndex"];
            m_CenterFrequency = (Keysight.SA.Data.IFrequencyParameter)m_data["Center Frequency"];
            m_DisplaySpan = (Keysight.SA.Data.IFrequencyParameter)m_data["DisplaySpan"];
            m_displayCF = (Keysight.SA.Data.IFrequencyParameter)m_data["DisplayCF"];
            m_StartFreq = (Keysight.SA.Data.IDoubleParameter)m_data["Start Freq"];
            m_DeltaFreq = (Keysight.SA.Data.IDoubleParameter)m_data["Delta Freq"];
            m_FftPoints = m_data.SafeGet<Keysight.SA.Data.IIntParameter>("FftPoints");
            m_DemodPoints = m_data.SafeGet<Keysight.SA.Data.IIntParameter>("DemodPoints");
            m_SampleInterval = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("SampleInterval");
            m_envelopePoints = m_data.SafeGet<Keysight.SA.Data.IIntParameter>("EnvelopePoints");
            m_DisplayTime = m_data.SafeGet<Keysight.SA.Data.ITimeParameter>("DisplayTime");
            m_CurrentBurst = m_data.SafeGet<Keysight.SA.Data.IIntParameter>("CurrentBurst");
            m_GuardStartTime = m_data.SafeGet<Keysight.SA.Data.ITimeParameter>("GuardStartTime");
            m_FftStopTime = m_data.SafeGet<Keysight.SA.Data.ITimeParameter>("FftStopTime");
            m_GuardPosition = m_data.SafeGet<Keysight.SA.Data.ITimeParameter>("GuardPosition");
            m_TimeOffset = m_data.SafeGet<Keysight.SA.Data.ITimeParameter>("TimeOffset");
            m_MeasTime = m_data.SafeGet<Keysight.SA.Data.ITimeParameter>("MeasTime");
            m_detectedPeakPower = (IDoubleParameter)m_data.SafeGet("DetectedPeakPowerLevelRFBurstRel");
            m_MaxRFEnvPower = (Keysight.SA.Data.IAmplitudeParameter)m_data.SafeGet("MaxRFEnvPower");

            m_SpectumTrace = m_data.SafeGet<Keysight.SA.Data.SAListParameter<float>>("SpectrumTrace");
            m_RfEnvelopeTrace = m_data.SafeGet<Keysight.SA.Data.SAListParameter<float>>("RfEnvelopeTrace");
            m_IqRawDataTrace = m_data.SafeGet<Keysight.SA.Data.SAListParameter<float>>("IqRawDataTrace");
        }

		/// <summary>
		/// Reserves storage for the working segments (4194304 floats or 79 doubles each) and then
		/// resizes each one to zero, so they start empty but already hold capacity.
		/// </summary>
		public void PrepareResources()
		{
			m_ArrayManagerFloat.AllocSegment(m_Spec_Data_dBm, m_MaxAcqPoints);
			m_Spec_Data_dBm.Resize(0);

            m_ArrayManagerDouble.AllocSegment(m_BandPowersArray, 79);
            m_BandPowersArray.Resize(0);

            m_ArrayManagerFloat.AllocSegment(m_IQ_Data_dBm_Copy, m_MaxAcqPoints);
            m_IQ_Data_dBm_Copy.Resize(0);

            m_ArrayManagerFloat.AllocSegment(m_Spec_Data_dBm_Copy, m_MaxAcqPoints);
            m_Spec_Data_dBm_Copy.Resize(0);

            m_ArrayManagerDouble.AllocSegment(m_BandPowers_Copy, 79);
            m_BandPowers_Copy.Resize(0);
	
			ClearTraces();
			ClearArray(); 
		}

        /// <summary>
        /// Does not give the segments back to the array managers; it only resets the traces and
        /// sets the segment lengths to zero.
        /// </summary>
        public void ReleaseResources()
        {
			ClearTraces();
			ClearArray();
        }

        /// <summary>
        /// Publishes short placeholder lists so the traces and band powers hold a value before any
        /// run has finished. GetTraceArray runs last so that display slots 0 and 1 pick up the
        /// reset envelope and spectrum.
        /// </summary>
        private void ClearTraces()
        {
            m_SpectumTrace.Value = new Keysight.SA.Data.SAListValue<float>(new float[] { 0.0f });
            m_RfEnvelopeTrace.Value = new Keysight.SA.Data.SAListValue<float>(new float[] { 0.0f });
            m_BandPowers.Value = new Keysight.SA.Data.SAListValue<double>(new double[] { double.NaN });
            m_IqRawDataTrace.Value = new Keysight.SA.Data.SAListValue<float>(new float[] { -999f, -999f });
            GetTraceArray();
        }

        private void ClearArray()
        {
            m_Spec_Data_dBm.Resize(0);
            m_BandPowersArray.Resize(0);
            m_IQ_Data_dBm_Copy.Resize(0);
            m_Spec_Data_dBm_Copy.Resize(0);
            m_BandPowers_Copy.Resize(0);
        }

        /// <summary>
        /// The order matters, because GetTraceArray reads the envelope and spectrum traces and must
        /// run after GetRFEnvelopeData and GetFFTData have refreshed them.
        /// </summary>
        public void GetResultsOnMacComplete()
        {
            // The sample spacing spreads the sweep time over the gaps between samples. For
            // example, 1 ms across 1001 envelope points gives 1 µs.
            m_SampleInterval.Value = m_mac.SweepTime / (m_mac.IQ_Data_dBm.Count - 1);
            m_DisplayTime.Value = m_mac.SweepTime;
            m_envelopePoints.Value = m_mac.IQ_Data_dBm.Count;

            // These three time results are set to the same fixed value on every completed run, and
            // nothing here computes them.
            m_GuardPosition.Value = -999.0;
            m_TimeOffset.Value = -999.0;
            m_MeasTime.Value = -999.0;

            GetRFEnvelopeData();
            GetFFTData();
            GetIBSperiousResults();
            GetTraceArray();
            UpdateTriggerLevel();
        }

        public void GetResultsOnMacNewData()
        {
            GetIBSperiousResults();
        }

        private void GetRFEnvelopeData()
        {
            m_RfEnvelopeTrace.Value = ListValueUtil.CopyAndGetSAListValue(m_mac.IQ_Data_dBm, m_IQ_Data_dBm_Copy);
        }

		/// <summary>
		/// Runs only when the sweep produced a spectrum. Otherwise the spectrum parameters and
		/// trace keep their previous values.
		/// </summary>
		private void GetFFTData()
		{
			if(m_mac.SpecTraceOut != null)
			{
	            // The span comes from the band-power frequency limits. For example, a start of
	            // 2.400 GHz and a stop of 2.480 GHz give 80 MHz, and with 1024 points the bin
	            // spacing below is 78.125 kHz.
	            double displaySpan = m_mac.BandPowersStopFreq - m_mac.BandPowersStartFreq;
	            int fftPoints = m_mac.SpecTraceOut.Count;

	            m_FftPoints.Value = fftPoints;
	            m_DisplaySpan.Value = displaySpan;

	            double startFreq = m_CenterFrequency.Value - displaySpan / 2.0;
	            double deltaFreq = displaySpan / fftPoints;

	            m_DeltaFreq.Value = deltaFreq;
	            // The published start is the band-power start frequency. The displayed center is
	            // that start plus half the span, which is 2.440 GHz in the example above.
	            m_StartFreq.Value = m_mac.BandPowersStartFreq;

	            // DisplayTrace will use this value
	            m_displayCF.Value = m_mac.BandPowersStartFreq + displaySpan/2.0;

	            // Sizes the output to match the spectrum before it is converted, because
	            // ConvertMagSqrTodBm writes one output value for each input value.
	            if (fftPoints > 0)
	            {
	                m_Spec_Data_dBm.Resize(fftPoints);
	            }

	            // With zero or one spectrum point, no conversion is done and the trace becomes a
	            // single 0.0 value.
	            if (fftPoints > 1)
	            {
	                // MAG_SQUARED to dBm
	                ConvertMagSqrTodBm(m_mac.SpecTraceOut, m_Spec_Data_dBm);
	            }
	            else
	            {
	                m_Spec_Data_dBm.Resize(1);

	                m_Spec_Data_dBm.CopyFrom(new float[]{0.0f});
	            }
				m_SpectumTrace.Value = ListValueUtil.CopyAndGetSAListValue(m_Spec_Data_dBm, m_Spec_Data_dBm_Copy);
			}
		}

		/// <summary>
		/// Reads whatever the envelope and spectrum parameters hold at the moment, so it has to be
		/// called after they are updated.
		/// </summary>
		private void GetTraceArray()
		{
			// This determines the order of traces in the DisplayTracesGrid
			m_traceArray[0].Value = m_RfEnvelopeTrace.Value;

			m_traceArray[1].Value = m_SpectumTrace.Value;
		}

		/// <summary>
		/// Publishes the band-power list and the scalar TX results; it is shared by the
		/// complete-run path and the new-data path.
		/// </summary>
		private void GetIBSperiousResults()
		{
            if (m_mac.BandPowers != null)
            {
                // The list always has 79 slots. Slots after the sweep's values are filled with
                // NaN, so 40 measured bands leave 39 NaN entries.
                m_BandPowersArray.Resize(79);
                for (int i = 0; i < m_mac.BandPowers.Length; i++)
                {
                    m_BandPowersArray[i] = m_mac.BandPowers[i];
                }
                for (int i = m_mac.BandPowers.Length; i < m_BandPowersArray.Length; i++)
                {
                    m_BandPowersArray[i] = double.NaN;
                }
                m_BandPowers.Value = ListValueUtil.CopyAndGetSAListValue(m_BandPowersArray, m_BandPowers_Copy);
            }
            else
            {
                // When there are no band powers, a single NaN is published, which is the same
                // placeholder that ClearTraces uses.
                m_BandPowers.Value = new Keysight.SA.Data.SAListValue<double>(new double[] {double.NaN});
            }
            // The scalar results are updated even when BandPowers is null.
            m_TxRefPower.Value = m_mac.TxRefPower;
            m_Pos500kHzTxPower.Value = m_mac.Pos500kHzTxPower;
            m_Neg500kHzTxPower.Value = m_mac.Neg500kHzTxPower;
            m_BandPowersStartFreq.Value = m_mac.BandPowersStartFreq;
            m_BandPowersStopFreq.Value = m_mac.BandPowersStopFreq;
            m_TxRefIndex.Value = m_mac.TxRefIndex; 
		}

		private double ComputeOmegaO()
		{
			return 0;
		}

        /// <summary>
        /// Converts the sweep's maximum envelope power to a level, stores it in MaxRFEnvPower, and
        /// updates the detected peak only when it has moved by more than 0.5. A value of zero or
        /// less leaves both parameters unchanged.
        /// </summary>
        private void UpdateTriggerLevel()
        {
            if (m_mac.MaxRfEnvPower > 0)
            {
                // Uses ten times log10 plus 10. For example, a maximum of 0.1 gives -10 + 10 = 0.
                m_MaxRFEnvPower.Value = 10 * System.Math.Log10(m_mac.MaxRfEnvPower) + 10;
            }
            else
            {
                return;
            }

            double detectedPeakPowerVal = m_MaxRFEnvPower.Value;

            // A difference of 0.5 or less is ignored. For example, a stored 0.3 and a new 0.0
            // differ by 0.3, so nothing changes, and the trigger is not re-adjusted for small
            // drift.
            if (Math.Abs(detectedPeakPowerVal - m_detectedPeakPower.Value) > .5)
            {
                m_detectedPeakPower.Value = detectedPeakPowerVal;
                // The RF-burst-relative trigger is adjusted only when the dictionary's trigger
                // settings select that mode, and the new peak level is passed in.
                if (TriggerUtils.IsRfBurstRel(m_data))
                {
                    TriggerUtils.AdjustRfBurstRel((IMacEngine)m_mac, m_data, detectedPeakPowerVal);
                }
            }
        }

        /// <summary>
        /// Converts each input value with 10·log10(x) plus a fixed offset, writing into output,
        /// which must be at least as long as input. An input of 100 gives 20 plus the offset.
        /// </summary>
        private void ConvertMagSqrTodBm(ArraySegmentEx<float> input, ArraySegmentEx<float> output)
        {
            // The offset is fetched once for each conversion, not once for each sample.
            double magSqrTodBmOffset = BriroDor.Utils.IoUtils.GetVoltsSqToDbmForInput();
            for (int i = 0; i < input.Length; i++)
            {
                output[i] = (float)(10.0 * Math.Log10(input[i]) + magSqrTodBmOffset);
            }
        }

    }
}
