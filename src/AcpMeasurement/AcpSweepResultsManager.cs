/*
 * Turns the results of a BTAcpSweep into data-dictionary parameters and traces for display. The
 * constructor looks up each parameter and trace by name once. PrepareResources must then allocate
 * the working segments before any results are read. When the sweep completes,
 * GetResultsOnMacComplete derives timing values, builds the RF envelope and spectrum traces,
 * copies band powers and scalar results, fills the trace array and may retune a relative RF burst
 * trigger. On new data only the band powers and scalar results are refreshed. Error states other
 * than NoWarnings are posted as advisory messages.
 */
using System;
using Agilent.Common.MemoryManager;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using BriroDor.Measurements.Misc;
using BriroDor.Utils;
using Keysight.SA.Data;
using Math = System.Math;
using BTAcpEnums = BriroDor.MAC.BTAcpEnums;

namespace BriroDor.Measurements.AcpMeasurement
{
	public class AcpSweepResultsManager
	{
		private IDataDictionary m_data;
		private BTAcpSweep m_mac;
		private IMessageService m_messageService;

		/// <summary>
		/// Capacity of the float working segments; Constants.MaxAcqPoints is 4194304, which is 2^22
		/// samples.
		/// </summary>
		private const int m_MaxAcqPoints = Constants.MaxAcqPoints;
		private IAmplitudeParameter m_TxRefPower;
        private IRelativeAmplitudeParameter m_Pos1MHzTxPower;
        private IRelativeAmplitudeParameter m_Neg1MHzTxPower;
        private IFrequencyParameter m_BandPowersStartFreq;
        private IFrequencyParameter m_BandPowersStopFreq;
        private IIntParameter m_TxRefIndex;
		private IFrequencyParameter m_CenterFrequency;
        private IFrequencyParameter m_Span;
        private IFrequencyParameter m_displayCF;
        private IDoubleParameter m_StartFreq;
        private IDoubleParameter m_DeltaFreq;
        private IIntParameter m_FftPoints;
        private IIntParameter m_DemodPoints;
        private IDoubleParameter m_SampleInterval;
        private IIntParameter m_envelopePoints;
        private ITimeParameter m_DisplayTime;
        private IIntParameter m_CurrentBurst;
		private IDoubleParameter m_detectedPeakPower;
		private IDoubleParameter m_MaxRFEnvPower;

        /// <summary>
        /// Working segments taken from the shared array managers. Each *_Copy segment is passed to
        /// ListValueUtil.CopyAndGetSAListValue together with the segment or sweep array it pairs
        /// with when a trace value is built.
        /// </summary>
        private ArraySegmentEx<float> m_Spec_Data_dBm = new ArraySegmentEx<float>();
        private ArraySegmentEx<double> m_BandPowersArray = new ArraySegmentEx<double>();
        private ArraySegmentEx<float> m_IQ_Data_dBm_Copy = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_Spec_Data_dBm_Copy = new ArraySegmentEx<float>();
        private ArraySegmentEx<double> m_BandPowers_Copy = new ArraySegmentEx<double>();

        private ArrayManager<float> m_ArrayManagerFloat;
        private ArrayManager<double> m_ArrayManagerDouble;

		/// <summary>
		/// Must hold at least two traces, because GetTraceArray writes index 0 (RF envelope) and
		/// index 1 (spectrum) directly.
		/// </summary>
		private SAListParameterArray<float> m_traceArray;
		private SAListParameter<float> m_SpectumTrace;
		private SAListParameter<float> m_RfEnvelopeTrace;
		private SAListParameter<double> m_BandPowers;
		private SAListParameter<float> m_IqRawDataTrace;

		
		public IIntParameter CurrentBurst
		{
			get { return m_CurrentBurst; }
		}

