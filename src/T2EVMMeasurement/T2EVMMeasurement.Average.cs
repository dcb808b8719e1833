/*
 * Folds the latest single-acquisition results of the measurement into running averages and
 * publishes them. When averaging is off or the count is 1, the results pass straight through
 * instead. Each scalar result is read from the data dictionary as a pair: the per-acquisition
 * value under the NAvg key and the reported value under the plain key, with the running value kept
 * in a per-result _tmp field carried across calls. Per-carrier, per-frequency and per-symbol
 * traces are averaged or copied array by array into _Avg buffers. The amplitude-vs-frequency
 * traces can be shown relative to a stored reference trace, and peak-to-peak spans of amplitude,
 * phase and group delay are taken from the resulting buffers. Every non-null buffer is then
 * converted to a list value and written to its vector parameter; the averaging counter is only
 * read here, never advanced.
 */
using Agilent.Common.MemoryManager;
using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI.Scpi;
using System;
using System.Collections.Generic;
using System.Linq;
using BriroDor.MacUtilities;
using BriroDor.Application;
using BriroDor.InstConfInterfaces;
using BriroDor.Graph.DrawEngine;
using InstConfiguration;
using System.Diagnostics;
using Keysight.SA.InstConfInterfaces;
using Keysight.SA.Application;
using Keysight.SA.Graph.DrawEngine;
using Keysight.SA.Hooks;
using Keysight.SAPhysics.Interfaces30;


