/*
 * Publishes the results of an IbemSweep run into parameters and traces held in a shared data
 * dictionary, and resolves every parameter once at construction. PrepareResources must run before
 * any results call: it reserves the reusable array segments that the conversion and copy steps
 * fill in place. When a sweep completes, the sample timing, RF envelope, spectrum, band powers,
 * scalar powers, trace-array slots and trigger level are updated in that order. New-data events
 * refresh only the band powers and scalar results. Bluetooth error statuses reported by the sweep
 * are posted as advisory messages.
 */
using System;
using BriroDor.GpsaTypes;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Types;
using BriroDor.Utils;
using Agilent.SAPhysics;
using Agilent.SAPhysics.Interfaces1;
using Agilent.SAPhysics.Interfaces13;
using Agilent.SAPhysics.Interfaces17;
using Agilent.SAPhysics.Interfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.IbemMeasurement
{
    public class IbemSweepResultsManager
    {
        IDataDictionary m_data;
        IbemSweep m_mac;
        IMessageService m_messageService;

        IAmplitudeParameter m_TxRefPower;
        IRelativeAmplitudeParameter m_Pos1MHzTxPower;
        IRelativeAmplitudeParameter m_Neg1MHzTxPower;
        IFrequencyParameter m_BandPowersStartFreq;
        IFrequencyParameter m_BandPowersStopFreq;
        IIntParameter m_TxRefIndex;
        IFrequencyParameter m_CenterFrequency;
        IFrequencyParameter m_Span;
        IFrequencyParameter m_displayCF;
        IDoubleParameter m_StartFreq;
        IDoubleParameter m_DeltaFreq;
        IIntParameter m_FftPoints;
        IIntParameter m_DemodPoints;
        IDoubleParameter m_SampleInterval;
        IIntParameter m_envlopePoints;
        ITimeParameter m_DisplayTime;
        IIntParameter m_CurrentBurst;
        IDoubleParameter m_detectedPeakPower;
        IAmplitudeParameter m_MaxRFEnvPower;

        public IIntParameter CurrentBurst
        {
            get { return m_CurrentBurst; }
        }

        /// <summary>
        /// The two array managers are stored before InitializeDataObjects runs, but no segment is
        /// allocated until PrepareResources is called.
        /// </summary>
        public IbemSweepResultsManager(IDataDictionary dd, IbemSweep mac, IMessageService messageService,
            global::Common.MemoryManager.ArrayManager<float> arrayMgrFloat, global::Common.MemoryManager.ArrayManager<double> arrayMgrDouble)
        {
            m_data = dd;
            m_mac = mac;
            m_messageService = messageService;
            m_ArrayManagerFloat = arrayMgrFloat;
            m_ArrayManagerDouble = arrayMgrDouble; 
            InitializeDataObjects();
        }

        /// <summary>
        /// Looks up each parameter by its exact dictionary key, spaces included, and caches the
        /// reference so that the results methods only set values and never search again.
        /// </summary>
        void InitializeDataObjects()
        {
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
            m_envlopePoints = m_data.SafeGet<IIntParameter>("EnvelopePoints");
            m_DisplayTime = m_data.SafeGet<ITimeParameter>("DisplayTime");
            m_CurrentBurst = m_data.SafeGet<IIntParameter>("CurrentBurst");
            m_detectedPeakPower = (IDoubleParameter)m_data.SafeGet("DetectedPeakPowerLevelRFBurstRel");
            m_MaxRFEnvPower = (IAmplitudeParameter)m_data.SafeGet("MaxRFEnvPower");

            m_SpectumTrace = m_data.SafeGet<SAListParameter<float>>("SpectrumTrace");
            m_RfEnvelopeTrace = m_data.SafeGet<SAListParameter<float>>("RfEnvelopeTrace");
            m_IqRawDataTrace = m_data.SafeGet<SAListParameter<float>>("IqRawDataTrace");


        }

        #region Array Memory Management

        /// <summary>
        /// Capacity reserved for each float segment; the band-power segments get a fixed 81 slots
        /// instead.
        /// </summary>
        int m_MaxAcqPoints = Constants.MaxAcqPoints;
        global::Common.MemoryManager.ArrayManager<float> m_ArrayManagerFloat;
        global::Common.MemoryManager.ArraySegmentEx<float> m_Spec_Data_dBm = new global::Common.MemoryManager.ArraySegmentEx<float>();
        global::Common.MemoryManager.ArrayManager<double> m_ArrayManagerDouble;
        global::Common.MemoryManager.ArraySegmentEx<double> m_BandPowersArray = new global::Common.MemoryManager.ArraySegmentEx<double>();
        global::Common.MemoryManager.ArraySegmentEx<float> m_IQ_Data_dBm_Copy = new global::Common.MemoryManager.ArraySegmentEx<float>();
        global::Common.MemoryManager.ArraySegmentEx<float> m_Spec_Data_dBm_Copy = new global::Common.MemoryManager.ArraySegmentEx<float>();
        global::Common.MemoryManager.ArraySegmentEx<double> m_BandPowers_Copy = new global::Common.MemoryManager.ArraySegmentEx<double>();

        /// <summary>
        /// Each segment is allocated at full capacity and then resized to zero, so it keeps its
        /// storage but reports no data until a results step resizes it. The traces then get
        /// placeholder values.
        /// </summary>
        public void PrepareResources()
        {
            m_ArrayManagerFloat.AllocSegment(m_Spec_Data_dBm, m_MaxAcqPoints);
            m_Spec_Data_dBm.Resize(0);
            m_ArrayManagerDouble.AllocSegment(m_BandPowersArray, 81);
            m_BandPowersArray.Resize(0);
            m_ArrayManagerFloat.AllocSegment(m_IQ_Data_dBm_Copy, m_MaxAcqPoints);
            m_IQ_Data_dBm_Copy.Resize(0);
            m_ArrayManagerFloat.AllocSegment(m_Spec_Data_dBm_Copy, m_MaxAcqPoints);
            m_Spec_Data_dBm_Copy.Resize(0);
            m_ArrayManagerDouble.AllocSegment(m_BandPowers_Copy, 81);
            m_BandPowers_Copy.Resize(0);

            ClearTraces();
            ClearArray();
        }

        /// <summary>
        /// Puts the traces and segment lengths back into the same placeholder state that
        /// PrepareResources ends in.
        /// </summary>
        public void ReleaseResources()
        {
            ClearTraces();
            ClearArray();
        }

        private void ClearTraces()
        {
            // One-element placeholders; band powers use NaN rather than zero, and the raw IQ trace
            // holds two -999 entries.
            m_SpectumTrace.Value = new SAListValue<float>(new float[] { 0f });
            m_RfEnvelopeTrace.Value = new SAListValue<float>(new float[] { 0f });
            m_BandPowers.Value = new SAListValue<double>(new double[] { double.NaN });
            m_IqRawDataTrace.Value = new SAListValue<float>(new float[] { -999, -999 });

            // Mirrors the freshly cleared envelope and spectrum into trace-array slots 0 and 1, so
            // this needs an array of at least two entries.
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
        #region Get Results

        private SAListParameter<float> m_SpectumTrace;
        private SAListParameter<float> m_RfEnvelopeTrace;
        private SAListParameter<float> m_IqRawDataTrace;
        private SAListParameter<double> m_BandPowers;
        private SAListParameterArray<float> m_traceArray;

        public void GetResultsOnMacComplete()
        {
            // The time between samples assumes the first and last points sit at the sweep's ends.
            // For example, 1001 points over a 1 ms sweep give 1 µs.
            m_SampleInterval.Value = m_mac.SweepTime / (m_mac.IQ_Data_dBm.Count-1);
            m_DisplayTime.Value = m_mac.SweepTime;

            m_envlopePoints.Value = m_mac.IQ_Data_dBm.Count;

            // GetFFTData copies the spectrum into every trace-array slot, so GetTraceArray has to
            // run after it to put the envelope back into slot 0.
            GetRFEnvelopeData();
            GetFFTData();
            GetMacResults();
            GetTraceArray();
            UpdateTriggerLevel();
        }

        /// <summary>
        /// Refreshes only band powers and scalar results; the envelope, spectrum and trigger level
        /// keep their last values.
        /// </summary>
        public void GetResultsOnMacNewData()
        {
            GetMacResults();
        }

        private void GetRFEnvelopeData()
        {
            // Sizes the copy segment to the incoming count before the utility copies into it and
            // wraps it as the trace value.
            m_IQ_Data_dBm_Copy.Resize(m_mac.IQ_Data_dBm.Count);
            m_RfEnvelopeTrace.Value = Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue(m_mac.IQ_Data_dBm, m_IQ_Data_dBm_Copy);
        }

        private void GetFFTData()
        {
            // With no spectrum output, every frequency-axis parameter and trace keeps its previous
            // value.
            if (m_mac.SpecTraceOut != null)
            {
                //Get and Compute Frequency Axis
                double span = m_mac.BandPowersStopFreq - m_mac.BandPowersStartFreq;
                int fftLength = m_mac.SpecTraceOut.Count;

                m_FftPoints.Value = fftLength;
                m_Span.Value = span;
                // The frequency axis comes from the band-power limits. For example, 2.400 to 2.480
                // GHz gives an 80 MHz span, 1024 points give 78125 Hz per bin, and the display
                // centre is 2.440 GHz.
                double deltaFreq = span / fftLength;
                m_DeltaFreq.Value = deltaFreq;
                m_StartFreq.Value = m_mac.BandPowersStartFreq;
                m_displayCF.Value = m_mac.BandPowersStartFreq + span /2.0;

                if (fftLength > 0)
                { 
                    m_Spec_Data_dBm.Resize(fftLength);
                }
                // A single-point or empty spectrum is published as one zero, not converted.
                if (fftLength > 1)
                {
                    // Convert to dBm
                    ConvertMagSqrTodBm(m_mac.SpecTraceOut, m_Spec_Data_dBm);
                }
                else
                {
                    //set your result to zero
                    m_Spec_Data_dBm.Resize(1);
                    m_Spec_Data_dBm.CopyFrom(new float[] { 0 });
                }
                //Copy resulting array back to dictionary
                m_SpectumTrace.Value = Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue(m_Spec_Data_dBm, m_Spec_Data_dBm_Copy);
                // Every slot receives the spectrum here; GetTraceArray later restores slot 0 to
                // the envelope when called from GetResultsOnMacComplete.
                for (int i = 0; i < m_traceArray.Size; ++i)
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

        /// <summary>
        /// Band powers always go out as exactly 81 entries. If the sweep supplies 79, indices 79
        /// and 80 are filled with NaN. This relies on the 81-slot capacity reserved in
        /// PrepareResources.
        /// </summary>
        private void GetMacResults()
        {
            if (m_mac.BandPowers != null)
            {
                m_BandPowersArray.Resize(81);
                for (int index = 0; index < m_mac.BandPowers.Length; index++)
                {
                    m_BandPowersArray[index] = m_mac.BandPowers[index];
                }
                for (int index = m_mac.BandPowers.Length; index < m_BandPowersArray.Length; index++)
                {
                    m_BandPowersArray[index] = double.NaN;
                }
                m_BandPowers.Value = Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue(m_BandPowersArray, m_BandPowers_Copy);
            }
            else
            {
                // Without band powers from the sweep, a single NaN entry is published, matching
                // the cleared state.
                m_BandPowers.Value = new SAListValue<double>(new double[] { double.NaN });
            }

            m_TxRefPower.Value = m_mac.TxRefPower;
            m_Pos1MHzTxPower.Value = m_mac.Pos1MHzTxPower;
            m_Neg1MHzTxPower.Value = m_mac.Neg1MHzTxPower;
            m_BandPowersStartFreq.Value = m_mac.BandPowersStartFreq;
            m_BandPowersStopFreq.Value = m_mac.BandPowersStopFreq;
            m_TxRefIndex.Value = m_mac.TxRefIndex;

            // Runs on both the complete and new-data paths, so an error status is posted again on
            // each update while it persists.
            CheckBluetoothErrors();

        }

        private double ComputeOmegaO()
        {
            return 0;
        }


        #endregion Get Data from Mac

        #region Trigger Level
        /// <summary>
        /// Converts the peak envelope power with 10·log10(p)+10. For example, p = 0.01 gives -20 +
        /// 10 = -10. A non-positive power returns early because its logarithm is undefined, leaving
        /// both stored levels unchanged.
        /// </summary>
        void UpdateTriggerLevel()
        {
            if (m_mac.MaxRfEnvPower > 0)
            {
                m_MaxRFEnvPower.Value = 10 * Math.Log10(m_mac.MaxRfEnvPower) + 10;
            }
            else
            {
                return;
            }

            var maxRFEnvPower = m_MaxRFEnvPower.Value;

            // overwrite detected peak with present results
            if (Math.Abs(maxRFEnvPower - m_detectedPeakPower.Value) > 0.5)
            {
                m_detectedPeakPower.Value = maxRFEnvPower;

                // The trigger is re-adjusted only when the dictionary's trigger setting is
                // RF-burst-relative. The stored peak is updated either way.
                if (BriroDor.Measurements.Misc.TriggerUtils.IsRfBurstRel(m_data))
                {
                    BriroDor.Measurements.Misc.TriggerUtils.AdjustRfBurstRel(m_mac, m_data, maxRFEnvPower);
                }
            }
        }

        #endregion ADJUST TRIGGER LEVEL


        #region ERROR MANAGEMENT

        /// <summary>
        /// The advisory text is the enum member's name. NoError posts nothing.
        /// </summary>
        void CheckBluetoothErrors()
        {
            IbemEnums.ErrorStatus err = m_mac.BluetoothResult_ErrorStatus;
            if (err != IbemEnums.ErrorStatus.NoError)
            {
                m_messageService.PostAdvisoryMsg(err.ToString());
            }
        }
        #endregion ERROR HANDLING

        #region Array Converters

        /// <summary>
        /// Applies 10·log10 plus the input's volts-squared-to-dBm offset in place, so a magnitude
        /// of 1e-3 becomes -30 plus that offset. The output must be at least as long as the input;
        /// GetFFTData resizes it to the spectrum length first.
        /// </summary>
        void ConvertMagSqrTodBm(global::Common.MemoryManager.ArraySegmentEx<float> input, global::Common.MemoryManager.ArraySegmentEx<float> output)
        {
            double magSqrTodBmOffset = IoUtils.GetVoltsSqToDbmForInput();
            for (int i = 0; i < input.Length; i++)
            {
                output[i] = (float)(10 * Math.Log10((input[i])) + magSqrTodBmOffset);
            }
        }

        #endregion
    }
}