		#region constructor
		public AcpSweepResultsManager(IDataDictionary dd, BTAcpSweep mac, IMessageService messageService, ArrayManager<float> arrayMgrFloat, ArrayManager<double> arrayMgrDouble)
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
			// Each parameter and trace is looked up by name only here and reused for the life of
			// the manager, so renaming a dictionary entry breaks construction rather than a later
			// call.
			m_traceArray = (SAListParameterArray<float>)m_data.SafeGet("ResultTraceArray");
			m_BandPowers = (SAListParameter<double>)m_data["BandPowers"];
			m_TxRefPower = (IAmplitudeParameter)m_data["TxRefPower"];
            m_Pos1MHzTxPower = (IRelativeAmplitudeParameter)m_data["Pos1MHzTxPower"];
            m_Neg1MHzTxPower = (IRelativeAmplitudeParameter)m_data["Neg1MHzTxPower"];
            m_BandPowersStartFreq = (IFrequencyParameter)m_data["BandPowersStartFreq"];
            m_BandPowersStopFreq = (IFrequencyParameter)m_data["BandPowersStopFreq"];
            m_TxRefIndex = (IIntParameter)m_data["TxRefIndex"];
			m_CenterFrequency = (IFrequencyParameter)m_data["Center Frequency"];
			m_Span = (IFrequencyParameter)m_data["Span"];
			m_displayCF = (IFrequencyParameter)m_data["DisplayCF"];
			m_StartFreq = (IDoubleParameter)m_data["Start Freq"];
			m_DeltaFreq = (IDoubleParameter)m_data["Delta Freq"];
			m_FftPoints = m_data.SafeGet<IIntParameter>("FftPoints");
			m_DemodPoints = m_data.SafeGet<IIntParameter>("DemodPoints");
			m_SampleInterval = m_data.SafeGet<IDoubleParameter>("SampleInterval");
			m_envelopePoints = m_data.SafeGet<IIntParameter>("EnvelopePoints");
			m_DisplayTime = m_data.SafeGet<ITimeParameter>("DisplayTime");
			m_CurrentBurst = m_data.SafeGet<IIntParameter>("CurrentBurst");
			m_detectedPeakPower = (IDoubleParameter)m_data.SafeGet("DetectedPeakPowerLevelRFBurstRel");
			m_MaxRFEnvPower = (IDoubleParameter)m_data.SafeGet("MaxRFEnvPower");
			
			m_SpectumTrace = m_data.SafeGet<SAListParameter<float>>("SpectrumTrace");
			m_RfEnvelopeTrace = m_data.SafeGet<SAListParameter<float>>("RfEnvelopeTrace");
			m_IqRawDataTrace = m_data.SafeGet<SAListParameter<float>>("IqRawDataTrace");
		}
		#endregion

		#region preparation/finalize
		
		/// <summary>
		/// Must run before any GetResults call. Each segment is allocated at its largest size
		/// (MaxAcqPoints samples or MAX_CHANNEL_NUM channels) and then resized to zero, so it holds
		/// no stale data until results arrive. Traces are reset to placeholders last.
		/// </summary>
		public void  PrepareResources()
		{
            m_ArrayManagerFloat.AllocSegment(m_Spec_Data_dBm, m_MaxAcqPoints);
            m_Spec_Data_dBm.Resize(0);
            
            m_ArrayManagerDouble.AllocSegment(m_BandPowersArray, Constants.MAX_CHANNEL_NUM);
            m_BandPowersArray.Resize(0);

            m_ArrayManagerFloat.AllocSegment(m_IQ_Data_dBm_Copy, m_MaxAcqPoints);
            m_IQ_Data_dBm_Copy.Resize(0);
            
            m_ArrayManagerFloat.AllocSegment(m_Spec_Data_dBm_Copy, m_MaxAcqPoints);
            m_Spec_Data_dBm_Copy.Resize(0);
            
            m_ArrayManagerDouble.AllocSegment(m_BandPowers_Copy, Constants.MAX_CHANNEL_NUM);
            m_BandPowers_Copy.Resize(0);

			ClearTraces();
			ClearArray();
		}

		/// <summary>
		/// Resets the traces and segment lengths the same way PrepareResources ends; it makes no
		/// calls to the array managers.
		/// </summary>
		public void ReleaseResources()
		{
			ClearTraces();
			ClearArray();
		}

