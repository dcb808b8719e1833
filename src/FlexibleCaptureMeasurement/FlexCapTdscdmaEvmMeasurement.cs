/*
 * Translates the TD-SCDMA EVM settings held in the parameter dictionary into the properties of a
 * TdscdmaEvmInterface. Initialize caches five limit arrays, and SetupToMac must run after it
 * because it reads those arrays and picks the base or non-base entry of each. SetupToMac then
 * copies scalar settings, picks the slot under test, and works out the sync, trigger and
 * carrier-offset values. It fills five reusable per-code-channel buffers from the dictionary's
 * parameter arrays and assigns them to the interface. The buffers are fields, so the same arrays
 * are refilled on every setup call and only reallocated when they are null or the wrong length.
 */
using System;
using Keysight.SA.Data;
using BriroDor.MAC.Sequencer;
using BriroDor.Types;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    internal class FlexCapTdscdmaEvmMeasurement : FlexCapLeasedMeasurementBase
    {
        public FlexCapTdscdmaEvmMeasurement(TdscdmaEvmInterface rhoInterface) : base("EVM", rhoInterface)
        {
        }

        /// <summary>
        /// Looks up the five limit parameter arrays by key through DDUtil.NullCheck and casts each
        /// to its array type. SetupToMac indexes these fields directly, so it depends on this
        /// having run first.
        /// </summary>
        protected override void Initialize()
        {
            m_RmsEvmLimit = (IDoubleParameterArray)DDUtil.NullCheck(m_Dict, "EMS EVM");
            m_PeakEvmLimit = (IDoubleParameterArray)DDUtil.NullCheck(m_Dict, "Peak EVM");
            m_RhoLimit = (IDoubleParameterArray)DDUtil.NullCheck(m_Dict, "Rho");
            m_PeakCdeLimit = (IRelativeAmplitudeParameterArray)DDUtil.NullCheck(m_Dict, "Peak CDE");
            m_FrequencyErrorLimit = (IDoubleParameterArray)DDUtil.NullCheck(m_Dict, "Freq Error");
        }

        public override void SetupToMac()
        {
            TdscdmaEvmInterface tdscdmaEvmMacInterface = this.m_MacInterface as TdscdmaEvmInterface;

            // Every limit array below is read at index 0 when IsBase is true and at index 1
            // otherwise, so each limit array needs at least two entries.
            bool isBase = FlexCapCommonFunctions.IsBase(m_Dict);
            tdscdmaEvmMacInterface.RmsEvmLimit = isBase ? m_RmsEvmLimit[0].Value : m_RmsEvmLimit[1].Value;
            tdscdmaEvmMacInterface.PeakEvmLimit = isBase ? m_PeakEvmLimit[0].Value : m_PeakEvmLimit[1].Value;
            tdscdmaEvmMacInterface.RhoLimit = isBase ? m_RhoLimit[0].Value : m_RhoLimit[1].Value;
            tdscdmaEvmMacInterface.PeakCdeLimit = isBase ? m_PeakCdeLimit[0].Value : m_PeakCdeLimit[1].Value;
            tdscdmaEvmMacInterface.FreqErrorLimit = isBase ? m_FrequencyErrorLimit[0].Value : m_FrequencyErrorLimit[1].Value;

            // Holds the user count of the analyzed slot for FillMidShiftV further down. It stays 0
            // when DwPTS or UpPTS is chosen, because those branches set no user count.
            int number = 0;
            tdscdmaEvmMacInterface.Alpha = (float)DDUtil.ExtractDoubleVal(m_Dict, "Filter Alpha");
            // A fixed value, not read from the dictionary.
            tdscdmaEvmMacInterface.SignalChipRate = 1280000f;
            StateFactoryTdscdmaModeSetup.EnumSpectrum spectrumVal = (StateFactoryTdscdmaModeSetup.EnumSpectrum)DDUtil.ExtractEnumVal(m_Dict, "Spectrum");
            tdscdmaEvmMacInterface.SpectralInversion = (spectrumVal == StateFactoryTdscdmaModeSetup.EnumSpectrum.Invert);
            tdscdmaEvmMacInterface.FrequencyReference = (int)DDUtil.ExtractEnumVal(m_Dict, "Slot Freq Ref");
            tdscdmaEvmMacInterface.UpDnSwitchPoint = DDUtil.ExtractIntVal(m_Dict, "Uplink Switch Point");

            // TS23.142 explains how the two possible values of TdscdmaMidAmbleDerivationDirection influence the midamble length
            // for each physical channel. True => 144 chip, false => 128 chip (for some physical channles).
            tdscdmaEvmMacInterface.TdscdmaMidAmbleDerivationDirection = false;

            // Scramble Code value will be auto-extended to 2-byte value if the E8322A option is loaded. This is NOT a change of
            // semantics. The definition of the scrambling code is unchanged. 
            tdscdmaEvmMacInterface.TdscdmaScrambleCodeID = DDUtil.ExtractIntVal(m_Dict, "Scramble Code");
            // The same "Scramble Code" value feeds the scramble code ID, the base midamble ID and,
            // divided by 4, both pilot IDs further down.
            tdscdmaEvmMacInterface.TdscdmaBaseMidAmbleID = DDUtil.ExtractIntVal(m_Dict, "Scramble Code");

            // With HSDPA/8PSK off, no modulation format mode or user vector is written in this
            // call.
            if (DDUtil.ExtractBoolVal(m_Dict, "HSDPA/8PSK"))
            {
                tdscdmaEvmMacInterface.EnableHSDPAFeatures = true;
                tdscdmaEvmMacInterface.Enable8PSKFeatures = true;
                // When the bool is false the format is user-chosen, so the 31-entry format vector
                // is rebuilt from the dictionary before it is assigned.
                if (DDUtil.ExtractBoolVal(m_Dict, "Modulation Scheme"))
                {
                    tdscdmaEvmMacInterface.ModFormatIDMode = 0; // Auto
                }
                else
                {
                    tdscdmaEvmMacInterface.ModFormatIDMode = 9; // User
                    FillModFormatV();
                    tdscdmaEvmMacInterface.ModFormatUserEntryV = m_modeFormatV;
                }
            }
            else
            {
                tdscdmaEvmMacInterface.EnableHSDPAFeatures = false;
                tdscdmaEvmMacInterface.Enable8PSKFeatures = false;
            }
            
            tdscdmaEvmMacInterface.TdscdmaSubFrameUnderTest = DDUtil.ExtractIntVal(m_Dict, "Analysis Subframe");

            // Only the enum value of this parameter is compared below; the seven per-slot user
            // counts are read up front because all of them are also written to TdscdmaMaxUserNum0
            // through 6 later.
            IEnumParameter timeslotParam = m_Dict.SafeGet<IEnumParameter>("Analysis TimeSlot");

            int iTs0 = DDUtil.ExtractIntVal(m_Dict, "TS 0");
            int iTs1 = DDUtil.ExtractIntVal(m_Dict, "TS 1");
            int iTs2 = DDUtil.ExtractIntVal(m_Dict, "TS 2");
            int iTs3 = DDUtil.ExtractIntVal(m_Dict, "TS 3");
            int iTs4 = DDUtil.ExtractIntVal(m_Dict, "TS 4");
            int iTs5 = DDUtil.ExtractIntVal(m_Dict, "TS 5");
            int iTs6 = DDUtil.ExtractIntVal(m_Dict, "TS 6");

            // Each TS branch sets the slot name, the max user number and the local user count
            // together; any value outside the listed cases falls back to TS0.
            if ((StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)timeslotParam.Value == StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS0)
            {
                tdscdmaEvmMacInterface.TdscdmaSlotUnderTest = "TS0";
                tdscdmaEvmMacInterface.TdscdmaMaxUserNum = iTs0;
                number = iTs0;
            }
            else if ((StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)timeslotParam.Value == StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS1)
            {
                tdscdmaEvmMacInterface.TdscdmaSlotUnderTest = "TS1";
                tdscdmaEvmMacInterface.TdscdmaMaxUserNum = iTs1;
                number = iTs1;
            }
            else if ((StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)timeslotParam.Value == StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS2)
            {
                tdscdmaEvmMacInterface.TdscdmaSlotUnderTest = "TS2";
                tdscdmaEvmMacInterface.TdscdmaMaxUserNum = iTs2;
                number = iTs2;
            }
            else if ((StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)timeslotParam.Value == StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS3)
            {
                tdscdmaEvmMacInterface.TdscdmaSlotUnderTest = "TS3";
                tdscdmaEvmMacInterface.TdscdmaMaxUserNum = iTs3;
                number = iTs3;
            }
            else if ((StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)timeslotParam.Value == StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS4)
            {
                tdscdmaEvmMacInterface.TdscdmaSlotUnderTest = "TS4";
                tdscdmaEvmMacInterface.TdscdmaMaxUserNum = iTs4;
                number = iTs4;
            }
            else if ((StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)timeslotParam.Value == StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS5)
            {
                tdscdmaEvmMacInterface.TdscdmaSlotUnderTest = "TS5";
                tdscdmaEvmMacInterface.TdscdmaMaxUserNum = iTs5;
                number = iTs5;
            }
            else if ((StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)timeslotParam.Value == StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS6)
            {
                tdscdmaEvmMacInterface.TdscdmaSlotUnderTest = "TS6";
                tdscdmaEvmMacInterface.TdscdmaMaxUserNum = iTs6;
                number = iTs6;
            }
            else if ((StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)timeslotParam.Value == StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.DwPTS)
            {
                tdscdmaEvmMacInterface.TdscdmaSlotUnderTest = "DwPTS";
            }
            else if ((StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)timeslotParam.Value == StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.UpPTS)
            {
                tdscdmaEvmMacInterface.TdscdmaSlotUnderTest = "UpPTS";
            }
            else
            {
                tdscdmaEvmMacInterface.TdscdmaSlotUnderTest = "TS0";
                tdscdmaEvmMacInterface.TdscdmaMaxUserNum = iTs0;
                number = iTs0;
            }

            if (DDUtil.ExtractBoolVal(m_Dict, "Active Ch Th State"))    // Auto
            {
                tdscdmaEvmMacInterface.ActiveIDThresholdSettingMode = 0;    // Auto
            }
            else
            {
                tdscdmaEvmMacInterface.ActiveIDThresholdSettingMode = 1;    // Manual
            }
            // The "Active Ch Th" value is written here as the power threshold and again below as
            // ActiveSlotThresholdIndB.
            tdscdmaEvmMacInterface.ActiveIDPowerThreshold = (float)DDUtil.ExtractDoubleVal(m_Dict, "Active Ch Th");

            // Integer division truncates, so a scramble code of 13 gives a pilot ID of 3; the same
            // value is used for TdscdmaSOADLPilotID.
            tdscdmaEvmMacInterface.TdscdmaDLPilotID = DDUtil.ExtractIntVal(m_Dict, "Scramble Code") / 4;

            StateFactoryTdscdmaModeSetup.EnumEvmResultIqOffset evmResultVal = (StateFactoryTdscdmaModeSetup.EnumEvmResultIqOffset)DDUtil.ExtractEnumVal(m_Dict, "EVM Result IQ Offset");
            // EvmIncludingIQOffset is true only for the Standard choice; any other enum value
            // clears it.
            tdscdmaEvmMacInterface.EvmIncludingIQOffset = (evmResultVal == StateFactoryTdscdmaModeSetup.EnumEvmResultIqOffset.Standard);
            tdscdmaEvmMacInterface.UseMultiChannelEstimator = true;
            bool codeChannelDetec = DDUtil.ExtractBoolVal(m_Dict, "Code Channel Detection");
            // With detection on, the active status, midamble shift per code channel and phase
            // rotation come from automatic modes and the phase rotation vector is zeroed. With
            // detection off, all three vectors are filled from the dictionary arrays.
            if (codeChannelDetec)
            {
                tdscdmaEvmMacInterface.ActiveIDMode = 0;    // Auto
                tdscdmaEvmMacInterface.MidambleShiftPowerMode = 0; // Auto
                tdscdmaEvmMacInterface.PhaseRotateEstimateFlag = false;
                ClearPhaseRotateCodeChannelV();
                tdscdmaEvmMacInterface.PhaseRotateCodeChannelEntryV = m_phaseRotateCodeChannelV;
            }
            else
            {
                tdscdmaEvmMacInterface.ActiveIDMode = 1;    // User
                FillActiveStatusV();
                tdscdmaEvmMacInterface.ActiveStatusV = m_activeStatusV;
                tdscdmaEvmMacInterface.MidambleShiftPowerMode = 1;  // Manual
                FillMidShiftCodeChannelV();
                tdscdmaEvmMacInterface.MidambleShiftsCodeChannelEntryV = m_midShiftCodeChannelV;
                // The phase rotate flag follows the dictionary only in manual mode; in auto mode
                // it is always false.
                tdscdmaEvmMacInterface.PhaseRotateEstimateFlag = DDUtil.ExtractBoolVal(m_Dict, "Phase Shift Detection");
                FillPhaseRotateCodeChannelV();
                tdscdmaEvmMacInterface.PhaseRotateCodeChannelEntryV = m_phaseRotateCodeChannelV;
            }
            tdscdmaEvmMacInterface.TdscdmaSubFrameBoundaryStart = 0;
            tdscdmaEvmMacInterface.TdscdmaSubFrameOffset = 0;
            tdscdmaEvmMacInterface.TdscdmaSOADLPilotID = DDUtil.ExtractIntVal(m_Dict, "Scramble Code") / 4;
            tdscdmaEvmMacInterface.TdscdmaULPilotID = DDUtil.ExtractIntVal(m_Dict, "Uplink Pilot");
            int timingRef = (int)DDUtil.ExtractEnumVal(m_Dict, "Timing Ref");
            // Shifts the enum value by one with wraparound: 0 gives 1, 1 gives 2, 2 gives 0.
            tdscdmaEvmMacInterface.TdscdmaRelativeTimingReference = (timingRef + 1) % 3;
            tdscdmaEvmMacInterface.TdscdmaMaxUserNum0 = iTs0;
            tdscdmaEvmMacInterface.TdscdmaMaxUserNum1 = iTs1;
            tdscdmaEvmMacInterface.TdscdmaMaxUserNum2 = iTs2;
            tdscdmaEvmMacInterface.TdscdmaMaxUserNum3 = iTs3;
            tdscdmaEvmMacInterface.TdscdmaMaxUserNum4 = iTs4;
            tdscdmaEvmMacInterface.TdscdmaMaxUserNum5 = iTs5;
            tdscdmaEvmMacInterface.TdscdmaMaxUserNum6 = iTs6;
            tdscdmaEvmMacInterface.ActiveSlotThresholdIndB = (float)DDUtil.ExtractDoubleVal(m_Dict, "Active Ch Th");

            IEnumParameter syncType = m_Dict.SafeGet<IEnumParameter>("Sync Type");
            IEnumParameter trigSource = m_Dict.SafeGet<IEnumParameter>("TriggerSource");
            // Three cases: Pilot sync uses the pilot with frame triggering off, Trigger sync turns
            // frame triggering on, and any other sync type sets NoPilot with frame triggering off.
            // Only the Trigger case can give a non-zero delay.
            if ((StateFactoryTdscdmaModeSetup.EnumSyncType)syncType.Value == StateFactoryTdscdmaModeSetup.EnumSyncType.Pilot)
            {
                tdscdmaEvmMacInterface.NoPilot = false;
                tdscdmaEvmMacInterface.FrameTriggerOn = false;
                tdscdmaEvmMacInterface.FrameTriggerDelayInSeconds = 0f;
            }
            else if ((StateFactoryTdscdmaModeSetup.EnumSyncType)syncType.Value == StateFactoryTdscdmaModeSetup.EnumSyncType.Trigger)
            {
                TriggerSource triggerOptionVal = (TriggerSource)trigSource.Value;
                tdscdmaEvmMacInterface.NoPilot = false;
                tdscdmaEvmMacInterface.FrameTriggerOn = true;
                double delaySeconds;
                // default(TriggerSource) is the enum's zero value; any other source gets a fixed
                // 100 microsecond delay and the zero value gets none.
                if (triggerOptionVal != default(TriggerSource))
                {
                    delaySeconds = 100E-6;
                }
                else
                {
                    delaySeconds = 0.0;
                }
                tdscdmaEvmMacInterface.FrameTriggerDelayInSeconds = (float)delaySeconds;
            }
            else
            {
                tdscdmaEvmMacInterface.NoPilot = true;
                tdscdmaEvmMacInterface.FrameTriggerOn = false;
                tdscdmaEvmMacInterface.FrameTriggerDelayInSeconds = 0f;
            }
            int numCarriers = DDUtil.ExtractIntVal(m_Dict, "Carrier Number");
            int resCarrierIdx = DDUtil.ExtractIntVal(m_Dict, "Carrier Result");
            // A single carrier needs no shift. For several carriers the result carrier's offset is
            // placed on a 1,600,000 grid centered on zero, so the carrier set is symmetric.
            if (numCarriers == 1)
            {
                tdscdmaEvmMacInterface.CarrierFreqShiftFlag = false;
                tdscdmaEvmMacInterface.CarrierFreqOffset = 0f;
            }
            else
            {
                double lowEdge, carrierFreqOffset;
                int halfCarriers = numCarriers / 2;
                tdscdmaEvmMacInterface.CarrierFreqShiftFlag = true;
                // Odd counts put a carrier at zero. For 3 carriers half is 1 and lowEdge is
                // -1,600,000, so result carriers 1, 2, 3 get -1,600,000, 0 and +1,600,000.
                if ((numCarriers % 2) != 0)
                {
                    lowEdge = (-halfCarriers) * 1600000.0;
                }
                else
                {
                    // Even counts add a half step. For 4 carriers half is 2 and lowEdge is
                    // -3,200,000 + 800,000 = -2,400,000, so carrier 1 gets -2,400,000 and carrier
                    // 4 gets 3 * 1,600,000 - 2,400,000 = +2,400,000.
                    lowEdge = (-halfCarriers) * 1600000.0 + 800000.0;
                }
                // resCarrierIdx is treated as 1-based: carrier 1 sits at lowEdge.
                carrierFreqOffset = (resCarrierIdx - 1) * 1600000.0 + lowEdge;
                tdscdmaEvmMacInterface.CarrierFreqOffset = (float)carrierFreqOffset;
            }
            tdscdmaEvmMacInterface.TDSCDMAMultiCarrierFilterOn = DDUtil.ExtractBoolVal(m_Dict, "Multi-Carrier Demod");
            // Uses the same detection flag as above, so the midamble shift mode always matches the
            // active ID and midamble shift power modes.
            if (codeChannelDetec)
            {
                tdscdmaEvmMacInterface.MidambleShiftMode = 0;   // Auto
            }
            else
            {
                tdscdmaEvmMacInterface.MidambleShiftMode = 1;   // User
                // Passes the analyzed slot's user count; for DwPTS or UpPTS it is 0, which leaves
                // every entry of the shift vector at 0.
                FillMidShiftV(number);
                tdscdmaEvmMacInterface.MidambleShiftsUserEntryV = m_midShiftV;
            }
            tdscdmaEvmMacInterface.AnalysisSubFrame = (int)DDUtil.ExtractIntVal(m_Dict, "Analysis Subframe");
            // Reads the analysis timeslot again as an enum and remaps its numeric value through
            // ConvertTimeSlot, unlike TdscdmaSlotUnderTest, which takes a name string.
            tdscdmaEvmMacInterface.TdTimeSlot = ConvertTimeSlot((StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)DDUtil.ExtractEnumVal(m_Dict, "Analysis TimeSlot"));
            tdscdmaEvmMacInterface.Normalize = DDUtil.ExtractBoolVal(m_Dict, "Normalize");
            tdscdmaEvmMacInterface.SpreadCodeLen = DDUtil.ExtractIntVal(m_Dict, "Spread Code Length");
            tdscdmaEvmMacInterface.CodeChannel = DDUtil.ExtractIntVal(m_Dict, "Code Channel");
        }

        /// <summary>
        /// Builds the 31-entry modulation format vector from the dictionary's format array, using
        /// the same layout as the other per-code-channel fills. Level i has 2^i entries (1 + 2 + 4
        /// + 8 + 16 = 31). Entry j of level i is read from source index i * 16 + j and stored at
        /// (2^i - 1) + j. For example, i = 3 and j = 5 reads source 53 and writes slot 12. The
        /// deepest read is source index 79, so the source array needs at least 80 entries.
        /// </summary>
        private void FillModFormatV()
        {
            if (m_modeFormatV == null || m_modeFormatV.Length != 31)
            {
                m_modeFormatV = new int[31];
            }
            IEnumParameterArray modFormatParameterArray = m_Dict.SafeGet<IEnumParameterArray>("Mod Format Array");
            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < (1 << i); j++)
                {
                    StateFactoryTdscdmaModeSetup.EnumModulationFormat n = (StateFactoryTdscdmaModeSetup.EnumModulationFormat)modFormatParameterArray[i * 16 + j].Value;
                    // Maps each enum choice to the numeric format code the interface takes; any
                    // unlisted value is stored as 0, like Unknown.
                    switch (n)
                    {
                        case StateFactoryTdscdmaModeSetup.EnumModulationFormat.Unknown:
                            m_modeFormatV[(1 << i) - 1 + j] = 0;  // Unknown
                            break;
                        case StateFactoryTdscdmaModeSetup.EnumModulationFormat.QPSK:
                            m_modeFormatV[(1 << i) - 1 + j] = 20; // QPSK
                            break;
                        case StateFactoryTdscdmaModeSetup.EnumModulationFormat.Eight_PSK:
                            m_modeFormatV[(1 << i) - 1 + j] = 22; // 8-PSK
                            break;
                        case StateFactoryTdscdmaModeSetup.EnumModulationFormat.Sixteen_QAM:
                            m_modeFormatV[(1 << i) - 1 + j] = 32; // 16-QAM
                            break;
                        case StateFactoryTdscdmaModeSetup.EnumModulationFormat.Sixtyfour_QAM:
                            m_modeFormatV[(1 << i) - 1 + j] = 34; // 64-QAM
                            break;
                        default:
                            m_modeFormatV[(1 << i) - 1 + j] = 0;  // Unknown
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Copies phase shift values into the 31-entry vector with the same level layout as
        /// FillModFormatV, converting each double to float.
        /// </summary>
        private void FillPhaseRotateCodeChannelV()
        {
            if (m_phaseRotateCodeChannelV == null || m_phaseRotateCodeChannelV.Length != 31)
            {
                m_phaseRotateCodeChannelV = new float[31];
            }
            IDoubleParameterArray phaseRotateParameterArray = m_Dict.SafeGet<IDoubleParameterArray>("Phase Shift Array");
            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < (1 << i); j++)
                {
                    float tRotationValue = (float)phaseRotateParameterArray[i * 16 + j].Value;
                    m_phaseRotateCodeChannelV[(1 << i) - 1 + j] = tRotationValue;
                }
            }
        }

        /// <summary>
        /// Used in auto detection mode so the interface gets a vector of all zeros rather than
        /// values left over from an earlier manual setup.
        /// </summary>
        private void ClearPhaseRotateCodeChannelV()
        {
            if (m_phaseRotateCodeChannelV == null || m_phaseRotateCodeChannelV.Length != 31)
            {
                m_phaseRotateCodeChannelV = new float[31];
            }
            for (int i = 0; i < m_phaseRotateCodeChannelV.Length; i++)
            {
                m_phaseRotateCodeChannelV[i] = 0f;
            }
        }

        /// <summary>
        /// Turns each code channel's bool status into 1 or 0 in the 31-entry vector, with the same
        /// source-to-slot mapping as FillModFormatV.
        /// </summary>
        private void FillActiveStatusV()
        {
            if (m_activeStatusV == null || m_activeStatusV.Length != 31)
            {
                m_activeStatusV = new int[31];
            }
            IBooleanParameterArray activeStatusParameterArray = m_Dict.SafeGet<IBooleanParameterArray>("Code Channel Status Array");
            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < (1 << i); j++)
                {
                    bool active = activeStatusParameterArray[i * 16 + j].Value;
                    if (active)
                    {
                        m_activeStatusV[(1 << i) - 1 + j] = 1;
                    }
                    else
                    {
                        m_activeStatusV[(1 << i) - 1 + j] = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Copies each code channel's midamble shift integer into the 31-entry vector without
        /// changing it, using the same mapping as FillModFormatV.
        /// </summary>
        private void FillMidShiftCodeChannelV()
        {
            if (m_midShiftCodeChannelV == null || m_midShiftCodeChannelV.Length != 31)
            {
                m_midShiftCodeChannelV = new int[31];
            }
            IIntParameterArray midShiftParameterArray = m_Dict.SafeGet<IIntParameterArray>("Midamble Shift Array");
            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < (1 << i); j++)
                {
                    int midShiftCodeChannelValue = midShiftParameterArray[i * 16 + j].Value;
                    m_midShiftCodeChannelV[(1 << i) - 1 + j] = midShiftCodeChannelValue;
                }
            }
        }

        /// <summary>
        /// Builds a 16-entry flag vector indexed by midamble shift rather than by code channel. It
        /// is cleared first, so only shifts of active code channels end up set.
        /// </summary>
        private void FillMidShiftV(int maxUser)
        {
            if (m_midShiftV == null || m_midShiftV.Length != 16)
            {
                m_midShiftV = new int[16];
            }
            for (int i = 0; i < 16; i++)
            {
                m_midShiftV[i] = 0;
            }
            IBooleanParameterArray boolParameterArray = m_Dict.SafeGet<IBooleanParameterArray>("Code Channel Status Array");
            IIntParameterArray midShiftCodeChannelParameterArray = m_Dict.SafeGet<IIntParameterArray>("Midamble Shift Array");
            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < (1 << i); j++)
                {
                    bool active = boolParameterArray[i * 16 + j].Value;
                    int midShiftCodeChannel = midShiftCodeChannelParameterArray[i * 16 + j].Value;
                    if (active)
                    {
                        // Shifts below maxUser set slot shift - 1, and shift 0 or less sets
                        // nothing. Shifts at or above maxUser set the last slot, maxUser - 1. With
                        // maxUser 8, a shift of 3 sets slot 2, a shift of 10 sets slot 7, and a
                        // shift of 0 is ignored.
                        if (midShiftCodeChannel < maxUser)
                        {
                            if (midShiftCodeChannel > 0)
                            {
                                m_midShiftV[midShiftCodeChannel - 1] = 1;
                            }
                        }
                        else if (maxUser > 0)
                        {
                            m_midShiftV[maxUser - 1] = 1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Remaps the timeslot enum's numeric value by case: TS0 and unlisted values stay as they
        /// are, TS1 through TS6 are lowered by 2, and DwPTS and UpPTS are raised by 6.
        /// </summary>
        private int ConvertTimeSlot(StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot timeSlot)
        {
            switch (timeSlot)
            {
                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS0:
                    return (int)timeSlot;
                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS1:
                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS2:
                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS3:
                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS4:
                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS5:
                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS6:
                    return (int)timeSlot - 2;
                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.DwPTS:
                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.UpPTS:
                    return (int)timeSlot + 6;
                default:
                    return (int)timeSlot;
            }
        }

        /// <summary>
        /// The limit arrays cached by Initialize; each is read at index 0 for base and index 1
        /// otherwise.
        /// </summary>
        private IDoubleParameterArray m_RmsEvmLimit;
        private IDoubleParameterArray m_PeakEvmLimit;
        private IDoubleParameterArray m_RhoLimit;
        private IRelativeAmplitudeParameterArray m_PeakCdeLimit;
        private IDoubleParameterArray m_FrequencyErrorLimit;
        /// <summary>
        /// Reusable buffers passed to the interface: four hold 31 per-code-channel entries, and
        /// m_midShiftV holds 16 per-shift flags.
        /// </summary>
        private int[] m_modeFormatV;
        private float[] m_phaseRotateCodeChannelV;
        private int[] m_activeStatusV;
        private int[] m_midShiftCodeChannelV;
        private int[] m_midShiftV;
    }
}