namespace BriroDor.Measurements.T2EVMMeasurement
{
    public partial class T2EVMMeasurement : MeasurementBase, IIQCaptureMeasurement
    {
        /// <summary>
        /// Takes no arguments and returns nothing. It reads the class's running fields, trace
        /// buffers and dictionary parameters, and all of its output goes back into them and into
        /// the vector parameters.
        /// </summary>
        private void Average()
        {
            // Set only on the averaging path when the amplitude _Avg buffers were overwritten with
            // reference-relative values. It tells the step after publishing to copy the saved
            // un-normalized averages back.
            bool ampNormalized = false;
            #region Skew, BB Power, and Scalar Measurement Results
            // Each result has two keys: the plain name holds the reported value and the NAvg name
            // holds the latest acquisition alone. This method writes only the plain keys and only
            // reads the NAvg keys.
            var fetchTrigDelay = DataDictionary.SafeGet<IDoubleParameter>("TrigDelay");
            var fetchTrigDelayNAvg = DataDictionary.SafeGet<IDoubleParameter>("TrigDelayNAvg");
            var fetchPower = DataDictionary.SafeGet<IDoubleParameter>("ChannelPower");
            var fetchPowerNAvg = DataDictionary.SafeGet<IDoubleParameter>("ChannelPowerNAvg");
            var fetchMER = DataDictionary.SafeGet<IDoubleParameter>("MER");
            var fetchMERNAvg = DataDictionary.SafeGet<IDoubleParameter>("MERNAvg");
            var fetchEVM = DataDictionary.SafeGet<IDoubleParameter>("EVM");
            var fetchEVMNAvg = DataDictionary.SafeGet<IDoubleParameter>("EVMNAvg");
            var fetchMagErr = DataDictionary.SafeGet<IDoubleParameter>("MagErr");
            var fetchMagErrNAvg = DataDictionary.SafeGet<IDoubleParameter>("MagErrNAvg");
            var fetchPErr = DataDictionary.SafeGet<IDoubleParameter>("PErr");
            var fetchPErrNAvg = DataDictionary.SafeGet<IDoubleParameter>("PErrNAvg");
            var fetchFreqError = DataDictionary.SafeGet<IDoubleParameter>("FrequencyError");
            var fetchFreqErrorNAvg = DataDictionary.SafeGet<IDoubleParameter>("FrequencyErrorNAvg");
            var fetchQE = DataDictionary.SafeGet<IDoubleParameter>("QE");
            var fetchQENAvg = DataDictionary.SafeGet<IDoubleParameter>("QENAvg");
            var fetchAI = DataDictionary.SafeGet<IDoubleParameter>("AI");
            var fetchAINAvg = DataDictionary.SafeGet<IDoubleParameter>("AINAvg");
            var fetchAIdB = DataDictionary.SafeGet<IDoubleParameter>("AIdB");
            var fetchAIdBNAvg = DataDictionary.SafeGet<IDoubleParameter>("AIdBNAvg");
            var fetchTimingSkew = DataDictionary.SafeGet<IDoubleParameter>("TimingSkew");
            var fetchTimingSkewNAvg = DataDictionary.SafeGet<IDoubleParameter>("TimingSkewNAvg");
            var fetchClockErr = DataDictionary.SafeGet<IDoubleParameter>("ClockErr");
            var fetchClockErrNAvg = DataDictionary.SafeGet<IDoubleParameter>("ClockErrNAvg");
            var fetchDataMER = DataDictionary.SafeGet<IDoubleParameter>("DataMER");
            var fetchDataMERNAvg = DataDictionary.SafeGet<IDoubleParameter>("DataMERNAvg");
            var fetchL1PreMER = DataDictionary.SafeGet<IDoubleParameter>("L1PreMER");
            var fetchL1PreMERNAvg = DataDictionary.SafeGet<IDoubleParameter>("L1PreMERNAvg");
            var fetchL1PostMER = DataDictionary.SafeGet<IDoubleParameter>("L1PostMER");
            var fetchL1PostMERNAvg = DataDictionary.SafeGet<IDoubleParameter>("L1PostMERNAvg");
            var fetchP2PilotMER = DataDictionary.SafeGet<IDoubleParameter>("P2PilotMER");
            var fetchP2PilotMERNAvg = DataDictionary.SafeGet<IDoubleParameter>("P2PilotMERNAvg");
            var fetchCPMER = DataDictionary.SafeGet<IDoubleParameter>("CPMER");
            var fetchCPMERNAvg = DataDictionary.SafeGet<IDoubleParameter>("CPMERNAvg");
            var fetchSPMER = DataDictionary.SafeGet<IDoubleParameter>("SPMER");
            var fetchSPMERNAvg = DataDictionary.SafeGet<IDoubleParameter>("SPMERNAvg");
            var fetchFCPMER = DataDictionary.SafeGet<IDoubleParameter>("FCPMER");
            var fetchFCPMERNAvg = DataDictionary.SafeGet<IDoubleParameter>("FCPMERNAvg");
            var fetchDataEVM = DataDictionary.SafeGet<IDoubleParameter>("DataEVM");
            var fetchDataEVMNAvg = DataDictionary.SafeGet<IDoubleParameter>("DataEVMNAvg");
            var fetchL1PreEVM = DataDictionary.SafeGet<IDoubleParameter>("L1PreEVM");
            var fetchL1PreEVMNAvg = DataDictionary.SafeGet<IDoubleParameter>("L1PreEVMNAvg");
            var fetchL1PostEVM = DataDictionary.SafeGet<IDoubleParameter>("L1PostEVM");
            var fetchL1PostEVMNAvg = DataDictionary.SafeGet<IDoubleParameter>("L1PostEVMNAvg");
            var fetchP2PilotEVM = DataDictionary.SafeGet<IDoubleParameter>("P2PilotEVM");
            var fetchP2PilotEVMNAvg = DataDictionary.SafeGet<IDoubleParameter>("P2PilotEVMNAvg");
            var fetchCPEVM = DataDictionary.SafeGet<IDoubleParameter>("CPEVM");
            var fetchCPEVMNAvg = DataDictionary.SafeGet<IDoubleParameter>("CPEVMNAvg");
            var fetchSPEVM = DataDictionary.SafeGet<IDoubleParameter>("SPEVM");
            var fetchSPEVMNAvg = DataDictionary.SafeGet<IDoubleParameter>("SPEVMNAvg");
            var fetchFCPEVM = DataDictionary.SafeGet<IDoubleParameter>("FCPEVM");
            var fetchFCPEVMNAvg = DataDictionary.SafeGet<IDoubleParameter>("FCPEVMNAvg");


            // Averaging applies only when it is enabled and the requested count exceeds 1. With
            // averaging off or a count of 1, the else branch reports the latest values unchanged
            // and leaves every _tmp field as it was.
            if (((IParameter<bool>)_averageState).Value && ((IParameter<int>)_averageNumber).Value > 1)
            {
                // Averaging
                // Trigger Delay
                if (!Double.IsNaN(fetchTrigDelayNAvg.Value))
                {
                    // DoAverage is given the new value, the previous running value and the current
                    // counter, and its result becomes the new running value, stored back in the
                    // field and published. A NaN acquisition is skipped entirely, so both the
                    // running value and the reported value keep what they held before.
                    TriggerDelayAvg_tmp = Averaging.DoAverage(fetchTrigDelayNAvg.Value, TriggerDelayAvg_tmp, ((IParameter<int>)_averageCounter).Value, Averaging.AverageType.Scalar);
                    fetchTrigDelay.Value = TriggerDelayAvg_tmp;
                }
                // Power
                if (!Double.IsNaN(fetchPowerNAvg.Value))
                {
                    PowerAvg_tmp = Averaging.DoAverage(fetchPowerNAvg.Value, PowerAvg_tmp, ((IParameter<int>)_averageCounter).Value, Averaging.AverageType.Scalar);
                    fetchPower.Value = PowerAvg_tmp;
                }

                if (!Double.IsNaN(fetchEVMNAvg.Value))
                {
                    // EVM is the only scalar that also drives another result on this path.
                    EVMAvg_tmp = Averaging.DoAverage(fetchEVMNAvg.Value, EVMAvg_tmp, ((IParameter<int>)_averageCounter).Value, Averaging.AverageType.Scalar);
                    fetchEVM.Value = EVMAvg_tmp;
                    // MER is not averaged on its own here; it is derived from the averaged EVM
                    // percentage as -20·log10(EVM/100). For example, an averaged EVM of 1 gives 40
                    // and 10 gives 20, and an EVM of 0 gives positive infinity.
                    fetchMER.Value = -20 * Math.Log10(fetchEVM.Value / 100);
                }

                if (!Double.IsNaN(fetchMagErrNAvg.Value))
                {
                    MagErrAvg_tmp = Averaging.DoAverage(fetchMagErrNAvg.Value, MagErrAvg_tmp, ((IParameter<int>)_averageCounter).Value, Averaging.AverageType.Scalar);
                    fetchMagErr.Value = MagErrAvg_tmp;
                }

                if (!Double.IsNaN(fetchPErrNAvg.Value))
                {
                    PhaseErrAvg_tmp = Averaging.DoAverage(fetchPErrNAvg.Value, PhaseErrAvg_tmp, ((IParameter<int>)_averageCounter).Value, Averaging.AverageType.Scalar);
                    fetchPErr.Value = PhaseErrAvg_tmp;
                }

                if (!Double.IsNaN(fetchFreqErrorNAvg.Value))
                {
                    FreqErrAvg_tmp = Averaging.DoAverage(fetchFreqErrorNAvg.Value, FreqErrAvg_tmp, ((IParameter<int>)_averageCounter).Value, Averaging.AverageType.Scalar);
                    fetchFreqError.Value = FreqErrAvg_tmp;
                }

                if (!Double.IsNaN(fetchQENAvg.Value))
                {
                    QEAvg_tmp = Averaging.DoAverage(fetchQENAvg.Value, QEAvg_tmp, ((IParameter<int>)_averageCounter).Value, Averaging.AverageType.Scalar);
                    fetchQE.Value = QEAvg_tmp;
                }

                if (!Double.IsNaN(fetchAINAvg.Value))
                {
                    AIAvg_tmp = Averaging.DoAverage(fetchAINAvg.Value, AIAvg_tmp, ((IParameter<int>)_averageCounter).Value, Averaging.AverageType.Scalar);
                    fetchAI.Value = AIAvg_tmp;
                }

                if (!Double.IsNaN(fetchAIdBNAvg.Value))
                {
                    AIdBAvg_tmp = Averaging.DoAverage(fetchAIdBNAvg.Value, AIdBAvg_tmp, ((IParameter<int>)_averageCounter).Value, Averaging.AverageType.Scalar);
                    fetchAIdB.Value = AIdBAvg_tmp;
                }

                if (!Double.IsNaN(fetchTimingSkewNAvg.Value))
                {
                    TimingSkew_tmp = Averaging.DoAverage(fetchTimingSkewNAvg.Value, TimingSkew_tmp, ((IParameter<int>)_averageCounter).Value, Averaging.AverageType.Scalar);
                    // Only the published value is multiplied by 1e6; the running field stays
                    // unscaled so later averages combine values in the same unit. For example, a
                    // running value of 2.5e-9 is published as 2.5e-3.
                    fetchTimingSkew.Value = TimingSkew_tmp * 1e6;
                }

                if (!Double.IsNaN(fetchClockErrNAvg.Value))
                {
                    ClockErr_tmp = Averaging.DoAverage(fetchClockErrNAvg.Value, ClockErr_tmp, ((IParameter<int>)_averageCounter).Value, Averaging.AverageType.Scalar);
                    fetchClockErr.Value = ClockErr_tmp;
                }

                // Unlike the overall MER, the per-segment MER results are averaged directly from
                // their own NAvg values rather than derived from the matching EVM averages.
                if (!Double.IsNaN(fetchDataMERNAvg.Value))
                {
                    DataMERAvg_tmp = Averaging.DoAverage(fetchDataMERNAvg.Value, DataMERAvg_tmp, ((IParameter<int>)_averageCounter).Value, Averaging.AverageType.Scalar);
                    fetchDataMER.Value = DataMERAvg_tmp;
                }

                if (!Double.IsNaN(fetchL1PreMERNAvg.Value))
                {
                    L1PreMERAvg_tmp = Averaging.DoAverage(fetchL1PreMERNAvg.Value, L1PreMERAvg_tmp, ((IParameter<int>)_averageCounter).Value, Averaging.AverageType.Scalar);
                    fetchL1PreMER.Value = L1PreMERAvg_tmp;
                }

                if (!Double.IsNaN(fetchL1PostMERNAvg.Value))
                {
                    L1PostMERAvg_tmp = Averaging.DoAverage(fetchL1PostMERNAvg.Value, L1PostMERAvg_tmp, ((IParameter<int>)_averageCounter).Value, Averaging.AverageType.Scalar);
                    fetchL1PostMER.Value = L1PostMERAvg_tmp;
                }

                if (!Double.IsNaN(fetchP2PilotMERNAvg.Value))
                {
                    P2PilotMERAvg_tmp = Averaging.DoAverage(fetchP2PilotMERNAvg.Value, P2PilotMERAvg_tmp, ((IParameter<int>)_averageCounter).Value, Averaging.AverageType.Scalar);
                    fetchP2PilotMER.Value = P2PilotMERAvg_tmp;
                }

                if (!Double.IsNaN(fetchCPMERNAvg.Value))
                {
                    CPMERAvg_tmp = Averaging.DoAverage(fetchCPMERNAvg.Value, CPMERAvg_tmp, ((IParameter<int>)_averageCounter).Value, Averaging.AverageType.Scalar);
                    fetchCPMER.Value = CPMERAvg_tmp;
                }

                if (!Double.IsNaN(fetchSPMERNAvg.Value))
                {
                    SPMERAvg_tmp = Averaging.DoAverage(fetchSPMERNAvg.Value, SPMERAvg_tmp, ((IParameter<int>)_averageCounter).Value, Averaging.AverageType.Scalar);
                    fetchSPMER.Value = SPMERAvg_tmp;
                }

                if (!Double.IsNaN(fetchFCPMERNAvg.Value))
                {
                    FCPMERAvg_tmp = Averaging.DoAverage(fetchFCPMERNAvg.Value, FCPMERAvg_tmp, ((IParameter<int>)_averageCounter).Value, Averaging.AverageType.Scalar);
                    fetchFCPMER.Value = FCPMERAvg_tmp;
                }

                if (!Double.IsNaN(fetchDataEVMNAvg.Value))
                {
                    DataEVMAvg_tmp = Averaging.DoAverage(fetchDataEVMNAvg.Value, DataEVMAvg_tmp, ((IParameter<int>)_averageCounter).Value, Averaging.AverageType.Scalar);
                    fetchDataEVM.Value = DataEVMAvg_tmp;
                }

                if (!Double.IsNaN(fetchL1PreEVMNAvg.Value))
                {
                    L1PreEVMAvg_tmp = Averaging.DoAverage(fetchL1PreEVMNAvg.Value, L1PreEVMAvg_tmp, ((IParameter<int>)_averageCounter).Value, Averaging.AverageType.Scalar);
                    fetchL1PreEVM.Value = L1PreEVMAvg_tmp;
                }

                if (!Double.IsNaN(fetchL1PostEVMNAvg.Value))
                {
                    L1PostEVMAvg_tmp = Averaging.DoAverage(fetchL1PostEVMNAvg.Value, L1PostEVMAvg_tmp, ((IParameter<int>)_averageCounter).Value, Averaging.AverageType.Scalar);
                    fetchL1PostEVM.Value = L1PostEVMAvg_tmp;
                }

                if (!Double.IsNaN(fetchP2PilotEVMNAvg.Value))
                {
                    P2PilotEVMAvg_tmp = Averaging.DoAverage(fetchP2PilotEVMNAvg.Value, P2PilotEVMAvg_tmp, ((IParameter<int>)_averageCounter).Value, Averaging.AverageType.Scalar);
                    fetchP2PilotEVM.Value = P2PilotEVMAvg_tmp;
                }

                if (!Double.IsNaN(fetchCPEVMNAvg.Value))
                {
                    CPEVMAvg_tmp = Averaging.DoAverage(fetchCPEVMNAvg.Value, CPEVMAvg_tmp, ((IParameter<int>)_averageCounter).Value, Averaging.AverageType.Scalar);
                    fetchCPEVM.Value = CPEVMAvg_tmp;
                }

                if (!Double.IsNaN(fetchSPEVMNAvg.Value))
                {
                    SPEVMAvg_tmp = Averaging.DoAverage(fetchSPEVMNAvg.Value, SPEVMAvg_tmp, ((IParameter<int>)_averageCounter).Value, Averaging.AverageType.Scalar);
                    fetchSPEVM.Value = SPEVMAvg_tmp;
                }

                if (!Double.IsNaN(fetchFCPEVMNAvg.Value))
                {
                    FCPEVMAvg_tmp = Averaging.DoAverage(fetchFCPEVMNAvg.Value, FCPEVMAvg_tmp, ((IParameter<int>)_averageCounter).Value, Averaging.AverageType.Scalar);
                    fetchFCPEVM.Value = FCPEVMAvg_tmp;
                }

                // The presence of the per-carrier MER trace gates the whole channel-response
                // block. The other trace arrays inside it are used without their own null checks.
                if (m_MERvsCarr != null)
                {
                    // The array form of DoAverage leaves its result in the _Avg buffer passed to
                    // it, using the same counter as the scalars. Those buffers carry the running
                    // average from call to call.
                    Averaging.DoAverage(m_EVMvsCarr, m_EVMvsCarr_Avg, ((IParameter<int>)_averageCounter).Value, Averaging.AverageType.Scalar);
                    // The per-carrier MER buffer is rebuilt from the averaged EVM trace with the
                    // same formula as the scalar MER, so the incoming m_MERvsCarr values are not
                    // used on this path.
                    for (int i = 0; i < m_EVMvsCarr_Avg.Length; i++)
                        m_MERvsCarr_Avg[i] = -20f * (float)Math.Log10(m_EVMvsCarr_Avg[i] / 100d);
                    // Amplitude, phase, group delay and amplitude-vs-time traces, each in two
                    // variants, are averaged independently. None of them is derived from another.
                    Averaging.DoAverage(m_AmpvsFreqV, m_AmpvsFreqV_Avg, ((IParameter<int>)_averageCounter).Value, Averaging.AverageType.Scalar);
                    Averaging.DoAverage(m_PhasevsFreqV, m_PhasevsFreqV_Avg, ((IParameter<int>)_averageCounter).Value, Averaging.AverageType.Scalar);
                    Averaging.DoAverage(m_GDvsFreqV, m_GDvsFreqV_Avg, ((IParameter<int>)_averageCounter).Value, Averaging.AverageType.Scalar);
                    Averaging.DoAverage(m_AmpvsTimeV, m_AmpvsTimeV_Avg, ((IParameter<int>)_averageCounter).Value, Averaging.AverageType.Scalar);
                    Averaging.DoAverage(m_AmpvsFreq2V, m_AmpvsFreq2V_Avg, ((IParameter<int>)_averageCounter).Value, Averaging.AverageType.Scalar);
                    Averaging.DoAverage(m_PhasevsFreq2V, m_PhasevsFreq2V_Avg, ((IParameter<int>)_averageCounter).Value, Averaging.AverageType.Scalar);
                    Averaging.DoAverage(m_GDvsFreq2V, m_GDvsFreq2V_Avg, ((IParameter<int>)_averageCounter).Value, Averaging.AverageType.Scalar);
                    Averaging.DoAverage(m_AmpvsTime2V, m_AmpvsTime2V_Avg, ((IParameter<int>)_averageCounter).Value, Averaging.AverageType.Scalar);

                    //Normalize here
                    if (((IParameter<bool>)m_NormalizeState).Value)
                    {
                        // Normalization needs a stored reference in m_PreviousCFRTrace and
                        // m_PreviousCFR2Trace; this method only reads those two arrays and
                        // publishes them.
                        if (((IParameter<bool>)m_RefTraceExistFlag).Value)
                        {
                            // Each max starts at float.MinValue and each min at float.MaxValue, so
                            // the first element replaces both. They track the span of each
                            // normalized trace for the Y reference set below.
                            float ampMinVal = float.MaxValue, ampMaxVal = float.MinValue, ampMinVal2 = float.MaxValue, ampMaxVal2 = float.MinValue;
                            for (int i = 0; i < m_AmpvsFreqV_Avg.Length; ++i)
                            {
                                // The un-normalized average is saved into m_CurrentCFRTrace before
                                // being replaced by its difference from the reference. For
                                // example, an average of -3.0 with a reference of -2.5 becomes
                                // -0.5, and the saved -3.0 is what gets restored after publishing.
                                m_CurrentCFRTrace[i] = m_AmpvsFreqV_Avg[i];
                                m_AmpvsFreqV_Avg[i] = m_AmpvsFreqV_Avg[i] - m_PreviousCFRTrace[i];
                                if (m_AmpvsFreqV_Avg[i] > ampMaxVal)
                                    ampMaxVal = m_AmpvsFreqV_Avg[i];
                                if (m_AmpvsFreqV_Avg[i] < ampMinVal)
                                    ampMinVal = m_AmpvsFreqV_Avg[i];

                                // The second amplitude trace shares this loop, which is bounded by
                                // the first trace's length. Both traces, both current buffers and
                                // both reference arrays must therefore be at least that long.
                                m_CurrentCFR2Trace[i] = m_AmpvsFreq2V_Avg[i];
                                m_AmpvsFreq2V_Avg[i] = m_AmpvsFreq2V_Avg[i] - m_PreviousCFR2Trace[i];

                                if (m_AmpvsFreq2V_Avg[i] > ampMaxVal2)
                                    ampMaxVal2 = m_AmpvsFreq2V_Avg[i];
                                if (m_AmpvsFreq2V_Avg[i] < ampMinVal2)
                                    ampMinVal2 = m_AmpvsFreq2V_Avg[i];
                            }
                            ampNormalized = true;

                            // When the adjust flag is Wait, each Y reference is set to the
                            // midpoint of its normalized span. For example, a max of 1.2 and a min
                            // of -0.8 give 0.2. The flag then moves to On, so later passes leave
                            // the references alone until something sets it back to Wait.
                            if (((IDataObject)base.DataDictionary.SafeGet<IEnumParameter>("AdjustNormalizeAmptdYAxisFlag")).Value.Equals(AdjustNormalizeYRefValueEnum.Wait))
                            {
                                ((IParameter<double>)base.DataDictionary.SafeGet<IDoubleParameter>("NormalizeYRefValueReg")).Value = (ampMaxVal + ampMinVal) / 2.0;
                                ((IParameter<double>)base.DataDictionary.SafeGet<IDoubleParameter>("NormalizeYRefValue2Reg")).Value = (ampMaxVal2 + ampMinVal2) / 2.0;
                                ((IDataObject)base.DataDictionary.SafeGet<IEnumParameter>("AdjustNormalizeAmptdYAxisFlag")).Value = AdjustNormalizeYRefValueEnum.On;
                            }
                        }
                        else
                        {
                            // Without a reference the averages stay un-normalized and are only
                            // copied into the current-trace buffers so those vectors still show
                            // data. Normalization is then switched off, so the next call takes the
                            // plain path and the error is posted only once.
                            m_AmpvsFreqV_Avg.CopyTo(m_CurrentCFRTrace);
                            m_AmpvsFreq2V_Avg.CopyTo(m_CurrentCFR2Trace);

                            ((IParameter<bool>)m_NormalizeState).Value = false;
                            // The message goes out under the SCPI execution-error status.
                            m_messageService.PostErrorMsg(
                                ScpiStatusNumber.ExecutionError,
                                "Store reference trace before turning on Normalize");
                        }
                    }
                    else
                    {
                        // Let the trace update even when Normalization state is off.
                        m_AmpvsFreqV_Avg.CopyTo(m_CurrentCFRTrace);
                        m_AmpvsFreq2V_Avg.CopyTo(m_CurrentCFR2Trace);
                    }
                }

                // The per-symbol data traces are gated on their own source array. Their MER buffer
                // is again derived from the averaged EVM buffer rather than averaged separately.
                if (m_DataEVMV != null)
                {
                    Averaging.DoAverage(m_DataEVMV, m_DataEVMV_Avg, ((IParameter<int>)_averageCounter).Value, Averaging.AverageType.Scalar);
                    for (int i = 0; i < m_DataEVMV_Avg.Length; i++)
                        m_DataMERV_Avg[i] = -20f * (float)Math.Log10(m_DataEVMV_Avg[i] / 100d);
                    Averaging.DoAverage(m_DataMagEV, m_DataMagEV_Avg, ((IParameter<int>)_averageCounter).Value, Averaging.AverageType.Scalar);
                    Averaging.DoAverage(m_DataPEV, m_DataPEV_Avg, ((IParameter<int>)_averageCounter).Value, Averaging.AverageType.Scalar);
                }
            }
            else
            { //copy current result to averaging buffers
                // On this path the _tmp running fields are not read or written. Each reported
                // value is the latest acquisition as it stands, NaN included.
                fetchTrigDelay.Value = fetchTrigDelayNAvg.Value;
                fetchPower.Value = fetchPowerNAvg.Value;
                // Here MER comes from its own NAvg value, while the averaging path derives it from
                // the averaged EVM.
                fetchMER.Value = fetchMERNAvg.Value;
                fetchEVM.Value = fetchEVMNAvg.Value;
                fetchMagErr.Value = fetchMagErrNAvg.Value;
                fetchPErr.Value = fetchPErrNAvg.Value;
                fetchFreqError.Value = fetchFreqErrorNAvg.Value;
                fetchQE.Value = fetchQENAvg.Value;
                fetchAI.Value = fetchAINAvg.Value;
                fetchAIdB.Value = fetchAIdBNAvg.Value;
                // The same 1e6 scale as the averaging path keeps the reported unit independent of
                // the averaging state.
                fetchTimingSkew.Value = fetchTimingSkewNAvg.Value * 1e6;
                fetchClockErr.Value = fetchClockErrNAvg.Value;
                fetchDataMER.Value = fetchDataMERNAvg.Value;
                fetchL1PreMER.Value = fetchL1PreMERNAvg.Value;
                fetchL1PostMER.Value = fetchL1PostMERNAvg.Value;
                fetchP2PilotMER.Value = fetchP2PilotMERNAvg.Value;
                fetchCPMER.Value = fetchCPMERNAvg.Value;
                fetchSPMER.Value = fetchSPMERNAvg.Value;
                fetchFCPMER.Value = fetchFCPMERNAvg.Value;
                fetchDataEVM.Value = fetchDataEVMNAvg.Value;
                fetchL1PreEVM.Value = fetchL1PreEVMNAvg.Value;
                fetchL1PostEVM.Value = fetchL1PostEVMNAvg.Value;
                fetchP2PilotEVM.Value = fetchP2PilotEVMNAvg.Value;
                fetchCPEVM.Value = fetchCPEVMNAvg.Value;
                fetchSPEVM.Value = fetchSPEVMNAvg.Value;
                fetchFCPEVM.Value = fetchFCPEVMNAvg.Value;
                // Copies run element by element over the source length, so each _Avg buffer must
                // be at least as long as its source. m_EVMvsCarr is indexed with the MER trace's
                // length.
                for (int i = 0; i < m_MERvsCarr.Length; i++)
                {
                    m_MERvsCarr_Avg[i] = m_MERvsCarr[i];
                    m_EVMvsCarr_Avg[i] = m_EVMvsCarr[i];
                }
                for (int i = 0; i < m_PhasevsFreqV.Length; i++)
                    m_PhasevsFreqV_Avg[i] = m_PhasevsFreqV[i];
                for (int i = 0; i < m_PhasevsFreq2V.Length; i++)
                    m_PhasevsFreq2V_Avg[i] = m_PhasevsFreq2V[i];

                // This applies the same normalization as the averaging path, but to the latest
                // traces. The raw trace goes to the current-trace buffer and the difference from
                // the reference goes into the _Avg buffer. ampNormalized stays false here, so the
                // _Avg buffers keep the differences after publishing.
                if (((IParameter<bool>)m_NormalizeState).Value)
                {
                    if (((IParameter<bool>)m_RefTraceExistFlag).Value)
                    {
                        float ampMinVal = float.MaxValue, ampMaxVal = float.MinValue, ampMinVal2 = float.MaxValue, ampMaxVal2 = float.MinValue;
                        for (int i = 0; i < m_AmpvsFreqV.Length; ++i)
                        {
                            m_CurrentCFRTrace[i] = m_AmpvsFreqV[i];
                            m_AmpvsFreqV_Avg[i] = m_AmpvsFreqV[i] - m_PreviousCFRTrace[i];
                            if (m_AmpvsFreqV_Avg[i] > ampMaxVal)
                                ampMaxVal = m_AmpvsFreqV_Avg[i];
                            if (m_AmpvsFreqV_Avg[i] < ampMinVal)
                                ampMinVal = m_AmpvsFreqV_Avg[i];
                        }
                        // The second trace gets its own loop bounded by its own length, unlike the
                        // shared loop on the averaging path.
                        for (int i = 0; i < m_AmpvsFreq2V.Length; ++i)
                        {
                            m_CurrentCFR2Trace[i] = m_AmpvsFreq2V[i];
                            m_AmpvsFreq2V_Avg[i] = m_AmpvsFreq2V[i] - m_PreviousCFR2Trace[i];
                            if (m_AmpvsFreq2V_Avg[i] > ampMaxVal2)
                                ampMaxVal2 = m_AmpvsFreq2V_Avg[i];
                            if (m_AmpvsFreq2V_Avg[i] < ampMinVal2)
                                ampMinVal2 = m_AmpvsFreq2V_Avg[i];
                        }

                        // This is the same one-shot Y-reference update as on the averaging path:
                        // the midpoints of the two spans are stored and the flag moves from Wait
                        // to On.
                        if (((IDataObject)base.DataDictionary.SafeGet<IEnumParameter>("AdjustNormalizeAmptdYAxisFlag")).Value.Equals(AdjustNormalizeYRefValueEnum.Wait))
                        {
                            ((IParameter<double>)base.DataDictionary.SafeGet<IDoubleParameter>("NormalizeYRefValueReg")).Value = (ampMaxVal + ampMinVal) / 2.0;
                            ((IParameter<double>)base.DataDictionary.SafeGet<IDoubleParameter>("NormalizeYRefValue2Reg")).Value = (ampMaxVal2 + ampMinVal2) / 2.0;
                            ((IDataObject)base.DataDictionary.SafeGet<IEnumParameter>("AdjustNormalizeAmptdYAxisFlag")).Value = AdjustNormalizeYRefValueEnum.On;
                        }
                    }
                    else
                    {
                        // When Ref Trace does not exist, tun off the normalization and copy the
                        // trace once so that graph does not have junk trace and then prompt the user to 
                        // store a reference trace before turning on the normalize.
                        m_AmpvsFreqV.CopyTo(m_CurrentCFRTrace);
                        // Unlike the averaging path, the _Avg buffers are overwritten with the raw
                        // traces as well, because on this branch they would otherwise keep stale
                        // contents.
                        m_AmpvsFreqV.CopyTo(m_AmpvsFreqV_Avg);
                        m_AmpvsFreq2V.CopyTo(m_CurrentCFR2Trace);
                        m_AmpvsFreq2V.CopyTo(m_AmpvsFreq2V_Avg);

                        ((IParameter<bool>)m_NormalizeState).Value = false;
                        // Normalization has already been turned off above, so this error is posted
                        // once and the following calls take the plain copy path.
                        m_messageService.PostErrorMsg(
                            ScpiStatusNumber.ExecutionError,
                            "Store reference trace before turning on Normalize");
                    }
                }
                else   //if normalize state is turned off
                {
                    // Let the trace update even when Normalization state is off.
                    m_AmpvsFreqV.CopyTo(m_CurrentCFRTrace);
                    // The raw trace goes to both the current-trace buffer and the _Avg buffer, so
                    // the published amplitude and current vectors match.
                    m_AmpvsFreqV.CopyTo(m_AmpvsFreqV_Avg);
                    m_AmpvsFreq2V.CopyTo(m_CurrentCFR2Trace);
                    m_AmpvsFreq2V.CopyTo(m_AmpvsFreq2V_Avg);
                }

                // Group delay and amplitude-vs-time buffers are copied after the normalization
                // block. Their order relative to it does not matter, since normalization touches
                // only the amplitude-vs-frequency buffers.
                for (int i = 0; i < m_GDvsFreqV.Length; i++)
                    m_GDvsFreqV_Avg[i] = m_GDvsFreqV[i];
                for (int i = 0; i < m_GDvsFreq2V.Length; i++)
                    m_GDvsFreq2V_Avg[i] = m_GDvsFreq2V[i];
                for (int i = 0; i < m_AmpvsTimeV.Length; i++)
                    m_AmpvsTimeV_Avg[i] = m_AmpvsTimeV[i];
                for (int i = 0; i < m_AmpvsTime2V.Length; i++)
                    m_AmpvsTime2V_Avg[i] = m_AmpvsTime2V[i];

                // All four data traces are copied over m_DataEVMV's length, so the other three
                // sources and all four buffers must be at least that long.
                if (m_DataEVMV != null)
                {
                    for (int i = 0; i < m_DataEVMV.Length; i++)
                    {
                        m_DataEVMV_Avg[i] = m_DataEVMV[i];
                        m_DataMERV_Avg[i] = m_DataMERV[i];
                        m_DataMagEV_Avg[i] = m_DataMagEV[i];
                        m_DataPEV_Avg[i] = m_DataPEV[i];
                    }
                }
            }
            #endregion
            #region Ampead Measurement Results
            //Peak-peak Calculation
            double ampPeakvar = double.MinValue;
            // If no element is scanned, a max and min stay at these sentinels and their
            // difference, MinValue − MaxValue, overflows to negative infinity.
            double ampPeakval2 = double.MaxValue;

            double phasePeakvar = double.MinValue;
            double phasePeakval2 = double.MaxValue;

            double gdPeakvar = double.MinValue;
            double gdPeakval2 = double.MaxValue;
            // Amplitude and phase share one loop bounded by the amplitude length, so the phase
            // buffer must be at least as long. The spans use whatever the _Avg buffers hold now,
            // which is the reference-relative trace whenever normalization ran.
            int iarrLen = m_AmpvsFreqV_Avg.Length;

            for (int i = 0; i < iarrLen; i++)
            {
                double tempampdata = (double)m_AmpvsFreqV_Avg[i];

                if (ampPeakvar < tempampdata)
                    ampPeakvar = (double)tempampdata;
                if (ampPeakval2 > tempampdata)
                    ampPeakval2 = (double)tempampdata;

                double tempphasedata = (double)m_PhasevsFreqV_Avg[i];

                if (phasePeakvar < tempphasedata)
                    phasePeakvar = (double)tempphasedata;
                if (phasePeakval2 > tempphasedata)
                    phasePeakval2 = (double)tempphasedata;
            }

            // Use the filtered data to calculate PkToPk
            iarrLen = m_GDvsFreqV_Avg.Length;
            // The aperture is a percentage of the trace length, rounded up and then forced odd.
            // For example, an aperture of 4 with 100 points gives 4, raised to 5, so filterIndex
            // is 2 and indices 0, 1, 98 and 99 are skipped. An aperture of 0 gives a length of 1
            // and skips nothing.
            int filterLength = (int)Math.Ceiling(m_apertureForGD.Value / 100 * iarrLen);
            // Make the filter length odd
            if (filterLength % 2 == 0)
                filterLength ++;

            int filterIndex = (filterLength - 1) / 2;
            // Indices from filterIndex to iarrLen − filterIndex − 1 inclusive take part. If
            // filterIndex reaches half the length, none do and the group-delay span stays at its
            // sentinels.
            for (int i = 0; i < iarrLen; i++)
            {
                // Skip edges
                if (!(i < filterIndex || i >= (iarrLen - filterIndex)))
                {
                    // The edge window only decides which points are dropped; the span is taken
                    // from the averaged group-delay values themselves.
                    double tempdata = (double)m_GDvsFreqV_Avg[i];       // convert from m_GD to double

                    if (gdPeakvar < tempdata)
                        gdPeakvar = tempdata;
                    if (gdPeakval2 > tempdata)
                        gdPeakval2 = tempdata;
                }
            }
            // Measurement results
            base.DataDictionary.SafeGet<IDoubleParameter>("PkToPkAmptdVsFreq").Value = ampPeakvar - ampPeakval2;
            // The spans are written on every call in both averaging states, from the buffers as
            // they stand after the branch above.
            base.DataDictionary.SafeGet<IDoubleParameter>("PkToPkPhaseVsFreq").Value = phasePeakvar - phasePeakval2;
            base.DataDictionary.SafeGet<IDoubleParameter>("PkToPkGroupDelayVsFreq").Value = gdPeakvar - gdPeakval2;

            #endregion
            // Each non-null buffer is converted to a list value and assigned to its vector
            // parameter. The amplitude vectors are published before the restore below, so they
            // show the reference-relative trace when normalization ran.
            if (m_MERvsCarr_Avg != null)
                m_MERVector.Value = ListValueUtil.GetSAListValue(m_MERvsCarr_Avg);
            if (m_EVMvsCarr_Avg != null)
                m_EVMVector.Value = ListValueUtil.GetSAListValue(m_EVMvsCarr_Avg);
            if (m_AmpvsFreqV_Avg != null)
                m_AmpvsCarVector.Value = ListValueUtil.GetSAListValue(m_AmpvsFreqV_Avg);
            if (m_PhasevsFreqV_Avg != null)
                m_PhasevsCarVector.Value = ListValueUtil.GetSAListValue(m_PhasevsFreqV_Avg);
            if (m_GDvsFreqV_Avg != null)
                m_GDvsCarVector.Value = ListValueUtil.GetSAListValue(m_GDvsFreqV_Avg);
            if (m_AmpvsTimeV_Avg != null)
                m_AmpvsTimeVector.Value = ListValueUtil.GetSAListValue(m_AmpvsTimeV_Avg);
            if (m_AmpvsFreq2V_Avg != null)
                m_AmpvsCar2Vector.Value = ListValueUtil.GetSAListValue(m_AmpvsFreq2V_Avg);
            // The un-normalized running averages are put back so the next pass averages like with like.
            if (ampNormalized)
            {
                // The restore loop is bounded by the first trace's length, matching the
                // normalization loop that saved the values into the current-trace buffers.
                for (int i = 0; i < m_AmpvsFreqV_Avg.Length; ++i)
                {
                    m_AmpvsFreqV_Avg[i] = m_CurrentCFRTrace[i];
                    m_AmpvsFreq2V_Avg[i] = m_CurrentCFR2Trace[i];
                }
            }
            // The vectors from here on are published after the restore but are unaffected by it,
            // since it changes only the two amplitude-vs-frequency buffers.
            if (m_PhasevsFreq2V_Avg != null)
                m_PhasevsCar2Vector.Value = ListValueUtil.GetSAListValue(m_PhasevsFreq2V_Avg);
            if (m_GDvsFreq2V_Avg != null)
                m_GDvsCar2Vector.Value = ListValueUtil.GetSAListValue(m_GDvsFreq2V_Avg);
            if (m_AmpvsTime2V_Avg != null)
                m_AmpvsTime2Vector.Value = ListValueUtil.GetSAListValue(m_AmpvsTime2V_Avg);
            // The averaged per-symbol data buffers are published whether they were averaged or
            // copied above.
            if (m_DataEVMV_Avg != null)
                m_DataEVMVector.Value = ListValueUtil.GetSAListValue(m_DataEVMV_Avg);
            if (m_DataMERV_Avg != null)
                m_DataMERVector.Value = ListValueUtil.GetSAListValue(m_DataMERV_Avg);
            if (m_DataMagEV_Avg != null)
                m_DataMagEVector.Value = ListValueUtil.GetSAListValue(m_DataMagEV_Avg);
            if (m_DataPEV_Avg != null)
                m_DataPEVector.Value = ListValueUtil.GetSAListValue(m_DataPEV_Avg);
            // The peak data traces are published as they are; this method applies no averaging
            // step to them.
            if (m_DataPeakEVMV != null)
                m_DataPeakEVMVector.Value = ListValueUtil.GetSAListValue(m_DataPeakEVMV);
            if (m_DataPeakMERV != null)
                m_DataPeakMERVector.Value = ListValueUtil.GetSAListValue(m_DataPeakMERV);
            if (m_DataPeakMagEV != null)
                m_DataPeakMagEVector.Value = ListValueUtil.GetSAListValue(m_DataPeakMagEV);
            if (m_DataPeakPEV != null)
                m_DataPeakPEVector.Value = ListValueUtil.GetSAListValue(m_DataPeakPEV);
            // Both the stored reference traces and the un-normalized current traces are published
            // as vectors alongside the possibly normalized amplitude vectors.
            if (m_PreviousCFRTrace != null)
                m_PreviousCFRVector.Value = ListValueUtil.GetSAListValue(m_PreviousCFRTrace);
            if (m_CurrentCFRTrace != null)
                m_CurrentCFRVector.Value = ListValueUtil.GetSAListValue(m_CurrentCFRTrace);
            if (m_PreviousCFR2Trace != null)
                m_PreviousCFR2Vector.Value = ListValueUtil.GetSAListValue(m_PreviousCFR2Trace);
            if (m_CurrentCFR2Trace != null)
                m_CurrentCFR2Vector.Value = ListValueUtil.GetSAListValue(m_CurrentCFR2Trace);
        }
    }
}
