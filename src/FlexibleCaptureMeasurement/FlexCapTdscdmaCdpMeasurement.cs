/*
 * Translates the measurement's parameter dictionary into settings on a TD-SCDMA code domain power
 * MAC interface. SetupToMac reads scalar settings directly. Depending on the HSDPA/8PSK, code
 * channel detection and time slot choices, it calls private Fill and Clear helpers, which build
 * per-code-channel vectors in cached fields and then hand those vectors to the interface. Each
 * helper that reads a parameter array uses one layout: the array holds rows of 16 entries, one row
 * per code level 0 to 4, and level k uses the first 2^k entries of its row. These are packed into
 * a 31-element vector in which level k starts at offset 2^k − 1. The cached vectors are
 * reallocated only when missing or of the wrong length, so the same array object is assigned to
 * the interface on repeated calls.
 */
using System;
using System.Collections.Generic;
using BriroDor.MAC.Sequencer;
using BriroDor.Types;
using BriroDor.CSP.ImplementationExtensions;
using static BriroDor.Measurements.StateFactoryTdscdmaModeSetup;
using EnumSyncType = BriroDor.Measurements.StateFactoryTdscdmaModeSetup.EnumSyncType;
using EnumSpectrum = BriroDor.Measurements.StateFactoryTdscdmaModeSetup.EnumSpectrum;
using EnumModFormat = BriroDor.Measurements.StateFactoryTdscdmaModeSetup.EnumModFormat;
using EnumEvmResultIqOffset = BriroDor.Measurements.StateFactoryTdscdmaModeSetup.EnumEvmResultIqOffset;
using EnumAnalysisTimeSlot = BriroDor.Measurements.StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// TD-SCDMA code domain power measurement.
    /// </summary>
    internal class FlexCapTdscdmaCdpMeasurement : FlexCapLeasedMeasurementBase
    {
        /// <summary>
        /// Cached vectors built by the Fill and Clear helpers and passed to the MAC interface; each
        /// is allocated on first use and then overwritten in place on later SetupToMac calls.
        /// </summary>
        int[] m_modeFormatV = null;
        float[] m_phaseRotateCodeChannelV = null;
        int[] m_activeStatusV = null;
        int[] m_midShiftCodeChannelV = null;
        int[] m_midShiftV = null;

        /// <summary>
        /// The constructor
        /// </summary>
        public FlexCapTdscdmaCdpMeasurement(TdscdmaCdpInterface cdpInterface)
            : base("CDPower", cdpInterface)
        {
        }

        /// <summary>
        /// Initializer
        /// </summary>
        protected override void Initialize()
        {
        }

        /// <summary>
        /// Setup MAC
        /// </summary>
        public override void SetupToMac()
        {
            TdscdmaCdpInterface macInterface = this.m_MacInterface as TdscdmaCdpInterface;
            // Maximum user count of the analysed slot, later used by FillMidShiftV; it stays 0 for
            // DwPTS and UpPTS, so no midamble shift flag is set for those slots.
            int maxUser = 0;

            macInterface.Alpha = (float)DDUtil.ExtractDoubleVal(this.m_Dict, "Filter Alpha");
            // Chip rate is fixed at 1.28e6 rather than read from the dictionary.
            macInterface.SignalChipRate = (float)1.28e6;
            EnumSpectrum spectrum = (EnumSpectrum)DDUtil.ExtractEnumVal(this.m_Dict, "Spectrum");
            macInterface.SpectralInversion = (spectrum == EnumSpectrum.Invert);
            macInterface.FrequencyReference = (int)DDUtil.ExtractEnumVal(this.m_Dict, "Slot Freq Ref");
            macInterface.UpDnSwitchPoint = DDUtil.ExtractIntVal(this.m_Dict, "Uplink Switch Point");
            macInterface.TdscdmaMidAmbleDerivationDirection = false;
            // The single "Scramble Code" value feeds several settings: the scramble code ID and
            // base midamble ID here, and the DL and SOA DL pilot IDs further down after integer
            // division by 4 (for example 13 / 4 gives 3).
            macInterface.TdscdmaScrambleCodeID = DDUtil.ExtractIntVal(this.m_Dict, "Scramble Code");
            macInterface.TdscdmaBaseMidAmbleID = DDUtil.ExtractIntVal(this.m_Dict, "Scramble Code");
            macInterface.DisableFilterDelayTruncation = true;
            // With HSDPA/8PSK off, both feature flags are cleared and ModFormatIDMode and the mod
            // format vector are not touched.
            if (DDUtil.ExtractBoolVal(this.m_Dict, "HSDPA/8PSK"))
            {
                macInterface.EnableHSDPAFeatures = true;
                macInterface.Enable8PSKFeatures = true;

                // A true "Modulation Scheme" selects mode 0 with no user vector; false selects
                // mode 9 and supplies the per-code-channel format codes built by FillModFormatV.
                if (DDUtil.ExtractBoolVal(this.m_Dict, "Modulation Scheme"))
                {
                    macInterface.ModFormatIDMode = 0;
                }
                else
                {
                    macInterface.ModFormatIDMode = 9;
                    FillModFormatV();
                    macInterface.ModFormatUserEntryV = m_modeFormatV;
                }
            }
            else
            {
                macInterface.EnableHSDPAFeatures = false;
                macInterface.Enable8PSKFeatures = false;
            }

            macInterface.TdscdmaSubFrameUnderTest = DDUtil.ExtractIntVal(this.m_Dict, "Analysis Subframe");

            // The analysis slot chooses which of the seven per-slot user counts becomes
            // TdscdmaMaxUserNum and maxUser; all seven are still sent individually further down.
            IEnumParameter analysisTimeSlot = this.m_Dict.SafeGet<IEnumParameter>("Analysis TimeSlot");
            int maxUser0 = DDUtil.ExtractIntVal(this.m_Dict, "TS 0");
            int maxUser1 = DDUtil.ExtractIntVal(this.m_Dict, "TS 1");
            int maxUser2 = DDUtil.ExtractIntVal(this.m_Dict, "TS 2");
            int maxUser3 = DDUtil.ExtractIntVal(this.m_Dict, "TS 3");
            int maxUser4 = DDUtil.ExtractIntVal(this.m_Dict, "TS 4");
            int maxUser5 = DDUtil.ExtractIntVal(this.m_Dict, "TS 5");
            int maxUser6 = DDUtil.ExtractIntVal(this.m_Dict, "TS 6");
            // DwPTS and UpPTS only set the slot name and leave TdscdmaMaxUserNum at whatever it
            // held before. Any unrecognised value falls back to TS0.
            if ((EnumAnalysisTimeSlot)analysisTimeSlot.Value == EnumAnalysisTimeSlot.TS0)
            {
                macInterface.TdscdmaSlotUnderTest = "TS0";
                macInterface.TdscdmaMaxUserNum = maxUser0;
                maxUser = maxUser0;
            }
            else if ((EnumAnalysisTimeSlot)analysisTimeSlot.Value == EnumAnalysisTimeSlot.TS1)
            {
                macInterface.TdscdmaSlotUnderTest = "TS1";
                macInterface.TdscdmaMaxUserNum = maxUser1;
                maxUser = maxUser1;
            }
            else if ((EnumAnalysisTimeSlot)analysisTimeSlot.Value == EnumAnalysisTimeSlot.TS2)
            {
                macInterface.TdscdmaSlotUnderTest = "TS2";
                macInterface.TdscdmaMaxUserNum = maxUser2;
                maxUser = maxUser2;
            }
            else if ((EnumAnalysisTimeSlot)analysisTimeSlot.Value == EnumAnalysisTimeSlot.TS3)
            {
                macInterface.TdscdmaSlotUnderTest = "TS3";
                macInterface.TdscdmaMaxUserNum = maxUser3;
                maxUser = maxUser3;
            }
            else if ((EnumAnalysisTimeSlot)analysisTimeSlot.Value == EnumAnalysisTimeSlot.TS4)
            {
                macInterface.TdscdmaSlotUnderTest = "TS4";
                macInterface.TdscdmaMaxUserNum = maxUser4;
                maxUser = maxUser4;
            }
            else if ((EnumAnalysisTimeSlot)analysisTimeSlot.Value == EnumAnalysisTimeSlot.TS5)
            {
                macInterface.TdscdmaSlotUnderTest = "TS5";
                macInterface.TdscdmaMaxUserNum = maxUser5;
                maxUser = maxUser5;
            }
            else if ((EnumAnalysisTimeSlot)analysisTimeSlot.Value == EnumAnalysisTimeSlot.TS6)
            {
                macInterface.TdscdmaSlotUnderTest = "TS6";
                macInterface.TdscdmaMaxUserNum = maxUser6;
                maxUser = maxUser6;
            }
            else if ((EnumAnalysisTimeSlot)analysisTimeSlot.Value == EnumAnalysisTimeSlot.DwPTS)
            {
                macInterface.TdscdmaSlotUnderTest = "DwPTS";
            }
            else if ((EnumAnalysisTimeSlot)analysisTimeSlot.Value == EnumAnalysisTimeSlot.UpPTS)
            {
                macInterface.TdscdmaSlotUnderTest = "UpPTS";
            }
            else
            {
                macInterface.TdscdmaSlotUnderTest = "TS0";
                macInterface.TdscdmaMaxUserNum = maxUser0;
                maxUser = maxUser0;
            }

            // Threshold state true selects the automatic mode, false the user-entry mode. The
            // "Active Ch Th" value is sent in both cases, both here and as
            // ActiveSlotThresholdIndB.
            if (DDUtil.ExtractBoolVal(this.m_Dict, "Active Ch Th State"))
            {
                macInterface.ActiveIDThresholdSettingMode = (int)(MacConstants.TDSCDMA_ACTIVE_ID_MODE.TDSCDMA_USE_ACTIVE_ID_AUTO);
            }
            else
            {
                macInterface.ActiveIDThresholdSettingMode = (int)(MacConstants.TDSCDMA_ACTIVE_ID_MODE.TDSCDMA_USE_ACTIVE_ID_USER_ENTRY);
            }
            macInterface.ActiveIDPowerThreshold = (float)DDUtil.ExtractDoubleVal(this.m_Dict, "Active Ch Th");
            macInterface.TdscdmaDLPilotID = DDUtil.ExtractIntVal(this.m_Dict, "Scramble Code") / 4;

            EnumEvmResultIqOffset evmResult = (EnumEvmResultIqOffset)DDUtil.ExtractEnumVal(this.m_Dict, "EVM Result IQ Offset");
            macInterface.EvmIncludingIQOffset = (evmResult == EnumEvmResultIqOffset.Standard);
            macInterface.UseMultiChannelEstimator = true;
            bool codeChannelDetectionEnabled = DDUtil.ExtractBoolVal(this.m_Dict, "Code Channel Detection");
            // With automatic detection, the phase vector is zeroed, and active status and midamble
            // shift vectors are not sent. With manual entry, all three vectors come from the
            // dictionary arrays, in the order shown.
            if (codeChannelDetectionEnabled)
            {
                macInterface.ActiveIDMode = (int)(MacConstants.TDSCDMA_ACTIVE_ID_MODE.TDSCDMA_USE_ACTIVE_ID_AUTO);
                macInterface.MidambleShiftPowerMode = 0;
                macInterface.PhaseRotateEstimateFlag = false;
                ClearPhaseRotateCodeChannelV();
                macInterface.PhaseRotateCodeChannelEntryV = m_phaseRotateCodeChannelV;
            }
            else
            {
                macInterface.ActiveIDMode = (int)(MacConstants.TDSCDMA_ACTIVE_ID_MODE.TDSCDMA_USE_ACTIVE_ID_USER_ENTRY);

                FillActiveStatusV();
                macInterface.ActiveStatusV = m_activeStatusV;

                macInterface.MidambleShiftPowerMode = 1;
                FillMidShiftCodeChannelV();
                macInterface.MidambleShiftsCodeChannelEntryV = m_midShiftCodeChannelV;

                macInterface.PhaseRotateEstimateFlag = DDUtil.ExtractBoolVal(this.m_Dict, "Phase Shift Detection");
                FillPhaseRotateCodeChannelV();
                macInterface.PhaseRotateCodeChannelEntryV = m_phaseRotateCodeChannelV;
            }
            macInterface.TdscdmaSubFrameBoundaryStart = 0;
            macInterface.TdscdmaSubFrameOffset = 0;
            macInterface.TdscdmaSOADLPilotID = DDUtil.ExtractIntVal(this.m_Dict, "Scramble Code") / 4;
            macInterface.TdscdmaULPilotID = DDUtil.ExtractIntVal(this.m_Dict, "Uplink Pilot");
            // Shifts the enum ordinal by one, modulo 3: 0 becomes 1, 1 becomes 2 and 2 becomes 0.
            macInterface.TdscdmaRelativeTimingReference = ((int)DDUtil.ExtractEnumVal(this.m_Dict, "Timing Ref") + 1) % 3;
            macInterface.TdscdmaMaxUserNum0 = maxUser0;
            macInterface.TdscdmaMaxUserNum1 = maxUser1;
            macInterface.TdscdmaMaxUserNum2 = maxUser2;
            macInterface.TdscdmaMaxUserNum3 = maxUser3;
            macInterface.TdscdmaMaxUserNum4 = maxUser4;
            macInterface.TdscdmaMaxUserNum5 = maxUser5;
            macInterface.TdscdmaMaxUserNum6 = maxUser6;
            macInterface.ActiveSlotThresholdIndB = (float)DDUtil.ExtractDoubleVal(this.m_Dict, "Active Ch Th");

            IEnumParameter syncType = this.m_Dict.SafeGet<IEnumParameter>("Sync Type");
            IEnumParameter triggerSource = this.m_Dict.SafeGet<IEnumParameter>("TriggerSource");
            // Midamble sync and trigger sync both keep NoPilot false and differ only in the frame
            // trigger; any other sync type sets NoPilot and disables the frame trigger.
            if ((EnumSyncType)syncType.Value == EnumSyncType.Midamble)
            {
                macInterface.NoPilot = false;
                macInterface.FrameTriggerOn = false;
                macInterface.FrameTriggerDelayInSeconds = 0;
            }
            else if ((EnumSyncType)syncType.Value == EnumSyncType.Trigger)
            {
                TriggerSource trigCode = (TriggerSource)triggerSource.Value;
                macInterface.NoPilot = false;
                macInterface.FrameTriggerOn = true;
                // Any nonzero trigger source value adds a fixed 0.0001 s delay; a value of 0 gives
                // no delay.
                macInterface.FrameTriggerDelayInSeconds = ((int)trigCode != 0 ? 0.0001f : 0.0f);
            }
            else
            {
                macInterface.NoPilot = true;
                macInterface.FrameTriggerOn = false;
                macInterface.FrameTriggerDelayInSeconds = 0;
            }

            int carrierNo = DDUtil.ExtractIntVal(this.m_Dict, "Carrier Number");
            int demodCarrier = DDUtil.ExtractIntVal(this.m_Dict, "Carrier Result");
            // For multiple carriers, the offset of the demodulated carrier is measured from the
            // centre of a grid with 1.6 MHz spacing. Three carriers: half is 1, temp is −1.6 MHz,
            // so carriers 1, 2 and 3 give −1.6, 0 and +1.6 MHz. Four carriers: half is 2, temp is
            // −3.2 + 0.8 = −2.4 MHz, so carriers 1 to 4 give −2.4, −0.8, +0.8 and +2.4 MHz.
            if (carrierNo == 1)
            {
                macInterface.CarrierFreqShiftFlag = false;
                macInterface.CarrierFreqOffset = 0;
            }
            else
            {
                int halfCarrierSpacing = carrierNo / 2;
                macInterface.CarrierFreqShiftFlag = true;
                double temp;
                if (carrierNo % 2 != 0)
                {
                    temp = -halfCarrierSpacing * 1.6e6;
                }
                else
                {
                    temp = -halfCarrierSpacing * 1.6e6 + 8e5;
                }
                double actualCarrierFreqOffset = (demodCarrier - 1) * 1.6e6 + temp;
                macInterface.CarrierFreqOffset = (float)actualCarrierFreqOffset;
            }
            macInterface.TDSCDMAMultiCarrierFilterOn = DDUtil.ExtractBoolVal(this.m_Dict, "Multi-Carrier Demod");

            int cdpCodeChannel = DDUtil.ExtractIntVal(this.m_Dict, "Cdp Code Channel");
            int cdpSpreadCodeLen = DDUtil.ExtractIntVal(this.m_Dict, "Cdp Spread Code Len");
            // The code level comes from the spread code length. The index is clamped to the last
            // code of that length: for length 8 and channel 10, the index becomes 7.
            macInterface.DemodAnalysisCodeLevel = SpreadCodeLengthToCodeLevel(cdpSpreadCodeLen);
            if (cdpCodeChannel < cdpSpreadCodeLen)
            {
                macInterface.DemodAnalysisCodeIndex = cdpCodeChannel;
            }
            else
            {
                macInterface.DemodAnalysisCodeIndex = cdpSpreadCodeLen - 1;
            }

            // The midamble shift mode follows the same detection switch. In user-entry mode the
            // flag vector depends on maxUser, which was chosen by the slot selection above.
            if (codeChannelDetectionEnabled)
            {
                macInterface.MidambleShiftMode = (int)(MacConstants.TDSCDMA_MIDAMBLE_SHIFT_USE_FLAG_MODE.TDSCDMA_USE_MIDAMBLE_SHIFT_AUTO);
            }
            else
            {
                macInterface.MidambleShiftMode = (int)(MacConstants.TDSCDMA_MIDAMBLE_SHIFT_USE_FLAG_MODE.TDSCDMA_USE_MIDAMBLE_SHIFT_USER_ENTRY);
                FillMidShiftV(maxUser);
                macInterface.MidambleShiftsUserEntryV = m_midShiftV;
            }

            macInterface.AnalysisSubFrame = DDUtil.ExtractIntVal(this.m_Dict, "Analysis Subframe");

            // Reads the slot again through ExtractEnumVal and converts it to the MAC's numeric
            // slot index, alongside the string name set earlier.
            macInterface.TdTimeSlot = ConvertTimeSlot((EnumAnalysisTimeSlot)DDUtil.ExtractEnumVal(this.m_Dict, "Analysis TimeSlot"));
            macInterface.Normalize = DDUtil.ExtractBoolVal(this.m_Dict, "Normalize");
            // These raw dictionary values are sent without the clamping applied to
            // DemodAnalysisCodeIndex above.
            macInterface.SpreadCodeLen = DDUtil.ExtractIntVal(this.m_Dict, "Cdp Spread Code Len");
            macInterface.CodeChannel = DDUtil.ExtractIntVal(this.m_Dict, "Cdp Code Channel");
            macInterface.DispSpreadCodeLen = DDUtil.ExtractIntVal(this.m_Dict, "Display Spread Code Length");
            macInterface.Composite = DDUtil.ExtractBoolVal(this.m_Dict, "Composite");
        }

        /// <summary>
        /// Fill Mod Format List
        /// </summary>
        private void FillModFormatV()
        {
            // The vector is reused only when it already has exactly 31 entries.
            if (m_modeFormatV == null
                || m_modeFormatV.Length != 31)
            {
                m_modeFormatV = new int[31];
            }

            IEnumParameterArray modFormatArray = this.m_Dict.SafeGet<IEnumParameterArray>("Mod Format Array");
            // The nested loops visit 1 + 2 + 4 + 8 + 16 = 31 entries. The source index count*16+i
            // reaches at most 4*16+15 = 79, so the dictionary array must hold at least 80 entries.
            // Example: count 2, i 3 reads entry 35 and writes vector slot 3 + 3 = 6.
            for (int count = 0; count < 5; count++)
            {
                for (int i = 0; i < 1 << count; i++)
                {
                    EnumModFormat modType = (EnumModFormat)modFormatArray[count * 16 + i].Value;
                    // Each modulation enum maps to the numeric format code the MAC expects.
                    // Unlisted values fall to 0, the same code as QPSK.
                    switch (modType)
                    {
                        case EnumModFormat.QPSK:
                            m_modeFormatV[((1 << count) - 1) + i] = 0;
                            break;
                        case EnumModFormat.QAM16:
                            m_modeFormatV[((1 << count) - 1) + i] = 20;
                            break;
                        case EnumModFormat.QAM64:
                            m_modeFormatV[((1 << count) - 1) + i] = 22;
                            break;
                        case EnumModFormat.PSK8:
                            m_modeFormatV[((1 << count) - 1) + i] = 32;
                            break;
                        case EnumModFormat._32APSK:
                            m_modeFormatV[((1 << count) - 1) + i] = 34;
                            break;
                        default:
                            m_modeFormatV[((1 << count) - 1) + i] = 0;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Fill Phase Rotate Code Channel List
        /// </summary>
        private void FillPhaseRotateCodeChannelV()
        {
            // Same 31-entry packing as FillModFormatV, copying phase values from the "Phase Shift
            // Array" as floats with no conversion.
            if (m_phaseRotateCodeChannelV == null
                || m_phaseRotateCodeChannelV.Length != 31)
            {
                m_phaseRotateCodeChannelV = new float[31];
            }

            IDoubleParameterArray phaseShiftArray = this.m_Dict.SafeGet<IDoubleParameterArray>("Phase Shift Array");
            for (int count = 0; count < 5; count++)
            {
                for (int i = 0; i < 1 << count; i++)
                {
                    float phaseVal = (float)(phaseShiftArray[count * 16 + i].Value);
                    m_phaseRotateCodeChannelV[((1 << count) - 1) + i] = phaseVal;
                }
            }
        }

        /// <summary>
        /// Clear Phase Rotate Code Channel List
        /// </summary>
        private void ClearPhaseRotateCodeChannelV()
        {
            // Gives the automatic detection path an all-zero phase vector of the same 31-entry
            // shape, so PhaseRotateCodeChannelEntryV always receives a valid array.
            if (m_phaseRotateCodeChannelV == null
                || m_phaseRotateCodeChannelV.Length != 31)
            {
                m_phaseRotateCodeChannelV = new float[31];
            }

            for (int i = 0; i < m_phaseRotateCodeChannelV.Length; i++)
            {
                m_phaseRotateCodeChannelV[i] = 0;
            }
        }

        /// <summary>
        /// Fill Active Status List
        /// </summary>
        private void FillActiveStatusV()
        {
            // Packs the boolean code channel status into the 31-entry layout as 1 for active and 0
            // for inactive.
            if (m_activeStatusV == null
                || m_activeStatusV.Length != 31)
            {
                m_activeStatusV = new int[31];
            }

            IBooleanParameterArray codeChannelStatusArray = this.m_Dict.SafeGet<IBooleanParameterArray>("Code Channel Status Array");
            for (int count = 0; count < 5; count++)
            {
                for (int i = 0; i < 1 << count; i++)
                {
                    bool userOfCC = codeChannelStatusArray[count * 16 + i].Value;
                    if (userOfCC)
                    {
                        m_activeStatusV[((1 << count) - 1) + i] = 1;
                    }
                    else
                    {
                        m_activeStatusV[((1 << count) - 1) + i] = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Fill Shift Code Channel List
        /// </summary>
        private void FillMidShiftCodeChannelV()
        {
            // Copies midamble shift values per code channel into the 31-entry layout without
            // checking their range. FillMidShiftV reads the same source array for its own flags.
            if (m_midShiftCodeChannelV == null
                || m_midShiftCodeChannelV.Length != 31)
            {
                m_midShiftCodeChannelV = new int[31];
            }

            IIntParameterArray midShiftArray = this.m_Dict.SafeGet<IIntParameterArray>("Midamble Shift Array");
            for (int count = 0; count < 5; count++)
            {
                for (int i = 0; i < 1 << count; i++)
                {
                    int midVal = midShiftArray[count * 16 + i].Value;
                    m_midShiftCodeChannelV[((1 << count) - 1) + i] = midVal;
                }
            }
        }

        /// <summary>
        /// Fill Midamble Shift List
        /// </summary>
        private void FillMidShiftV(int maxUser)
        {
            // Builds a 16-entry flag vector in which entry n−1 marks midamble shift n as used by
            // some active code channel. It is zeroed first so that flags from an earlier call do
            // not persist.
            if (m_midShiftV == null
                || m_midShiftV.Length != 16)
            {
                m_midShiftV = new int[16];
            }

            for (int i = 0; i < 16; i++)
            {
                m_midShiftV[i] = 0;
            }

            IBooleanParameterArray codeChannelStatusArray = this.m_Dict.SafeGet<IBooleanParameterArray>("Code Channel Status Array");
            IIntParameterArray midShiftArray = this.m_Dict.SafeGet<IIntParameterArray>("Midamble Shift Array");
            // Only active code channels contribute. A shift at or above maxUser is clamped to flag
            // maxUser−1, and shifts of 0 or less are ignored. Example with maxUser 8: shift 10
            // sets index 7, shift 3 sets index 2, and shift 0 sets nothing. With maxUser 0, as for
            // DwPTS or UpPTS, a nonnegative shift sets no flag.
            for (int count = 0; count < 5; count++)
            {
                for (int i = 0; i < 1 << count; i++)
                {
                    bool userOfCC = codeChannelStatusArray[count * 16 + i].Value;
                    int midVal = midShiftArray[count * 16 + i].Value;
                    if (userOfCC)
                    {
                        if (midVal >= maxUser)
                        {
                            if (maxUser > 0)
                            {
                                m_midShiftV[maxUser - 1] = 1;
                            }
                        }
                        else
                        {
                            if (midVal > 0)
                            {
                                m_midShiftV[midVal - 1] = 1;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Convert TimeSlot to MAC time slot index
        /// </summary>
        private int ConvertTimeSlot(EnumAnalysisTimeSlot timeSlot)
        {
            // The MAC index is derived from the enum ordinal. DwPTS and UpPTS are moved up by 6,
            // TS1 to TS6 are moved down by 2, and TS0 or any other value passes through unchanged.
            int result;
            switch (timeSlot)
            {
                case EnumAnalysisTimeSlot.DwPTS:
                case EnumAnalysisTimeSlot.UpPTS:
                    result = (int)timeSlot + 6;
                    break;
                case EnumAnalysisTimeSlot.TS1:
                case EnumAnalysisTimeSlot.TS2:
                case EnumAnalysisTimeSlot.TS3:
                case EnumAnalysisTimeSlot.TS4:
                case EnumAnalysisTimeSlot.TS5:
                case EnumAnalysisTimeSlot.TS6:
                    result = (int)timeSlot - 2;
                    break;
                default:
                    result = (int)timeSlot;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Convert SpreadCodeLenth To spreadCodeLevel
        /// </summary>
        private int SpreadCodeLengthToCodeLevel(int length)
        {
            // Returns log2 of the length for 1, 2, 4, 8 and 16, giving levels 0 to 4. Any other
            // length yields level 1, the same level as length 2.
            int spreadCodeLevel;
            switch (length)
            {
                case 1:
                    spreadCodeLevel = 0;
                    break;
                case 2:
                    spreadCodeLevel = 1;
                    break;
                case 4:
                    spreadCodeLevel = 2;
                    break;
                case 8:
                    spreadCodeLevel = 3;
                    break;
                case 16:
                    spreadCodeLevel = 4;
                    break;
                default:
                    spreadCodeLevel = 1;
                    break;
            }
            return spreadCodeLevel;
        }

    }
}
