/*
 * Turns the per-acquisition output of the m_macMeas analysis object into this DVB-T2 EVM
 * measurement's state, named DataDictionary parameters and display traces. While the trigger
 * period or frame length is still unknown, GetMacOutput uses clean L1 decode results to program
 * the periodic trigger, the holdoff and the trigger-delay compensation, marking the measurement
 * invalid and restarting it after each change. It then takes L1 signalling once, behind a T2-Lite
 * license check for version 2, and runs Base/Lite trigger synchronisation, which returns early
 * while a sync is pending. After that it copies the scalar MER, EVM and error results and, while
 * BER counting runs, accumulates bit and packet error counts across calls until a target bit count
 * is reached. Finally it copies the result vectors, derives amplitude, phase and group-delay
 * traces from interleaved channel responses, and computes channel power from raw IQ.
 */
using System;
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Instrument.Shared.Data;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using BriroDor.Types;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;
using InstrumentConfiguration = BriroDor.Instrument.Shared.Data.InstrumentConfiguration;

namespace BriroDor.Measurements.T2EVMMeasurement
{
    public partial class T2EVMMeasurement : MeasurementBase, IIQCaptureMeasurement
    {
        /// <summary>
        /// Called once per MAC result. Several fields persist across calls and steer later passes:
        /// m_gotL1SignallingInMeas, m_BERStop, m_BERAccumultingTimes, m_setPeriodfromBebop and the
        /// Got* flags on m_macMeas. The early returns in the license check and in the sync-trigger
        /// step skip every result copy further down for that call.
        /// </summary>
        private void GetMacOutput()
        {
            // AbortAndRestart does not end this call. The rest of the method still runs on the
            // current MAC output after the restart is requested.
            if (!m_macMeas.ValidSettings)
            {
                if (DataDictionary.SafeGet<IBooleanParameter>("DVB-T2 Auto Tune Flag").Value)
                    m_messageService.PostAdvisoryMsg("Invalid settings - decoded from L1");
                else
                    m_messageService.PostAdvisoryMsg("Invalid settings");
                AbortAndRestart();
            }
            else
            {
                // Either advisory variant may have been posted on an earlier pass, so both are
                // cleared once the settings are valid again.
                m_messageService.ClearAdvisoryMsg("Invalid settings - decoded from L1");
                m_messageService.ClearAdvisoryMsg("Invalid settings");
            }

            // The equalization hint matters only in the impulse-response view. In any other view
            // it is cleared so that a message posted earlier does not linger.
            if (DataDictionary.SafeGet<IEnumParameter>("DispViewType").Value.Equals(ViewType.ImpulseResp))
            {
                if (DataDictionary.SafeGet<IBooleanParameter>("BlindEqualizationFlag").Value)
                {
                    m_messageService.ClearAdvisoryMsg("Turn on Equalization (Meas Setup, Advanced) for more accurate results");
                }
                else
                {
                    m_messageService.PostAdvisoryMsg("Turn on Equalization (Meas Setup, Advanced) for more accurate results");
                }
            }
            else
            {
                m_messageService.ClearAdvisoryMsg("Turn on Equalization (Meas Setup, Advanced) for more accurate results");
            }

            m_SamplingFrequency.Value = m_macMeas.SamplingFrequency;

            // The four status parameters are written only inside the decode block below. Outside
            // it they keep the values from the last decode, and the clock-error choice further
            // down still reads those stored values.
            var DecodeErrParamater = DataDictionary.SafeGet<IBooleanParameter>("L1DecodeErrFlag");
            var P1CheckParameter = DataDictionary.SafeGet<IBooleanParameter>("P1CheckFlag");
            var L1PreCRCCheckParameter = DataDictionary.SafeGet<IBooleanParameter>("L1PreCRCCheckFlag");
            var L1PostCRCCheckParameter = DataDictionary.SafeGet<IBooleanParameter>("L1PostCRCCheckFlag");
            // Decoding runs while either the trigger period or the frame length is still unknown,
            // or when ForceDecode was requested. ForceDecode is cleared at once, so one request
            // gives one pass.
            if ((!m_macMeas.GotTrigPeriod || !m_macMeas.GotFrameLen) || m_macMeas.ForceDecode)
            {
                m_macMeas.ForceDecode = false;
                DecodeErrParamater.Value = m_macMeas.L1DecodeErrFlag;
                P1CheckParameter.Value = m_macMeas.P1Check;
                L1PreCRCCheckParameter.Value = m_macMeas.L1PreCRC;
                L1PostCRCCheckParameter.Value = m_macMeas.L1PostCRC;
                // Only a clean decode is used to derive timing: no decode error, P1 check passed,
                // and both L1 CRCs passed. Otherwise the stored decode clock error is zeroed.
                if (!DecodeErrParamater.Value && P1CheckParameter.Value && L1PreCRCCheckParameter.Value && L1PostCRCCheckParameter.Value)
                {
                    m_clockErrFromDecode = m_macMeas.ClockErrFromDecode;
                    // The period picks one of three setups. For Period 0.3, the timer period is
                    // 0.3 and holdoff is off. For Period 0.8, the timer period is 0.4, holdoff is
                    // on and the holdoff time is 0.5. For Period 1.2, GotTrigPeriod stays false
                    // and "Signal too long" is posted, so the next decode pass tries again.
                    if (!m_macMeas.GotTrigPeriod)
                    {
                        m_macMeas.Period = m_macMeas.CalcPeriod();
                        if (m_macMeas.Period <= 0.559)
                        {
                            m_macMeas.GotTrigPeriod = true;
                            DataDictionary.SafeGet<ITimeParameter>("Periodic Timer Period").Value = m_macMeas.Period;
                            // FrameTriggerPeriod is written only when the MAC defines that
                            // variable. Its value is read back from the parameter rather than
                            // taken from Period, so the MAC gets whatever the parameter now holds.
                            if (m_macMeas.Variables["FrameTriggerPeriod"] != null)
                            {
                                m_macMeas.Variables["FrameTriggerPeriod"].Value = DataDictionary.SafeGet<ITimeParameter>("Periodic Timer Period").Value;
                            }
                            DataDictionary.SafeGet<IBooleanParameter>("Trigger Holdoff State").Value = false;
                            m_macMeas.Variables["TriggerHoldoffMode"].Value = DataDictionary.SafeGet<IBooleanParameter>("Trigger Holdoff State").Value;
                            m_setPeriodfromBebop = true;
                            m_messageService.ClearAdvisoryMsg("Signal too long");
                        }
                        else if (m_macMeas.Period < 1)
                        {
                            m_macMeas.GotTrigPeriod = true;
                            DataDictionary.SafeGet<ITimeParameter>("Periodic Timer Period").Value = m_macMeas.Period / 2;
                            if (m_macMeas.Variables["FrameTriggerPeriod"] != null)
                            {
                                m_macMeas.Variables["FrameTriggerPeriod"].Value = DataDictionary.SafeGet<ITimeParameter>("Periodic Timer Period").Value;
                            }
                            DataDictionary.SafeGet<IBooleanParameter>("Trigger Holdoff State").Value = true;
                            DataDictionary.SafeGet<ITimeParameter>("Trigger Holdoff").Value = 0.5;
                            m_macMeas.Variables["TriggerHoldoff"].Value = DataDictionary.SafeGet<ITimeParameter>("Trigger Holdoff").Value;
                            m_macMeas.Variables["TriggerHoldoffMode"].Value = DataDictionary.SafeGet<IBooleanParameter>("Trigger Holdoff State").Value;
                            m_setPeriodfromBebop = true;
                            m_messageService.ClearAdvisoryMsg("Signal too long");
                        }
                        else
                        {
                            m_macMeas.GotTrigPeriod = false;
                            m_setPeriodfromBebop = false;
                            m_messageService.PostAdvisoryMsg("Signal too long");
                        }
                        // All three period branches mark the measurement invalid and restart it,
                        // so the new trigger setup applies to the next acquisition.
                        MeasurementInvalid.Value = true;
                        AbortAndRestart();
                    }
                    if (!m_macMeas.GotFrameLen)
                    {
                        // In a mixed signal with the BaseLite trigger source, both Base and Lite
                        // L1 must have been seen before a frame length is accepted; the profile
                        // then picks which length is used. In every other case only the L1 flag
                        // that matches the current profile counts. For example, profile Lite with
                        // only Base L1 seen leaves GotFrameLen false, and a later pass retries.
                        if (m_macMeas.IsMixed && DataDictionary.SafeGet<IEnumParameter>("TriggerSource").Value.Equals(TriggerSource.BaseLite))
                        {
                            if (m_macMeas.HasBaseL1Flag && m_macMeas.HasLiteL1Flag)
                            {
                                m_macMeas.GotFrameLen = true;
                                if (m_profile.Value.Equals(enumProfile.Base))
                                {
                                    m_macMeas.FrameLen = m_macMeas.FrameLenBase;
                                }
                                else
                                {
                                    m_macMeas.FrameLen = m_macMeas.FrameLenLite;
                                }
                            }
                            else
                            {
                                m_macMeas.GotFrameLen = false;
                            }
                        }
                        else
                        {
                            if (m_macMeas.HasBaseL1Flag && m_profile.Value.Equals(enumProfile.Base))
                            {
                                m_macMeas.GotFrameLen = true;
                                m_macMeas.FrameLen = m_macMeas.FrameLenBase;
                            }
                            else if (m_macMeas.HasLiteL1Flag && m_profile.Value.Equals(enumProfile.Lite))
                            {
                                m_macMeas.GotFrameLen = true;
                                m_macMeas.FrameLen = m_macMeas.FrameLenLite;
                            }
                            else
                            {
                                m_macMeas.GotFrameLen = false;
                            }
                        }
                        // The delay that matches the profile becomes the compensation, followed by
                        // a restart. This step is skipped when MeasurementInvalid is already set,
                        // for example by the period step earlier in the same pass.
                        if (m_macMeas.GotFrameLen && !MeasurementInvalid.Value)
                        {
                            if (m_profile.Value.Equals(enumProfile.Base))
                            {
                                m_macMeas.TrigDelayComp = m_macMeas.BaseTrigDelay;
                            }
                            else
                            {
                                m_macMeas.TrigDelayComp = m_macMeas.LiteTrigDelay;
                            }
                            MeasurementInvalid.Value = true;
                            AbortAndRestart();
                        }
                    }
                }
                else
                {
                    // A failed decode zeroes the stored decode clock error, so no stale correction
                    // is kept.
                    m_clockErrFromDecode = 0;
                }
            }

            // L1 signalling is taken only once, on the first call where the MAC reports it and the
            // measurement has not yet latched it. After that, m_gotL1SignallingInMeas selects the
            // dynamic-refresh branch instead.
            if (m_macMeas.GotL1SignallingInMac && !m_gotL1SignallingInMeas)
            {
                //Check if DVBT2lite license exists
                if (m_macMeas.T2Version_L1 == 2)
                {
                    // The license key must exist and hold true. Otherwise the advisory is posted
                    // and the method returns before any result is copied. Because
                    // m_gotL1SignallingInMeas stays false, the check repeats on the next call.
                    if (m_platformDB.Contains("DVBT2LiteLicense") && (bool)m_platformDB["DVBT2LiteLicense"] == true)
                    {
                        m_messageService.ClearAdvisoryMsg("No license for DVB-T2Lite");
                    }
                    else
                    {
                        m_messageService.PostAdvisoryMsg("No license for DVB-T2Lite");
                        return;
                    }
                }

                // The P1/L1 results are read before the L1 data is applied, so ApplyL1ToMeas,
                // which runs only with auto tune on, works on the freshly fetched values.
                GetMacP1L1Result();

                L1ResultsInvalid = false;
                if (DataDictionary.SafeGet<IBooleanParameter>("DVB-T2 Auto Tune Flag").Value)
                {
                    ApplyL1ToMeas();
                }

                m_gotL1SignallingInMeas = true;
            }
            else if (m_gotL1SignallingInMeas)
            {
                // Once L1 is latched, the dynamic L1-post results are refreshed. For Version 0
                // this happens only with auto tune on and more than one PLP. For any other version
                // it happens whenever StaticFlag2SetBebop is false.
                if (((IDataObject)DataDictionary.SafeGet<IEnumParameter>("Version")).IntegerValue == 0)
                {
                    if (DataDictionary.SafeGet<IBooleanParameter>("DVB-T2 Auto Tune Flag").Value && DataDictionary.SafeGet<IIntParameter>("PLP Num").Value > 1)
                    {
                        GetMacL1PostDynamicResult();
                    }
                }
                else
                {
                    if (!m_macMeas.StaticFlag2SetBebop)
                    {
                        GetMacL1PostDynamicResult();
                    }
                }
            }

            // With the BaseLite trigger source, TrigDelayNAvg takes the MAC's TriggerDiff on every
            // call, before any sync or tracking adjustment.
            if (DataDictionary.SafeGet<IEnumParameter>("TriggerSource").Value.Equals(TriggerSource.BaseLite))
            {
                var TrigDelayNAvgParameter = DataDictionary.SafeGet<IDoubleParameter>("TrigDelayNAvg");
                TrigDelayNAvgParameter.Value = m_macMeas.TriggerDiff;

                // While SyncTrigFlag is set, this block returns at its end whether or not a delay
                // was obtained. No results below are updated until a sync completes and the flag
                // is cleared.
                if (DataDictionary.SafeGet<IBooleanParameter>("SyncTrigFlag").Value)
                {
                    if (m_macMeas.GotTrigDelay)
                    {
                        // For S1Value 0 or 1, the measured delay is taken as the Base delay, and
                        // the Lite delay adds the Base frame length, scaled by 1e6, once for each
                        // slot left in the FEF interval. For example, BaseTrigDelay 100000,
                        // FrameLenBase 0.25, FEF interval 3 and frame index 4 give slot 1 and a
                        // Lite delay of 100000 + 250000 × 2 = 600000.
                        if (m_macMeas.S1Value == 0 || m_macMeas.S1Value == 1)
                        {
                            m_macMeas.BaseTrigDelay = TrigDelayNAvgParameter.Value;
                            int CurTimeSlotIdx;
                            // A zero FEF interval uses the frame index directly and so avoids a
                            // modulo by zero. The slot count (0 − index) is then zero or negative.
                            if (m_macMeas.FEFIntvlBase_L1 == 0) CurTimeSlotIdx = m_macMeas.FrameIdxBase_L1;
                            else CurTimeSlotIdx = m_macMeas.FrameIdxBase_L1 % m_macMeas.FEFIntvlBase_L1;
                            m_macMeas.LiteTrigDelay = m_macMeas.BaseTrigDelay + m_macMeas.FrameLenBase * 1e6 * (m_macMeas.FEFIntvlBase_L1 - CurTimeSlotIdx);
                            // A derived delay above 500000 is pulled back by one full cycle: all
                            // Base frames of the FEF interval plus one Lite frame, or Period × 1e6
                            // when the Lite length is 0. Continuing the example with FrameLenLite
                            // 0.1: 600000 − 750000 − 100000 = −250000, which is below −150000, so
                            // the out-of-range advisory is posted.
                            if (m_macMeas.LiteTrigDelay > 500000)
                            {
                                if (m_macMeas.FrameLenLite != 0)
                                {
                                    m_macMeas.LiteTrigDelay = m_macMeas.LiteTrigDelay - m_macMeas.FrameLenBase * 1e6 * m_macMeas.FEFIntvlBase_L1 - m_macMeas.FrameLenLite * 1e6;
                                }
                                else
                                {
                                    m_macMeas.LiteTrigDelay = m_macMeas.LiteTrigDelay - m_macMeas.Period * 1e6;
                                }
                                if (m_macMeas.LiteTrigDelay < -150000)
                                {
                                    m_messageService.PostAdvisoryMsg("Trigger delay out of range");
                                }
                                else
                                {
                                    m_messageService.ClearAdvisoryMsg("Trigger delay out of range");
                                }
                            }
                            else
                            {
                                m_messageService.ClearAdvisoryMsg("Trigger delay out of range");
                            }
                        }
                        else if (m_macMeas.S1Value == 3 || m_macMeas.S1Value == 4)
                        {
                            // S1Value 3 or 4 mirrors the branch above with the roles swapped: the
                            // measured delay is the Lite delay and the Base delay is derived from
                            // the Lite frame length and the Lite FEF interval. Any other S1Value
                            // leaves both delays as they were.
                            m_macMeas.LiteTrigDelay = TrigDelayNAvgParameter.Value;
                            int CurTimeSlotIdx;
                            if (m_macMeas.FEFIntvlLite_L1 == 0) CurTimeSlotIdx = m_macMeas.FrameIdxLite_L1;
                            else CurTimeSlotIdx = m_macMeas.FrameIdxLite_L1 % m_macMeas.FEFIntvlLite_L1;
                            m_macMeas.BaseTrigDelay = m_macMeas.LiteTrigDelay + m_macMeas.FrameLenLite * 1e6 * (m_macMeas.FEFIntvlLite_L1 - CurTimeSlotIdx);
                            if (m_macMeas.BaseTrigDelay > 500000)
                            {
                                if (m_macMeas.FrameLenBase != 0)
                                {
                                    m_macMeas.BaseTrigDelay = m_macMeas.BaseTrigDelay - m_macMeas.FrameLenLite * 1e6 * m_macMeas.FEFIntvlLite_L1 - m_macMeas.FrameLenBase * 1e6;
                                }
                                else
                                {
                                    m_macMeas.BaseTrigDelay = m_macMeas.BaseTrigDelay - m_macMeas.Period * 1e6;
                                }
                                if (m_macMeas.BaseTrigDelay < -150000)
                                {
                                    m_messageService.PostAdvisoryMsg("Trigger delay out of range");
                                }
                                else
                                {
                                    m_messageService.ClearAdvisoryMsg("Trigger delay out of range");
                                }
                            }
                            else
                            {
                                m_messageService.ClearAdvisoryMsg("Trigger delay out of range");
                            }
                        }

                        // For a non-mixed signal, or a mixed one where both L1 kinds were seen,
                        // the profile picks the compensation. For a mixed signal missing one kind,
                        // the code uses BaseTrigDelay when Base L1 is absent and LiteTrigDelay
                        // otherwise.
                        if (!m_macMeas.IsMixed || m_macMeas.IsMixed && m_macMeas.HasBaseL1Flag && m_macMeas.HasLiteL1Flag)
                        {
                            if (m_profile.Value.Equals(enumProfile.Base))
                            {
                                m_macMeas.TrigDelayComp = m_macMeas.BaseTrigDelay;
                            }
                            else
                            {
                                m_macMeas.TrigDelayComp = m_macMeas.LiteTrigDelay;
                            }
                        }
                        else
                        {
                            if (!m_macMeas.HasBaseL1Flag)
                            {
                                m_macMeas.TrigDelayComp = m_macMeas.BaseTrigDelay;
                            }
                            else
                            {
                                m_macMeas.TrigDelayComp = m_macMeas.LiteTrigDelay;
                            }
                        }

                        // Clearing SyncTrigFlag makes this sync a one-shot, so later calls take
                        // the tracking path below instead of returning early.
                        DataDictionary.SafeGet<IBooleanParameter>("SyncTrigFlag").Value = false;
                        m_setPeriodfromBebop = false;

                        // The measurement restarts unless both L1DecodeErrFlag and
                        // AutoDetectKeyValue are true. Only in that case does it go on without a
                        // restart.
                        if (!m_macMeas.L1DecodeErrFlag || !m_macMeas.AutoDetectKeyValue)
                        {
                            MeasurementInvalid.Value = true;
                            AbortAndRestart();
                        }
                    }
                    return;
                }

                // With FrameTracking on, the current TriggerDiff is added to TrigDelayComp on
                // every call, so the compensation builds up pass by pass rather than being
                // replaced.
                if (DataDictionary.SafeGet<IBooleanParameter>("FrameTracking").Value)
                {
                    m_macMeas.TrigDelayComp = m_macMeas.TrigDelayComp + TrigDelayNAvgParameter.Value;
                }

                if (DataDictionary.SafeGet<IEnumParameter>("TriggerSource").Value.Equals(TriggerSource.Base) || DataDictionary.SafeGet<IEnumParameter>("TriggerSource").Value.Equals(TriggerSource.Lite))
                {
                    if (!DataDictionary.SafeGet<IBooleanParameter>("FrameTracking").Value)
                    {
                        TrigDelayNAvgParameter.Value = TrigDelayNAvgParameter.Value + m_macMeas.TrigDelayComp;
                    }
                }
                else if (!DataDictionary.SafeGet<IEnumParameter>("TriggerSource").Value.Equals(TriggerSource.BaseLite))
                {
                    TrigDelayNAvgParameter.Value = -999;
                }
            }

            // Every result parameter is looked up by name. Each string must match the name under
            // which the parameter is registered in the DataDictionary.
            var MERNAvgParameter = DataDictionary.SafeGet<IDoubleParameter>("MERNAvg");
            var MERpkParameter = DataDictionary.SafeGet<IDoubleParameter>("MERpk");
            var MERpkPosParameter = DataDictionary.SafeGet<IIntParameter>("MERpkPos");
            var EVMNAvgParameter = DataDictionary.SafeGet<IDoubleParameter>("EVMNAvg");
            var EVMpkParameter = DataDictionary.SafeGet<IDoubleParameter>("EVMpk");
            var EVMpkPosParameter = DataDictionary.SafeGet<IIntParameter>("EVMpkPos");
            var MagErrNAvgParameter = DataDictionary.SafeGet<IDoubleParameter>("MagErrNAvg");
            var MagErrPkParameter = DataDictionary.SafeGet<IDoubleParameter>("MagErrPk");
            var MagErrPkPosParameter = DataDictionary.SafeGet<IIntParameter>("MagErrPkPos");
            var PErrNAvgParameter = DataDictionary.SafeGet<IDoubleParameter>("PErrNAvg");
            var PErrPkParameter = DataDictionary.SafeGet<IDoubleParameter>("PErrPk");
            var PErrPkPosParameter = DataDictionary.SafeGet<IIntParameter>("PErrPkPos");
            var FreqErrorNAvgParameter = DataDictionary.SafeGet<IDoubleParameter>("FrequencyErrorNAvg");
            var QENAvgParameter = DataDictionary.SafeGet<IDoubleParameter>("QENAvg");
            var AINAvgParameter = DataDictionary.SafeGet<IDoubleParameter>("AINAvg");
            var AIdBNAvgParameter = DataDictionary.SafeGet<IDoubleParameter>("AIdBNAvg");
            var TimingSkewNAvgParameter = DataDictionary.SafeGet<IDoubleParameter>("TimingSkewNAvg");
            var ClockErrNAvgParameter = DataDictionary.SafeGet<IDoubleParameter>("ClockErrNAvg");
            var DataMERNAvgParameter = DataDictionary.SafeGet<IDoubleParameter>("DataMERNAvg");
            var L1PreMERNAvgParameter = DataDictionary.SafeGet<IDoubleParameter>("L1PreMERNAvg");
            var L1PostMERNAvgParameter = DataDictionary.SafeGet<IDoubleParameter>("L1PostMERNAvg");
            var P2PilotMERNAvgParameter = DataDictionary.SafeGet<IDoubleParameter>("P2PilotMERNAvg");
            var CPMERNAvgParameter = DataDictionary.SafeGet<IDoubleParameter>("CPMERNAvg");
            var SPMERNAvgParameter = DataDictionary.SafeGet<IDoubleParameter>("SPMERNAvg");
            var FCPMERNAvgParameter = DataDictionary.SafeGet<IDoubleParameter>("FCPMERNAvg");
            var DataEVMNAvgParameter = DataDictionary.SafeGet<IDoubleParameter>("DataEVMNAvg");
            var L1PreEVMNAvgParameter = DataDictionary.SafeGet<IDoubleParameter>("L1PreEVMNAvg");
            var L1PostEVMNAvgParameter = DataDictionary.SafeGet<IDoubleParameter>("L1PostEVMNAvg");
            var P2PilotEVMNAvgParameter = DataDictionary.SafeGet<IDoubleParameter>("P2PilotEVMNAvg");
            var CPEVMNAvgParameter = DataDictionary.SafeGet<IDoubleParameter>("CPEVMNAvg");
            var SPEVMNAvgParameter = DataDictionary.SafeGet<IDoubleParameter>("SPEVMNAvg");
            var FCPEVMNAvgParameter = DataDictionary.SafeGet<IDoubleParameter>("FCPEVMNAvg");

            var AvgLDPCIterNumAvgParameter = DataDictionary.SafeGet<IDoubleParameter>("AvgLDPCIterNum");
            var CurrLDPCIterNumAvgParameter = DataDictionary.SafeGet<IDoubleParameter>("CurrLDPCIterNum");
            var MaxLDPCIterNumParameter = DataDictionary.SafeGet<IDoubleParameter>("MaxLDPCIterNum");
            var MinLDPCIterNumParameter = DataDictionary.SafeGet<IDoubleParameter>("MinLDPCIterNum");
            var L1PreCurrLDPCIterNumParameter = DataDictionary.SafeGet<IDoubleParameter>("L1PreCurrLDPCIterNum");
            var L1PostCurrLDPCIterNumParameter = DataDictionary.SafeGet<IDoubleParameter>("L1PostCurrLDPCIterNum");
            var ErrorBeforeLDPCParameter = DataDictionary.SafeGet<IDoubleParameter>("ErrBitsBeforeLDPC");
            var TotalBeforeLDPCComplexParameter = DataDictionary.SafeGet<IDoubleParameter>("InfoBitsBeforeLDPC");
            var BERBeforeLDPCAvgParameter = DataDictionary.SafeGet<IDoubleParameter>("BERBeforeLDPC");
            var ErrorBeforeBCHParameter = DataDictionary.SafeGet<IDoubleParameter>("ErrBitsBeforeBCH");
            var TotalBeforeBCHComplexParameter = DataDictionary.SafeGet<IDoubleParameter>("InfoBitsBeforeBCH");
            var BERBeforeBCHAvgParameter = DataDictionary.SafeGet<IDoubleParameter>("BERBeforeBCH");
            var ErrorAfterBCHParameter = DataDictionary.SafeGet<IDoubleParameter>("ErrBitsAfterBCH");
            var TotalAfterBCHComplexParameter = DataDictionary.SafeGet<IDoubleParameter>("InfoBitsAfterBCH");
            var BERAfterBCHAvgParameter = DataDictionary.SafeGet<IDoubleParameter>("BERAfterBCH");
            var ErrorPacketParameter = DataDictionary.SafeGet<IDoubleParameter>("ErrPackets");
            var TotalPacketComplexParameter = DataDictionary.SafeGet<IDoubleParameter>("InfoPackets");
            var PacketErrorRateParameter = DataDictionary.SafeGet<IDoubleParameter>("PacketErrRate");

            // These scalar results are copied on every call that gets past the early returns,
            // whatever the decode or BER state.
            MERNAvgParameter.Value = m_macMeas.MER;
            MERpkParameter.Value = m_macMeas.MERpk;
            MERpkPosParameter.Value = m_macMeas.MERpkPos;
            EVMNAvgParameter.Value = m_macMeas.EVM;
            EVMpkParameter.Value = m_macMeas.EVMpk;
            EVMpkPosParameter.Value = m_macMeas.EVMpkPos;
            MagErrNAvgParameter.Value = m_macMeas.MagErr;
            MagErrPkParameter.Value = m_macMeas.MagErrPk;
            MagErrPkPosParameter.Value = m_macMeas.MagErrPkPos;
            PErrNAvgParameter.Value = m_macMeas.PErr;
            PErrPkParameter.Value = m_macMeas.PErrPk;
            PErrPkPosParameter.Value = m_macMeas.PErrPkPos;
            FreqErrorNAvgParameter.Value = m_macMeas.FreqErr;
            QENAvgParameter.Value = m_macMeas.QE;
            AIdBNAvgParameter.Value = m_macMeas.AIdB;
            TimingSkewNAvgParameter.Value = m_macMeas.TimingSkew;

            // This test reads the decode-status parameters, which keep their last decoded values
            // when no decode ran in this call. With m_showCompenClockErr set, the MAC's
            // ClockErrFromDecode is added to the clock error.
            if (!DecodeErrParamater.Value && P1CheckParameter.Value && L1PreCRCCheckParameter.Value && L1PostCRCCheckParameter.Value)
            {
                if (m_showCompenClockErr)
                {
                    ClockErrNAvgParameter.Value = m_macMeas.ClockErr + m_macMeas.ClockErrFromDecode;
                }
                else
                {
                    ClockErrNAvgParameter.Value = m_macMeas.ClockErr;
                }
            }
            else
            {
                // When the last decode was not clean, the stored decode correction is zeroed and
                // the raw MAC clock error is shown.
                m_clockErrFromDecode = 0;
                ClockErrNAvgParameter.Value = m_macMeas.ClockErr;
            }
            DataMERNAvgParameter.Value = m_macMeas.OverallDataMER;
            L1PreMERNAvgParameter.Value = m_macMeas.L1PreMER;
            L1PostMERNAvgParameter.Value = m_macMeas.L1PostMER;
            P2PilotMERNAvgParameter.Value = m_macMeas.P2PilotsMER;
            CPMERNAvgParameter.Value = m_macMeas.CPMER;
            SPMERNAvgParameter.Value = m_macMeas.SPMER;
            FCPMERNAvgParameter.Value = m_macMeas.FCPilotsMER;
            DataEVMNAvgParameter.Value = m_macMeas.OverallDataEVM;
            L1PreEVMNAvgParameter.Value = m_macMeas.L1PreEVM;
            L1PostEVMNAvgParameter.Value = m_macMeas.L1PostEVM;
            P2PilotEVMNAvgParameter.Value = m_macMeas.P2PilotsEVM;
            CPEVMNAvgParameter.Value = m_macMeas.CPEVM;
            SPEVMNAvgParameter.Value = m_macMeas.SPEVM;
            FCPEVMNAvgParameter.Value = m_macMeas.FCPilotsEVM;

            // BER accumulation runs until m_BERStop latches. Nothing in this method sets it back
            // to false.
            if (!m_BERStop)
            {
                m_messageService.ClearAdvisoryMsg("BER Calculation Finished");
                if (DataDictionary.SafeGet<IBooleanParameter>("DecodingState").Value)
                {
                    // The stop test uses the cumulative parameter total from before this call's
                    // addition, so it stops once one more MAC block would exceed the target. For
                    // example, target 1e6, total 950000 and block 60000 give 950000 > 940000, so
                    // counting stops. This call's counts are still added below. A count type
                    // outside the two cases leaves both fields at their previous values.
                    m_BERTotalBits_target = DataDictionary.SafeGet<IDoubleParameter>("BERBitCount").Value;
                    switch ((enumBERCountType)(DataDictionary.SafeGet<IEnumParameter>("BERCountType") as IDataObject).IntegerValue)
                    {
                        case enumBERCountType.BLDPC:
                            {
                                m_BERTotalBits = TotalBeforeLDPCComplexParameter.Value;
                                m_BERTotalBits_MAC = m_macMeas.InfoBitsBeforeLDPC;
                            }
                            break;
                        case enumBERCountType.BBCH:
                            {
                                m_BERTotalBits = TotalBeforeBCHComplexParameter.Value;
                                m_BERTotalBits_MAC = m_macMeas.InfoBitsBeforeBCH;
                            }
                            break;
                        default:
                            break;
                    }
                    if (m_BERTotalBits > (m_BERTotalBits_target - m_BERTotalBits_MAC))
                    {

                        m_BERStop = true;
                        m_messageService.PostAdvisoryMsg("BER Calculation Finished");
                    }


                    CurrLDPCIterNumAvgParameter.Value = m_macMeas.AvgLDPCIterNum;
                    L1PreCurrLDPCIterNumParameter.Value = m_macMeas.L1PreAvgLDPCIterNum;
                    // StaticFlag chooses between the static and the dynamic L1-post iteration
                    // average.
                    if (m_macMeas.StaticFlag)
                    {
                        L1PostCurrLDPCIterNumParameter.Value = m_macMeas.L1PostAvgLDPCIterNum;
                    }
                    else
                    {
                        L1PostCurrLDPCIterNumParameter.Value = m_macMeas.L1PostAvgLDPCIterNum_Dynamic;
                    }
                    // This is a running mean over m_BERAccumultingTimes passes, seeded with the
                    // current value when the stored mean is 0 or NaN. For example, mean 10, count
                    // 2 and current 16 give (10 × 1 + 16) / 2 = 13, and the count then becomes 3.
                    if (AvgLDPCIterNumAvgParameter.Value == 0 || double.IsNaN(AvgLDPCIterNumAvgParameter.Value))
                    {
                        AvgLDPCIterNumAvgParameter.Value = CurrLDPCIterNumAvgParameter.Value;
                    }
                    else
                    {
                        AvgLDPCIterNumAvgParameter.Value = (AvgLDPCIterNumAvgParameter.Value * (m_BERAccumultingTimes - 1) + CurrLDPCIterNumAvgParameter.Value) / m_BERAccumultingTimes;

                    }
                    m_BERAccumultingTimes++;

                    // Comparisons with NaN are false, so a max or min that holds NaN is never
                    // replaced here.
                    if (MaxLDPCIterNumParameter.Value < CurrLDPCIterNumAvgParameter.Value)
                    {
                        MaxLDPCIterNumParameter.Value = CurrLDPCIterNumAvgParameter.Value;
                    }
                    if (MinLDPCIterNumParameter.Value > CurrLDPCIterNumAvgParameter.Value)
                    {
                        MinLDPCIterNumParameter.Value = CurrLDPCIterNumAvgParameter.Value;
                    }

                    // Each counter follows the same scheme. Info bits are added to the running
                    // total. An error count of NaN restarts from this call's errors, otherwise
                    // errors are added. The ratio is errors / total. For example, a total of 2e6
                    // after adding and 40 errors give 2e-5. A zero or NaN total sets both the
                    // error count and the ratio to NaN.
                    TotalBeforeLDPCComplexParameter.Value = TotalBeforeLDPCComplexParameter.Value + m_macMeas.InfoBitsBeforeLDPC;
                    if (TotalBeforeLDPCComplexParameter.Value != 0 && !double.IsNaN(TotalBeforeLDPCComplexParameter.Value))
                    {
                        if (double.IsNaN(ErrorBeforeLDPCParameter.Value))
                        {
                            ErrorBeforeLDPCParameter.Value = m_macMeas.ErrBitsBeforeLDPC;
                        }
                        else
                        {
                            ErrorBeforeLDPCParameter.Value = ErrorBeforeLDPCParameter.Value + m_macMeas.ErrBitsBeforeLDPC;
                        }
                        BERBeforeLDPCAvgParameter.Value = ErrorBeforeLDPCParameter.Value / TotalBeforeLDPCComplexParameter.Value;
                    }
                    else
                    {
                        ErrorBeforeLDPCParameter.Value = double.NaN;
                        BERBeforeLDPCAvgParameter.Value = double.NaN;
                    }

                    TotalBeforeBCHComplexParameter.Value = TotalBeforeBCHComplexParameter.Value + m_macMeas.InfoBitsBeforeBCH;
                    if (TotalBeforeBCHComplexParameter.Value != 0 && !double.IsNaN(TotalBeforeBCHComplexParameter.Value))
                    {
                        if (double.IsNaN(ErrorBeforeBCHParameter.Value))
                        {
                            ErrorBeforeBCHParameter.Value = m_macMeas.ErrBitsBeforeBCH;
                        }
                        else
                        {
                            ErrorBeforeBCHParameter.Value = ErrorBeforeBCHParameter.Value + m_macMeas.ErrBitsBeforeBCH;
                        }
                        BERBeforeBCHAvgParameter.Value = ErrorBeforeBCHParameter.Value / TotalBeforeBCHComplexParameter.Value;
                    }
                    else
                    {
                        ErrorBeforeBCHParameter.Value = double.NaN;
                        BERBeforeBCHAvgParameter.Value = double.NaN;
                    }

                    TotalAfterBCHComplexParameter.Value = TotalAfterBCHComplexParameter.Value + m_macMeas.InfoBitsAfterBCH;
                    if (TotalAfterBCHComplexParameter.Value != 0 && !double.IsNaN(TotalAfterBCHComplexParameter.Value))
                    {
                        if (double.IsNaN(ErrorAfterBCHParameter.Value))
                        {
                            ErrorAfterBCHParameter.Value = m_macMeas.ErrBitsAfterBCH;
                        }
                        else
                        {
                            ErrorAfterBCHParameter.Value = ErrorAfterBCHParameter.Value + m_macMeas.ErrBitsAfterBCH;
                        }
                        BERAfterBCHAvgParameter.Value = ErrorAfterBCHParameter.Value / TotalAfterBCHComplexParameter.Value;
                    }
                    else
                    {
                        ErrorAfterBCHParameter.Value = double.NaN;
                        BERAfterBCHAvgParameter.Value = double.NaN;
                    }

                    // Packets use the same scheme as the bit counters. Because NaN plus any number
                    // stays NaN, a total that was set to NaN below stays NaN on later passes and
                    // keeps these results NaN.
                    TotalPacketComplexParameter.Value = TotalPacketComplexParameter.Value + m_macMeas.InfoPackets;
                    if (TotalPacketComplexParameter.Value != 0 && !double.IsNaN(TotalPacketComplexParameter.Value))
                    {
                        if (double.IsNaN(ErrorPacketParameter.Value))
                        {
                            ErrorPacketParameter.Value = m_macMeas.ErrPackets;
                        }
                        else
                        {
                            ErrorPacketParameter.Value = ErrorPacketParameter.Value + m_macMeas.ErrPackets;
                        }
                        PacketErrorRateParameter.Value = ErrorPacketParameter.Value / TotalPacketComplexParameter.Value;
                    }
                    else
                    {
                        ErrorPacketParameter.Value = double.NaN;
                        PacketErrorRateParameter.Value = double.NaN;
                    }
                }
                else
                {
                    // With decoding off, every BER and packet output, including the running
                    // totals, is set to NaN.
                    AvgLDPCIterNumAvgParameter.Value = double.NaN;
                    ErrorBeforeLDPCParameter.Value = double.NaN;
                    TotalBeforeLDPCComplexParameter.Value = double.NaN;
                    BERBeforeLDPCAvgParameter.Value = double.NaN;
                    ErrorBeforeBCHParameter.Value = double.NaN;
                    TotalBeforeBCHComplexParameter.Value = double.NaN;
                    BERBeforeBCHAvgParameter.Value = double.NaN;
                    ErrorAfterBCHParameter.Value = double.NaN;
                    TotalAfterBCHComplexParameter.Value = double.NaN;
                    BERAfterBCHAvgParameter.Value = double.NaN;
                    ErrorPacketParameter.Value = double.NaN;
                    TotalPacketComplexParameter.Value = double.NaN;
                    PacketErrorRateParameter.Value = double.NaN;
                }
            }

            // Each current buffer and its _Avg companion are resized together to the MAC length,
            // so they stay the same size. The MAC data is then copied in.
            if (m_DataEVMV == null || m_DataEVMV.Length != m_macMeas.DataEVMV.Length)
            {
                m_DataEVMV.Resize(m_macMeas.DataEVMV.Length);
                m_DataEVMV_Avg.Resize(m_macMeas.DataEVMV.Length);
            }
            if (m_macMeas.DataEVMV != null)
            {
                m_macMeas.DataEVMV.CopyTo(m_DataEVMV, 0);
            }

            if (m_DataMERV == null || m_DataMERV.Length != m_macMeas.DataMERV.Length)
            {
                m_DataMERV.Resize(m_macMeas.DataMERV.Length);
                m_DataMERV_Avg.Resize(m_macMeas.DataMERV.Length);
            }
            if (m_macMeas.DataMERV != null)
            {
                m_macMeas.DataMERV.CopyTo(m_DataMERV, 0);
            }

            if (m_DataMagEV == null || m_DataMagEV.Length != m_macMeas.DataMagErrV.Length)
            {
                m_DataMagEV.Resize(m_macMeas.DataMagErrV.Length);
                m_DataMagEV_Avg.Resize(m_macMeas.DataMagErrV.Length);
            }
            if (m_macMeas.DataMagErrV != null)
            {
                m_macMeas.DataMagErrV.CopyTo(m_DataMagEV, 0);
            }

            if (m_DataPEV == null || m_DataPEV.Length != m_macMeas.DataPErrV.Length)
            {
                m_DataPEV.Resize(m_macMeas.DataPErrV.Length);
                m_DataPEV_Avg.Resize(m_macMeas.DataPErrV.Length);
            }
            if (m_macMeas.DataPErrV != null)
            {
                m_macMeas.DataPErrV.CopyTo(m_DataPEV, 0);
            }

            // The peak vectors have no _Avg companion, so only the current buffer is resized.
            if (m_DataPeakEVMV == null || m_DataPeakEVMV.Length != m_macMeas.PeakDataEVMV.Length)
            {
                m_DataPeakEVMV.Resize(m_macMeas.PeakDataEVMV.Length);
            }
            if (m_macMeas.PeakDataEVMV != null)
            {
                m_macMeas.PeakDataEVMV.CopyTo(m_DataPeakEVMV, 0);
            }

            if (m_DataPeakMERV == null || m_DataPeakMERV.Length != m_macMeas.PeakDataMERV.Length)
            {
                m_DataPeakMERV.Resize(m_macMeas.PeakDataMERV.Length);
            }
            if (m_macMeas.PeakDataMERV != null)
            {
                m_macMeas.PeakDataMERV.CopyTo(m_DataPeakMERV, 0);
            }

            if (m_DataPeakMagEV == null || m_DataPeakMagEV.Length != m_macMeas.PeakDataMagErrV.Length)
            {
                m_DataPeakMagEV.Resize(m_macMeas.PeakDataMagErrV.Length);
            }
            if (m_macMeas.PeakDataMagErrV != null)
            {
                m_macMeas.PeakDataMagErrV.CopyTo(m_DataPeakMagEV, 0);
            }

            if (m_DataPeakPEV == null || m_DataPeakPEV.Length != m_macMeas.PeakDataPErrV.Length)
            {
                m_DataPeakPEV.Resize(m_macMeas.PeakDataPErrV.Length);
            }
            if (m_macMeas.PeakDataPErrV != null)
            {
                m_macMeas.PeakDataPErrV.CopyTo(m_DataPeakPEV, 0);
            }

            // MER_Accumated takes the PLPNumBlocksV_B list along with the freshly copied data MER
            // buffers.
            if (m_DataMERV != null)
            {
                MER_Accumated(DataDictionary.SafeGet<SAListParameter<int>>("PLPNumBlocksV_B"));
            }

            // The sync prompt is shown only for the BaseLite trigger in free-run data mode while
            // m_syncFrameFlag is set. In every other case it is cleared.
            if (m_syncFrameFlag && DataDictionary.SafeGet<IEnumParameter>("TriggerSource").Value.Equals(TriggerSource.BaseLite)
                && DataDictionary.SafeGet<IEnumParameter>("DataSource").Value.Equals(DataSourceSoapp.FreeRun))
            {
                m_messageService.PostAdvisoryMsg("Press Meas Setup, Sync Frame Now for synchronization");
            }
            else
            {
                m_messageService.ClearAdvisoryMsg("Press Meas Setup, Sync Frame Now for synchronization");
            }

            if (m_macMeas.IqRawDataVr != null)
            {
                // m_IqRawData receives the raw IQ here. The raw-data file and the channel-power
                // sum below both read from it.
                m_IqRawDataVector.Value = ListValueUtil.CopyAndGetSAListValue(m_macMeas.IqRawDataVr, m_IqRawData);
            }

            bool needSaveRawData = DataDictionary.SafeGet<IBooleanParameter>("NeedSaveRawData").Value;
            double MERDiffLimit = DataDictionary.SafeGet<IDoubleParameter>("MERDiffLimit").Value;
            // A file is written when saving is enabled and MER dropped by more than MERDiffLimit
            // from the parameter's PreviousValue. For example, 30 then 24 with a limit of 5 gives
            // a drop of 6, so a file is written. The file holds the sampling frequency followed by
            // every sample, separated by spaces, on one line.
            if (needSaveRawData && (DataDictionary.SafeGet<IDoubleParameter>("MERNAvg").PreviousValue - DataDictionary.SafeGet<IDoubleParameter>("MERNAvg").Value) > MERDiffLimit)
            {
                // The name holds only hour, minute and second, and File.CreateText replaces an
                // existing file of the same name.
                string CreatRawDataFilepath = @"C:\DVBT2rawdata_" + System.DateTime.Now.Hour + "-" + System.DateTime.Now.Minute + "-" + System.DateTime.Now.Second + ".txt";
                System.IO.StreamWriter file = System.IO.File.CreateText(CreatRawDataFilepath);
                file.Write(m_macMeas.SamplingFrequency);
                for (int index = 0; index < m_IqRawData.Length; ++index)
                {
                    file.Write(' ');
                    file.Write(m_IqRawData[index]);
                }
                file.Close();
            }

            if (m_macMeas.TruncMeasV != null)
            {
                // Each truncated vector is copied only when the MAC supplies one. When it is null,
                // the display parameter keeps its last value.
                m_MeasuredVector.Value = ListValueUtil.CopyAndGetSAListValue(m_macMeas.TruncMeasV, m_MeasuredV);
            }

            if (m_macMeas.TruncRefV != null)
            {
                m_ReferenceVector.Value = ListValueUtil.CopyAndGetSAListValue(m_macMeas.TruncRefV, m_ReferenceV);
            }

            if (m_macMeas.SpecialRefV != null)
            {
                m_SpecialRefVector.Value = ListValueUtil.CopyAndGetSAListValue(m_macMeas.SpecialRefV, m_SpecialRefV);
            }

            if (m_macMeas.TruncDataTypeV != null)
            {
                m_DataTypeVector.Value = ListValueUtil.CopyAndGetSAListValue(m_macMeas.TruncDataTypeV, m_DataTypeV);
            }

            if (m_macMeas.TruncMeasFECDataV != null)
            {
                m_MeasFECDataVector.Value = ListValueUtil.CopyAndGetSAListValue(m_macMeas.TruncMeasFECDataV, m_MeasFECDataV);
            }

            if (m_macMeas.TruncRefFECDataV != null)
            {
                m_RefFECDataVector.Value = ListValueUtil.CopyAndGetSAListValue(m_macMeas.TruncRefFECDataV, m_RefFECDataV);
            }

            if (m_macMeas.TruncFECDataLenV != null)
            {
                m_FECDataLenVector.Value = ListValueUtil.CopyAndGetSAListValue(m_macMeas.TruncFECDataLenV, m_FECDataLenV);
            }

            if (m_macMeas.TruncMeasL1DataV != null)
            {
                m_MeasL1DataVector.Value = ListValueUtil.CopyAndGetSAListValue(m_macMeas.TruncMeasL1DataV, m_MeasL1DataV);
            }

            if (m_macMeas.TruncRefL1DataV != null)
            {
                m_RefL1DataVector.Value = ListValueUtil.CopyAndGetSAListValue(m_macMeas.TruncRefL1DataV, m_RefL1DataV);
            }

            //frequency domain tab
            if (m_MERvsCarr == null || m_MERvsCarr.Length != m_macMeas.MERPerSubV.Length)
            {
                m_MERvsCarr.Resize(m_macMeas.MERPerSubV.Length);
                m_MERvsCarr_Avg.Resize(m_macMeas.MERPerSubV.Length);
            }
            // These are the per-carrier MER and EVM for the frequency-domain view, copied like the
            // data vectors above.
            if (m_macMeas.MERPerSubV != null)
            {
                m_macMeas.MERPerSubV.CopyTo(m_MERvsCarr, 0);
            }
            if (m_EVMvsCarr == null || m_EVMvsCarr.Length != m_macMeas.EVMPerSubV.Length)
            {
                m_EVMvsCarr.Resize(m_macMeas.EVMPerSubV.Length);
                m_EVMvsCarr_Avg.Resize(m_macMeas.EVMPerSubV.Length);
            }
            if (m_macMeas.EVMPerSubV != null)
            {
                m_macMeas.EVMPerSubV.CopyTo(m_EVMvsCarr, 0);
            }

            //simple freq tab
            if(m_AmpvsFreqV.Length != m_macMeas.ChanFreqV.Length/2)
            {
                // ChanFreqV holds interleaved real and imaginary values, so each trace has half
                // its length. The current and previous CFR traces are resized along with the
                // amplitude trace.
                m_CurrentCFRTrace.Resize(m_macMeas.ChanFreqV.Length/2);
                m_PreviousCFRTrace.Resize(m_macMeas.ChanFreqV.Length/2);
                m_AmpvsFreqV.Resize(m_macMeas.ChanFreqV.Length/2);
                m_AmpvsFreqV_Avg.Resize(m_macMeas.ChanFreqV.Length/2);
            }
            if(m_macMeas.ChanFreqV != null)
            {
                // Amplitude in dB is 10·log10(re² + im²). For example, (3, 4) gives 10·log10(25) ≈
                // 13.98. A zero bin gives negative infinity.
                double AmpvalueTemp = 0;
                for (int i = 0; i < m_macMeas.ChanFreqV.Length / 2; ++i)
                {
                    AmpvalueTemp = 10 * (float)Math.Log10(m_macMeas.ChanFreqV[i * 2] * m_macMeas.ChanFreqV[i * 2] + m_macMeas.ChanFreqV[i * 2 + 1] * m_macMeas.ChanFreqV[i * 2 + 1]);
                    m_AmpvsFreqV[i] = (float)AmpvalueTemp;
                }
            }

            if (m_PhasevsFreqV.Length != m_macMeas.ChanFreqV.Length / 2)
            {
                m_PhasevsFreqV.Resize(m_macMeas.ChanFreqV.Length / 2);
                m_PhasevsFreqV_Avg.Resize(m_macMeas.ChanFreqV.Length / 2);
            }
            if(m_macMeas.ChanFreqV != null)
            {
                // Phase in degrees is atan2(im, re), which lies between −180 and 180. For example,
                // (0, 1) gives 90.
                double PhasevalueTemp = 0;
                for (int i = 0; i < m_macMeas.ChanFreqV.Length / 2; ++i)
                {
                    PhasevalueTemp = (float)(Math.Atan2(m_macMeas.ChanFreqV[i * 2 + 1], m_macMeas.ChanFreqV[i * 2]) * 180 / Math.PI);
                    m_PhasevsFreqV[i] = (float)PhasevalueTemp;

                }
            }

            if (m_PhasevsFreqV.Length > 0)
            {
                // The group-delay trace is one point shorter than the phase trace.
                if (m_GDvsFreqV.Length != m_PhasevsFreqV.Length - 1)
                {
                    m_GDvsFreqV.Resize(m_PhasevsFreqV.Length - 1);
                    m_GDvsFreqV_Avg.Resize(m_PhasevsFreqV.Length - 1);
                }
            }
            if(m_macMeas.ChanFreqV != null)
            {
                //Cal GD
                int FFTSize = (int)(DataDictionary.SafeGet<IEnumParameter>("FFTSize") as IDataObject).IntegerValue;
                // SymbLen is derived from FFTSize and the radio bandwidth. For example, 8 MHz with
                // FFTSize 8192 gives 8192 × 7 / 64 = 896, so SymbLen is 896e-6. A bandwidth not
                // listed leaves SymbLen at 0, which makes every group-delay value zero.
                double SymbLen = 0;
                switch ((int)(DataDictionary.SafeGet<IEnumParameter>("Radio BW") as IDataObject).IntegerValue)
                {
                    case 1700000:
                        SymbLen = FFTSize * 71 / 131.0 * 1e-6;
                        break;
                    case 5000000:
                        SymbLen = FFTSize * 7 / 40.0 * 1e-6;
                        break;
                    case 6000000:
                        SymbLen = FFTSize * 7 / 48.0 * 1e-6;
                        break;
                    case 7000000:
                        SymbLen = FFTSize / 8.0 * 1e-6;
                        break;
                    case 8000000:
                        SymbLen = FFTSize * 7 / 64.0 * 1e-6;
                        break;
                    case 10000000:
                        SymbLen = FFTSize * 7 / 80.0 * 1e-6;
                        break;
                }
                int CFRLength = m_macMeas.ChanFreqV.Length / 2 - 1;
                // The aperture is the given percentage of CFRLength, rounded up and forced to be
                // odd so that it is centred. For example, 10 % of 100 gives 10, which becomes 11,
                // with an edge of 5.
                int Aperture = (int)Math.Ceiling(m_apertureForGD.Value / 100.0 * (CFRLength));
                if (Aperture % 2 == 0)
                {
                    Aperture = Aperture + 1;
                }
                int ApertureEdge = (Aperture - 1) / 2;
                double previousPhase = 0;
                double currentPhase = 0;
                double deltaPhase = 0;

                // Group delay is a central difference of phase across the aperture: the phase
                // change in cycles, times SymbLen × 1e9, divided by Aperture − 1. For example, a
                // change of −36° with SymbLen 896e-6 and an aperture of 11 gives 0.1 × 1e9 ×
                // 896e-6 / 10 = 8960.
                for (int i = ApertureEdge; i < CFRLength - ApertureEdge; ++i)
                {
                    previousPhase = Math.Atan2(m_macMeas.ChanFreqV[(i - ApertureEdge) * 2 + 1], m_macMeas.ChanFreqV[(i - ApertureEdge) * 2]) * 180 / Math.PI;
                    currentPhase = Math.Atan2(m_macMeas.ChanFreqV[(i + ApertureEdge) * 2 + 1], m_macMeas.ChanFreqV[(i + ApertureEdge) * 2]) * 180 / Math.PI;
                    deltaPhase = -(currentPhase - previousPhase) / 360 * 1e9 * SymbLen / (Aperture - 1);
                    m_GDvsFreqV[i] = (float)deltaPhase;
                }

                // The edge points copy the nearest centred value. With CFRLength 100 and an edge
                // of 5, points 5 to 94 are computed, points 0 to 4 take the value at 5, and points
                // 95 to 99 take the value at 94.
                for (int i = 0; i < ApertureEdge; ++i)
                {
                    m_GDvsFreqV[i] = m_GDvsFreqV[ApertureEdge];
                    m_GDvsFreqV[CFRLength - 1 - i] = m_GDvsFreqV[CFRLength - ApertureEdge - 1];
                }
            }

            //impulse response tab
            if (m_AmpvsTimeV.Length != m_macMeas.ChanImpV.Length / 2)
            {
                // The impulse response is interleaved like ChanFreqV, and its amplitude uses the
                // same dB formula.
                m_AmpvsTimeV.Resize(m_macMeas.ChanImpV.Length / 2);
                m_AmpvsTimeV_Avg.Resize(m_macMeas.ChanImpV.Length / 2);
            }
            if (m_macMeas.ChanImpV != null)
            {
                for (int i = 0; i < m_macMeas.ChanImpV.Length / 2; ++i)
                {
                    m_AmpvsTimeV[i] = 10 * (float)Math.Log10(m_macMeas.ChanImpV[i * 2] * m_macMeas.ChanImpV[i * 2] + m_macMeas.ChanImpV[i * 2 + 1] * m_macMeas.ChanImpV[i * 2 + 1]);
                }
            }

            if (m_AmpvsFreq2V.Length != m_macMeas.ChanFreq2V.Length / 2)
            {
               
                // The second channel response has its own current and previous CFR traces, resized
                // here along with its amplitude trace.
                m_AmpvsFreq2V.Resize(m_macMeas.ChanFreq2V.Length / 2);
                m_AmpvsFreq2V_Avg.Resize(m_macMeas.ChanFreq2V.Length / 2);
                m_CurrentCFR2Trace.Resize(m_macMeas.ChanFreq2V.Length / 2);
                m_PreviousCFR2Trace.Resize(m_macMeas.ChanFreq2V.Length / 2);
            }
            if (m_macMeas.ChanFreq2V != null)
            {
                double valueTemp = 0;
                // The spread starts from extreme bounds and is widened by each sample. A zero bin
                // gives negative infinity and so makes the spread infinite.
                double max = double.MinValue;
                double min = double.MaxValue;
                for (int i = 0; i < m_macMeas.ChanFreq2V.Length / 2; ++i)
                {
                    valueTemp = 10 * (float)Math.Log10(m_macMeas.ChanFreq2V[i * 2] * m_macMeas.ChanFreq2V[i * 2] + m_macMeas.ChanFreq2V[i * 2 + 1] * m_macMeas.ChanFreq2V[i * 2 + 1]);
                    m_AmpvsFreq2V[i] = (float)valueTemp;
                    if (max < valueTemp)
                        max = valueTemp;
                    if (min > valueTemp)
                        min = valueTemp;
                }
                DataDictionary.SafeGet<IDoubleParameter>("PkToPkAmptdVsFreq2").Value = max - min;
            }

            if (m_PhasevsFreq2V.Length != m_macMeas.ChanFreq2V.Length / 2)
            {
                m_PhasevsFreq2V.Resize(m_macMeas.ChanFreq2V.Length / 2);
                m_PhasevsFreq2V_Avg.Resize(m_macMeas.ChanFreq2V.Length / 2);
            }
            if (m_macMeas.ChanFreq2V != null)
            {
                double valueTemp = 0;
                double max = double.MinValue;
                double min = double.MaxValue;
                for (int i = 0; i < m_macMeas.ChanFreq2V.Length / 2; ++i)
                {
                    // This phase spread is at most 360, since every value comes from atan2.
                    valueTemp = (float)(Math.Atan2(m_macMeas.ChanFreq2V[i * 2 + 1], m_macMeas.ChanFreq2V[i * 2]) * 180 / Math.PI);
                    m_PhasevsFreq2V[i] = (float)valueTemp;
                    if (max < valueTemp)
                        max = valueTemp;
                    if (min > valueTemp)
                        min = valueTemp;

                }
                DataDictionary.SafeGet<IDoubleParameter>("PkToPkPhaseVsFreq2").Value = max - min;
            }

            if (m_PhasevsFreq2V.Length > 0)
            {
                if (m_GDvsFreq2V.Length != m_PhasevsFreq2V.Length - 1)
                {
                    m_GDvsFreq2V.Resize(m_PhasevsFreq2V.Length - 1);
                    m_GDvsFreq2V_Avg.Resize(m_PhasevsFreq2V.Length - 1);
                }
            }
            if (m_macMeas.ChanFreq2V != null)
            {
                //Cal GD
                int FFTSize = (int)(DataDictionary.SafeGet<IEnumParameter>("FFTSize") as IDataObject).IntegerValue;
                // SymbLen and the aperture are derived exactly as for the first group-delay trace.
                double SymbLen = 0;
                switch ((int)(DataDictionary.SafeGet<IEnumParameter>("Radio BW") as IDataObject).IntegerValue)
                {
                    case 1700000:
                        SymbLen = FFTSize * 71 / 131.0 * 1e-6;
                        break;
                    case 5000000:
                        SymbLen = FFTSize * 7 / 40.0 * 1e-6;
                        break;
                    case 6000000:
                        SymbLen = FFTSize * 7 / 48.0 * 1e-6;
                        break;
                    case 7000000:
                        SymbLen = FFTSize / 8.0 * 1e-6;
                        break;
                    case 8000000:
                        SymbLen = FFTSize * 7 / 64.0 * 1e-6;
                        break;
                    case 10000000:
                        SymbLen = FFTSize * 7 / 80.0 * 1e-6;
                        break;
                }
                int CFRLength = m_macMeas.ChanFreq2V.Length / 2 - 1;
                int Aperture = (int)Math.Ceiling(m_apertureForGD.Value / 100.0 * (CFRLength));
                if (Aperture % 2 == 0)
                {
                    Aperture = Aperture + 1;
                }
                int ApertureEdge = (Aperture - 1) / 2;
                double previousPhase = 0;
                double currentPhase = 0;
                double deltaPhase = 0;
                double max = double.MinValue;
                double min = double.MaxValue;

                for (int i = ApertureEdge; i < CFRLength - ApertureEdge; ++i)
                {
                    previousPhase = Math.Atan2(m_macMeas.ChanFreq2V[(i - ApertureEdge) * 2 + 1], m_macMeas.ChanFreq2V[(i - ApertureEdge) * 2]) * 180 / Math.PI;
                    currentPhase = Math.Atan2(m_macMeas.ChanFreq2V[(i + ApertureEdge) * 2 + 1], m_macMeas.ChanFreq2V[(i + ApertureEdge) * 2]) * 180 / Math.PI;
                    // This group delay uses the same sign convention as the first trace. Its
                    // peak-to-peak value covers only the centred points.
                    deltaPhase = -(currentPhase - previousPhase) / 360 * 1e9 * SymbLen / (Aperture - 1);
                    m_GDvsFreq2V[i] = (float)deltaPhase;
                    if (max < deltaPhase)
                        max = deltaPhase;
                    if (min > deltaPhase)
                        min = deltaPhase;

                }

                for (int i = 0; i < ApertureEdge; ++i)
                {
                    m_GDvsFreq2V[i] = m_GDvsFreq2V[ApertureEdge];
                    m_GDvsFreq2V[CFRLength - 1 - i] = m_GDvsFreq2V[CFRLength - ApertureEdge - 1];
                }
                // If the aperture leaves no centred points, max and min keep their start values
                // and the spread overflows to negative infinity.
                DataDictionary.SafeGet<IDoubleParameter>("PkToPkGroupDelayVsFreq2").Value = max - min;
            }

            if (m_AmpvsTime2V.Length != m_macMeas.ChanImp2V.Length / 2)
            {
                // The second impulse response uses the same interleaved dB conversion as the
                // first.
                m_AmpvsTime2V.Resize(m_macMeas.ChanImp2V.Length / 2);
                m_AmpvsTime2V_Avg.Resize(m_macMeas.ChanImp2V.Length / 2);
            }
            if (m_macMeas.ChanImp2V != null)
            {
                for (int i = 0; i < m_macMeas.ChanImp2V.Length / 2; ++i)
                {
                    m_AmpvsTime2V[i] = 10 * (float)Math.Log10(m_macMeas.ChanImp2V[i * 2] * m_macMeas.ChanImp2V[i * 2] + m_macMeas.ChanImp2V[i * 2 + 1] * m_macMeas.ChanImp2V[i * 2 + 1]);
                }
            }


            var ChannelPowerNAvgParameter = DataDictionary.SafeGet<IDoubleParameter>("ChannelPowerNAvg");
            double AvgPower = 0;
            // For each index i up to Length − 2, the squares of samples i and i + 1 are added. The
            // sum is divided by the sample count, converted to dB, and offset by
            // VOLTS_SQ_TO_0DBM_FOR_50OHM. An empty buffer gives NaN.
            for (int i = 0; i < m_IqRawData.Length - 1; i++)
            {
                AvgPower = AvgPower + m_IqRawData[i] * m_IqRawData[i] + m_IqRawData[i + 1] * m_IqRawData[i + 1];
            }
            ChannelPowerNAvgParameter.Value = 10.0 * Math.Log10(AvgPower / m_IqRawData.Length) + VOLTS_SQ_TO_0DBM_FOR_50OHM;

            // With the RF input and the preamp selected as external gain, ExtGainPreampDb is
            // subtracted from the channel power.
            if ((DataDictionary.SafeGet<IEnumParameter>("Input Port").Value).Equals(SignalInput.Rf) && DataDictionary.SafeGet<IEnumParameter>("ExternalGainValueSelection").Value.Equals(ExtGain.Preamp))
            {
                ChannelPowerNAvgParameter.Value -= DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb").Value;
            }
            
        }
    }
}