		/// <summary>
		/// Publishes placeholder values: one zero point each for the spectrum and envelope, one NaN
		/// band power and two -999 IQ points. It then re-links the trace array, which needs at
		/// least two entries.
		/// </summary>
		private void ClearTraces()
		{
			m_SpectumTrace.Value = new SAListValue<float>(new float[1]);
			m_RfEnvelopeTrace.Value = new SAListValue<float>(new float[1]);
			m_BandPowers.Value = new SAListValue<double>(new double[] { double.NaN });
			m_IqRawDataTrace.Value = new SAListValue<float>(new float[] { -999, -999 });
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
		#endregion


		/// <summary>
		/// Order matters: GetFFTData writes the spectrum into every trace-array slot, so
		/// GetTraceArray must run after it to put the envelope back at index 0. The sample interval
		/// spreads the sweep time over the gaps between envelope points, so 1 ms over 1001 points
		/// gives 1 µs.
		/// </summary>
		public void GetResultsOnMacComplete()
		{
            m_SampleInterval.Value = m_mac.SweepTime / (m_mac.IQ_Data_dBm.Count - 1);
            m_DisplayTime.Value = m_mac.SweepTime;
            m_envelopePoints.Value = m_mac.IQ_Data_dBm.Count;
            
            GetRFEnvelopeData();
            GetFFTData();
            GetMacResults();
            GetTraceArray();
			UpdateTriggerLevel();
		}

		/// <summary>
		/// Handles intermediate data; the traces, timing values and trigger level keep their last
		/// values.
		/// </summary>
		public void GetResultsOnMacNewData()
		{
			GetMacResults();
		}

		private void GetRFEnvelopeData()
		{
            m_RfEnvelopeTrace.Value = ListValueUtil.CopyAndGetSAListValue(m_mac.IQ_Data_dBm, m_IQ_Data_dBm_Copy);
		}

		/// <summary>
		/// Does nothing when the sweep has no spectrum. The frequency axis comes from the
		/// band-power edges: start 2.402 GHz and stop 2.481 GHz give a 79 MHz span and a display
		/// center of 2.4415 GHz. With 1000 FFT points that is 79 kHz per point.
		/// </summary>
		private void GetFFTData()
		{
            if (m_mac.SpecTraceOut != null)
            {
                double span = m_mac.BandPowersStopFreq - m_mac.BandPowersStartFreq;
                int fftPoints = m_mac.SpecTraceOut.Count;

                m_FftPoints.Value = fftPoints;
                m_Span.Value = span;
                double centerFreq = m_CenterFrequency.Value - span / 2;
                double deltaFreq = span / fftPoints;
                m_DeltaFreq.Value = deltaFreq;
                m_StartFreq.Value = m_mac.BandPowersStartFreq;
                m_displayCF.Value = m_mac.BandPowersStartFreq + span / 2;

                if (fftPoints > 0)
                {
                    m_Spec_Data_dBm.Resize(fftPoints);
                }

                // With zero or one FFT point, the spectrum becomes a single 0 value instead of
                // converted data.
                if (fftPoints > 1)
                {
                    ConvertMagSqrTodBm(m_mac.SpecTraceOut, m_Spec_Data_dBm);
                }
                else
                {
                    m_Spec_Data_dBm.Resize(1);
                    m_Spec_Data_dBm.CopyFrom(new float[1]);
                }

                m_SpectumTrace.Value = ListValueUtil.CopyAndGetSAListValue(m_Spec_Data_dBm, m_Spec_Data_dBm_Copy);

                for (int i = 0; i < m_traceArray.Size; i++)
                {
                    m_traceArray[i].Value = m_SpectumTrace.Value;
                }
            }
		}

		private void GetTraceArray()
		{
			m_traceArray[0].Value = m_RfEnvelopeTrace.Value;
			m_traceArray[1].Value = m_SpectumTrace.Value;
		}
		
		private void GetMacResults()
        {
            if (m_mac.BandPowers != null)
            {
                // Example: with 20 reported channels, indices 0 to 19 come from the sweep and the
                // published list still has 79 entries.
                m_BandPowersArray.Resize(Constants.MAX_CHANNEL_NUM);
                for (int i = 0; i < m_mac.BandPowers.Length; i++)
                {
                    m_BandPowersArray[i] = m_mac.BandPowers[i];
                }
                // The bound is MAX_CHANNEL_NUM, so every unreported channel is set to NaN.
                for (int i = m_mac.BandPowers.Length; i < Constants.MAX_CHANNEL_NUM; i++)
                {
                    m_BandPowersArray[i] = Double.NaN;
                }
                m_BandPowers.Value = ListValueUtil.CopyAndGetSAListValue(m_BandPowersArray, m_BandPowers_Copy);
            }
            else
            {
                // Without band powers, a single NaN is published, matching the placeholder that
                // ClearTraces sets.
                m_BandPowers.Value = new SAListValue<double>(new double[] { Double.NaN });
            }

			// The scalar results and band-power edges are copied on every call, whether or not
			// band powers were present.
			m_TxRefPower.Value = m_mac.TxRefPower;
            m_Pos1MHzTxPower.Value = m_mac.Pos1MHzTxPower;
            m_Neg1MHzTxPower.Value = m_mac.Neg1MHzTxPower;
            m_BandPowersStartFreq.Value = m_mac.BandPowersStartFreq;
            m_BandPowersStopFreq.Value = m_mac.BandPowersStopFreq;
            m_TxRefIndex.Value = m_mac.TxRefIndex;

			CheckBluetoothErrors();
		}

		private double ComputeOmegaO()
		{
			return 0;
		}

		/// <summary>
		/// Skips everything when the sweep's peak envelope power is zero or negative, leaving the
		/// previous stored level. Otherwise the stored level is 10·log10(power) + 10, so a power of
		/// 0.01 gives -10.
		/// </summary>
		private void UpdateTriggerLevel()
		{
			
			if (m_mac.MaxRfEnvPower > 0)
			{
				m_MaxRFEnvPower.Value = 10 * Math.Log10(m_mac.MaxRfEnvPower) + 10;
			}
			else
			{
				return;
			}
			
			double maxRFEnvPower = m_MaxRFEnvPower.Value;
			
            // The trigger is only retuned when the new level differs from the last detected peak
            // by more than 0.5. A level of -10 against -10.3 changes nothing; -10 against -11
            // updates the peak and, in relative RF burst mode, adjusts the trigger.
            if (Math.Abs(maxRFEnvPower - m_detectedPeakPower.Value) > Constants.RELATIVE_TRIGGER_RESET_THRESHOLD)
			{
                m_detectedPeakPower.Value = maxRFEnvPower;
                if (TriggerUtils.IsRfBurstRel(m_data))
				{
					TriggerUtils.AdjustRfBurstRel(m_mac, m_data, maxRFEnvPower);
				}
			}
            
		}

		/// <summary>
		/// Posts the enum name of any status other than NoWarnings as an advisory; nothing is
		/// posted for NoWarnings.
		/// </summary>
		private void CheckBluetoothErrors()
		{
			BTAcpEnums.ErrorStatus errorStatus = m_mac.BluetoothResult_ErrorStatus;
			if (errorStatus != BTAcpEnums.ErrorStatus.NoWarnings)
			{
			    m_messageService.PostAdvisoryMsg(errorStatus.ToString());
			}
		}
		
		/// <summary>
		/// Writes 10·log10(value) plus an offset from IoUtils for each input element, so output
		/// must already be at least as long as input; GetFFTData resizes it first. An input of 1e-3
		/// maps to -30 plus the offset, and a zero input yields negative infinity.
		/// </summary>
		private void ConvertMagSqrTodBm(ArraySegmentEx<float> input, ArraySegmentEx<float> output)
		{
			double delta = IoUtils.GetVoltsSqToDbmForInput();

			for (int i = 0; i < input.Length; i++)
			{
				output[i] = (float)(10 * Math.Log10(input[i]) + delta);
			}
		}

	}
}
