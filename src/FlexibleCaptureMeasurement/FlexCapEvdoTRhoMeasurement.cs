using System;
using BriroDor.MAC;
using BriroDor.MAC.EVDO;
using BriroDor.Measurements.RLRhoCdma1xev;
using BriroDor.Application.CDMA1XEVDO;
using Keysight.SA.Data;
using BriroDor.MAC.Sequencer;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Measurement registered under the name "TRHO" that keeps typed handles to EV-DO rho
    /// parameters and pushes their values to the MAC interface each time SetupToMac runs.
    /// </summary>
    class FlexCapEvdoTRhoMeasurement : FlexCapLeasedMeasurementBase
    {
        #region EVDO_TRHO DataDictionary
        /// <summary>
        /// Settings read in SetupToMac to choose modes, flags and channel entries.
        /// m_EVDO_Rho_PlSubType and m_PlSubType are bound to the same "Physical Layer SubType" key,
        /// so both report the same subtype.
        /// </summary>
        IEnumParameter m_EVDO_Rho_PlSubType;
        IEnumParameter m_EVDO_Rho_Spectrum;
        IOnOffParameter m_MultiChannelEstimator;
        IEnumParameter m_EVDO_Rho_TimingEstimation;
        IEnumParameter m_EVDO_Rho_FreqErrorTolRange;
        IBooleanParameter m_EVDO_Rho_EVMResultIQOffset;
        IEnumParameter m_EVDO_Rho_CodeOrder;
        IEnumParameter m_EVDO_Rho_ActiveCodeChan;
        IOnOffParameter m_EVDO_Rho_IQCombined;
        IOnOffParameter m_EVDO_Rho_PilotRRIChan;
        IOnOffParameter m_EVDO_Rho_DRCChan;
        IOnOffParameter m_EVDO_Rho_ACKChan;
        IOnOffParameter m_EVDO_Rho_DataChan;
        IOnOffParameter m_EVDO_Rho_RRIChan;
        IOnOffParameter m_EVDO_Rho_ACKDSCChan;
        IOnOffParameter m_EVDO_Rho_AuxPilotChan;
        IEnumParameter m_EVDO_Rho_DataChanST23;
        IEnumParameter m_SyncType;
        IEnumParameter m_PlSubType;
        /// <summary>
        /// Limit set sent to the interface whenever the physical layer subtype is anything other
        /// than SubType01.
        /// </summary>
        IDoubleParameter m_RMSEVMST23;
        IDoubleParameter m_PeakEvmST23;
        IDoubleParameter m_RhoST23;
        IRelativeAmplitudeParameter m_PeakCDEST23;
        IFrequencyParameter m_FreqErrorST23;
        ITimeParameter m_PilotOffsetST23;      
        IRelativeAmplitudeParameter m_InactiveCDPST23;
        IRelativeAmplitudeParameter m_ActiveCDPToleranceST23;
        IRelativeAmplitudeParameter m_DRCChanGainST23;
        IRelativeAmplitudeParameter m_RRIChanGainST23;
        IRelativeAmplitudeParameter m_ACKChanGainST23;
        IRelativeAmplitudeParameter m_DSCChanGainST23;
        IRelativeAmplitudeParameter m_T2PTotalST23;
        IRelativeAmplitudeParameter m_AuxPilotGainST23;

        /// <summary>
        /// Limit set sent only for SubType01. Unlike the ST2_3 set, it includes an RRI/pilot power
        /// tolerance and a data channel gain, and it has no RRI, DSC, T2P or aux pilot gains.
        /// </summary>
        IRelativeAmplitudeParameter m_RRIPltPwrToleranceST01;
        IRelativeAmplitudeParameter m_ActiveCDPToleranceST01;
        IRelativeAmplitudeParameter m_ACKChanGainST01;
        IRelativeAmplitudeParameter m_DRCChanGainST01;
        IRelativeAmplitudeParameter m_DataChanGainST01;
        IDoubleParameter m_RMSEVMST01;
        IDoubleParameter m_PeakEvmST01;
        IDoubleParameter m_RhoST01;
        IRelativeAmplitudeParameter m_PeakCDEST01;
        IFrequencyParameter m_FreqErrorST01;
        ITimeParameter m_PilotOffsetST01;
        IRelativeAmplitudeParameter m_InactiveCDPST01;
        #endregion

        /// <summary>
        /// Passes the measurement name and the rho interface to the base class; all parameter
        /// binding happens later in Initialize.
        /// </summary>
        public FlexCapEvdoTRhoMeasurement(EvdoRhoInterface rhoInterface)
            : base("TRHO", rhoInterface)
        {

        }
        /// <summary>
        /// Fetches each entry by key and casts it to the expected parameter interface; a mismatched
        /// type throws InvalidCastException here rather than during setup. The settings in the
        /// first group come from the plain indexer, while the subtype handle and the limits go
        /// through DDUtil.NullCheck.
        /// </summary>
        protected override void Initialize()
        {
            m_EVDO_Rho_PlSubType = (IEnumParameter)m_Dict["CDMA1XEVDO_Mode_Physical Layer SubType"];
            m_EVDO_Rho_Spectrum = (IEnumParameter)m_Dict["RLRhoCdma1xev_Meas_Spectrum"];
            m_MultiChannelEstimator = (IOnOffParameter)m_Dict["RLRhoCdma1xev_Meas_Multi Channel Estimator"];
            m_EVDO_Rho_TimingEstimation = (IEnumParameter)m_Dict["RLRhoCdma1xev_Meas_Timing Estimation"];
            m_EVDO_Rho_FreqErrorTolRange = (IEnumParameter)m_Dict["RLRhoCdma1xev_Meas_Freq Error Tol Range"];
            m_EVDO_Rho_EVMResultIQOffset = (IBooleanParameter)m_Dict["RLRhoCdma1xev_Meas_EVM Result I/Q Offset"];
            m_EVDO_Rho_CodeOrder = (IEnumParameter)m_Dict["RhoCdma1xev_Disp_Code Order"];
            m_EVDO_Rho_ActiveCodeChan = (IEnumParameter)m_Dict["RLRhoCdma1xev_Meas_Active Code Chan"];
            m_EVDO_Rho_IQCombined = (IOnOffParameter)m_Dict["RhoCdma1xev_Disp_I/Q Combined Power Bar"];
            m_EVDO_Rho_PilotRRIChan = (IOnOffParameter)m_Dict["RLRhoCdma1xev_Meas_Pilot/RRI Chan"];
            m_EVDO_Rho_DRCChan = (IOnOffParameter)m_Dict["RLRhoCdma1xev_Meas_DRC Chan"];
            m_EVDO_Rho_ACKChan = (IOnOffParameter)m_Dict["RLRhoCdma1xev_Meas_ACK Chan"];
            m_EVDO_Rho_DataChan = (IOnOffParameter)m_Dict["RLRhoCdma1xev_Meas_Data Chan"];
            m_EVDO_Rho_RRIChan = (IOnOffParameter)m_Dict["RLRhoCdma1xev_Meas_RRI Chan"];
            m_EVDO_Rho_ACKDSCChan = (IOnOffParameter)m_Dict["RLRhoCdma1xev_Meas_ACK/DSC Chan"];
            m_EVDO_Rho_AuxPilotChan = (IOnOffParameter)m_Dict["RLRhoCdma1xev_Meas_Aux-Pilot Chan"];
            m_EVDO_Rho_DataChanST23 = (IEnumParameter)m_Dict["RLRhoCdma1xev_Meas_Data Chan ST2_3"];
            m_SyncType = (IEnumParameter)m_Dict["RLRhoCdma1xev_Meas_Sync Type"];
            // Same key as m_EVDO_Rho_PlSubType above; this handle drives the limit-set choice and
            // both code-level helpers.
            m_PlSubType = (IEnumParameter)DDUtil.NullCheck(m_Dict, "CDMA1XEVDO_Mode_Physical Layer SubType");
            m_RMSEVMST01 = (IDoubleParameter)DDUtil.NullCheck(m_Dict, "RLRhoCdma1xev_Meas_RMS EVM ST0_1");
            m_PeakEvmST01 = (IDoubleParameter)DDUtil.NullCheck(m_Dict, "RLRhoCdma1xev_Meas_Peak Evm ST0_1");
            m_RhoST01 = (IDoubleParameter)DDUtil.NullCheck(m_Dict, "RLRhoCdma1xev_Meas_Rho ST0_1");
            m_PeakCDEST01 = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_Dict, "RLRhoCdma1xev_Meas_Peak CDE ST0_1");
            m_FreqErrorST01 = (IFrequencyParameter)DDUtil.NullCheck(m_Dict, "RLRhoCdma1xev_Meas_Freq Error ST0_1");
            m_PilotOffsetST01 = (ITimeParameter)DDUtil.NullCheck(m_Dict, "RLRhoCdma1xev_Meas_Pilot Offset ST0_1");
            m_InactiveCDPST01 = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_Dict, "RLRhoCdma1xev_Meas_Inactive CDP ST0_1");
            m_ActiveCDPToleranceST01 = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_Dict, "RLRhoCdma1xev_Meas_Active CDP Tolerance ST0_1");
            m_RRIPltPwrToleranceST01 = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_Dict, "RLRhoCdma1xev_Meas_RRI/Plt Pwr Tolerance ST0_1");
            m_ACKChanGainST01 = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_Dict, "RLRhoCdma1xev_Meas_ACK Chan Gain ST0_1");
            m_DRCChanGainST01 = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_Dict, "RLRhoCdma1xev_Meas_DRC Chan Gain ST0_1");
            m_DataChanGainST01 = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_Dict, "RLRhoCdma1xev_Meas_Data Chan Gain ST0_1");
            m_RMSEVMST23 = (IDoubleParameter)DDUtil.NullCheck(m_Dict, "RLRhoCdma1xev_Meas_RMS EVM ST2_3");
            m_PeakEvmST23 = (IDoubleParameter)DDUtil.NullCheck(m_Dict, "RLRhoCdma1xev_Meas_Peak Evm ST2_3");
            m_RhoST23 = (IDoubleParameter)DDUtil.NullCheck(m_Dict, "RLRhoCdma1xev_Meas_Rho ST2_3");
            m_PeakCDEST23 = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_Dict, "RLRhoCdma1xev_Meas_Peak CDE ST2_3");
            m_FreqErrorST23 = (IFrequencyParameter)DDUtil.NullCheck(m_Dict, "RLRhoCdma1xev_Meas_Freq Error ST2_3");
            m_PilotOffsetST23 = (ITimeParameter)DDUtil.NullCheck(m_Dict, "RLRhoCdma1xev_Meas_Pilot Offset ST2_3");
            m_InactiveCDPST23 = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_Dict, "RLRhoCdma1xev_Meas_Inactive CDP ST2_3");
            m_ActiveCDPToleranceST23 = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_Dict, "RLRhoCdma1xev_Meas_Active CDP Tolerance ST2_3");
            m_DRCChanGainST23 = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_Dict, "RLRhoCdma1xev_Meas_DRC Chan Gain ST2_3");
            m_RRIChanGainST23 = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_Dict, "RLRhoCdma1xev_Meas_RRI Chan Gain ST2_3");
            m_ACKChanGainST23 = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_Dict, "RLRhoCdma1xev_Meas_ACK Chan Gain ST2_3");
            m_DSCChanGainST23 = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_Dict, "RLRhoCdma1xev_Meas_DSC Chan Gain ST2_3");
            m_T2PTotalST23 = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_Dict, "RLRhoCdma1xev_Meas_T2P Total ST2_3");
            m_AuxPilotGainST23 = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_Dict, "RLRhoCdma1xev_Meas_Aux Pilot Gain ST2_3");
        }
        /// <summary>
        /// Copies the current parameter values onto the MAC interface in one pass and caches
        /// nothing, so a value changed in the dictionary takes effect on the next call. The
        /// user-entry channel arrays are written only when the active code channel mode asks for
        /// them.
        /// </summary>
        public override void SetupToMac()
        {
            #region TRHO Measurement Parameters
            // Cast with as: if m_MacInterface is not an EvdoRhoInterface the result is null, and
            // the first property assignment throws NullReferenceException.
            EvdoRhoInterface macInterface = m_MacInterface as EvdoRhoInterface;
            // Any subtype other than SubType01, including SubType2 and SubType3, takes the ST2_3
            // limits.
            if ((int)m_PlSubType.Value != (int)Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType01)
            {
                macInterface.EvdoTRhoRmsEvmLimit = m_RMSEVMST23.Value;
                macInterface.EvdoTRhoPeakEvmLimit = m_PeakEvmST23.Value;
                macInterface.EvdoTRhoRhoLimit = m_RhoST23.Value;
                macInterface.EvdoTRhoPeakCdeLimit = m_PeakCDEST23.Value;
                macInterface.EvdoTRhoFreqErrorLimit = m_FreqErrorST23.Value;
                macInterface.EvdoTRhoPilotOffsetLimit = m_PilotOffsetST23.Value;
                macInterface.EvdoTRhoCDPowerLimit = m_InactiveCDPST23.Value;
                macInterface.EvdoTRhoActiveCDPTolerance = m_ActiveCDPToleranceST23.Value;
                macInterface.EvdoTRhoDRCChanGain = m_DRCChanGainST23.Value;
                macInterface.EvdoTRhoRRIChanGain = m_RRIChanGainST23.Value;
                macInterface.EvdoTRhoACKChanGain = m_ACKChanGainST23.Value;
                macInterface.EvdoTRhoDSCChanGain = m_DSCChanGainST23.Value;
                macInterface.EvdoTRhoT2PTotal = m_T2PTotalST23.Value;
                macInterface.EvdoTRhoAuxPilotGain = m_AuxPilotGainST23.Value;
            }
            else
            {
                // The SubType01 path writes the RRI/pilot power tolerance and the data channel
                // gain; it leaves the ST2_3-only gain properties unwritten.
                macInterface.EvdoTRhoRmsEvmLimit = m_RMSEVMST01.Value;
                macInterface.EvdoTRhoPeakEvmLimit = m_PeakEvmST01.Value;
                macInterface.EvdoTRhoRhoLimit = m_RhoST01.Value;
                macInterface.EvdoTRhoPeakCdeLimit = m_PeakCDEST01.Value;
                macInterface.EvdoTRhoFreqErrorLimit = m_FreqErrorST01.Value;
                macInterface.EvdoTRhoPilotOffsetLimit = m_PilotOffsetST01.Value;
                macInterface.EvdoTRhoCDPowerLimit = m_InactiveCDPST01.Value;
                macInterface.EvdoTRhoActiveCDPTolerance = m_ActiveCDPToleranceST01.Value;
                macInterface.EvdoTRhoRRIPltPwrTolerance = m_RRIPltPwrToleranceST01.Value;
                macInterface.EvdoTRhoACKChanGain = m_ACKChanGainST01.Value;
                macInterface.EvdoTRhoDRCChanGain = m_DRCChanGainST01.Value;
                macInterface.EvdoTRhoDataChanGain = m_DataChanGainST01.Value;
            }

            macInterface.EvdoTRhoAvgSlot = (AvgSlotTypeEnum)DDUtil.ExtractEnumVal(m_Dict, "RLRhoCdma1xev_Meas_Avg Slots");

            // Maps the subtype to the number the interface expects: SubType01 becomes 0, SubType2
            // becomes 2 and SubType3 becomes 3; any other value keeps the initial 0.
            int tempEvdoSubType = 0;
            switch ((Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType)m_EVDO_Rho_PlSubType.Value)
            {
                case Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType01:
                    tempEvdoSubType = 0;
                    break;
                case Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType2:
                    tempEvdoSubType = 2;
                    break;
                case Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType3:
                    tempEvdoSubType = 3;
                    break;
            }
            macInterface.EvdoTRhoEVDOUpSubtype = tempEvdoSubType;
            // The capture interval is sent unchanged as the total number of slots.
            macInterface.EvdoTRhoTotalNumSlots = DDUtil.ExtractIntVal(m_Dict, "RLRhoCdma1xev_Meas_Capture Intvl");
            // The chip rate is held as a double in the dictionary and narrowed to float for the
            // interface.
            macInterface.EvdoTRhoSignalChipRate = (float)DDUtil.ExtractDoubleVal(m_Dict, "RLRhoCdma1xev_Meas_Chip Rate");

            macInterface.EvdoTRhoTimingEstimationNumChipsScalingFactor = 10.0f;
            // The peak CDE code level and the maximum code level below get the same value from
            // getEvdoMaxCodeLevel: 4 for SubType01 and 5 otherwise.
            macInterface.EvdoTRhoCodeLevelForPkCDE = this.getEvdoMaxCodeLevel();

            if ((RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_Spectrum)m_EVDO_Rho_Spectrum.Value == RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_Spectrum.Normal)
            {
                macInterface.EvdoTRhoSpectralInversion = true;
            }
            else
            {
                macInterface.EvdoTRhoSpectralInversion = false;
            }
            macInterface.EvdoTRhoMaximumCodeLevel = this.getEvdoMaxCodeLevel();
            macInterface.EvdoTRhoMinimumCodeLevel = this.getEvdoMinCodeLevel(); 

            // With sync start slot enabled, analysis mode 1 is sent along with a desired slot
            // index of twice the entered slot, so slot 3 gives index 6. Otherwise mode 0 is sent
            // and the desired slot index is left unwritten.
            if (DDUtil.ExtractBoolVal(m_Dict, "RLRhoCdma1xev_Meas_Sync Start Slt State"))
            {
                macInterface.EvdoTRhoAnalysisMode = 1;
                macInterface.EvdoTRhoDesiredSlotIndex = DDUtil.ExtractIntVal(m_Dict, "RLRhoCdma1xev_Meas_Sync Start Slt")*2;
            }
            else
            {
                macInterface.EvdoTRhoAnalysisMode = 0;
            }
            // These defaults apply when the active code channel value matches no case below: mode
            // 0, format 0 and no user entries, which makes EvdoTRhoActiveAutoMan true.
            int actionModeID = 0;
            int modFormat = 0;
            bool setChannelEntry = false;
            // Both arrays are indexed by code channel position. A flag entry is 1 for a channel to
            // include and stays 0 otherwise, and the modFormatEntry slot at the same index holds a
            // ModFormat value cast to float.
            const int MaxAssignmentChannelNumber = 256;
            float[] chanAssignFlagEntry = new float[MaxAssignmentChannelNumber];
            float[] modFormatEntry = new float[MaxAssignmentChannelNumber];
            
            switch ((RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_ActiveCodeChan)(m_EVDO_Rho_ActiveCodeChan.Value))
            {
                // Auto sends no user entries. With the threshold state set it uses FULL_AUTO (0);
                // otherwise it uses MANUAL_THRESHOLD (2) together with the threshold in dB from
                // the dictionary, narrowed to float.
                case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_ActiveCodeChan.Auto:
                    if (DDUtil.ExtractBoolVal(m_Dict, "RLRhoCdma1xev_Meas_Active Set Th State"))
                    {
                        actionModeID = (int)ActionModeID.FULL_AUTO;
                    }
                    else
                    {
                        actionModeID = (int)ActionModeID.MANUAL_THRESHOLD;
                        macInterface.EvdoTRhoActiveIDPowerThresholdInDB = (float)DDUtil.ExtractDoubleVal(m_Dict, "RLRhoCdma1xev_Meas_Active Set Th");
                    }
                    modFormat = (int)ModFormat.NOT_SPECIFIED;
                    setChannelEntry = false;
                    break;
                // Combination sends SEMI_AUTO (1) and format NONE (1), and it also sends the
                // user-entry arrays.
                case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_ActiveCodeChan.Combination:
                    actionModeID = (int)ActionModeID.SEMI_AUTO;
                    modFormat = (int)ModFormat.NONE;
                    setChannelEntry = true;
                    break;
                // Predefined sends USER_ENTRY (9) and the user-entry arrays.
                case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_ActiveCodeChan.Predefined:
                    actionModeID = (int)ActionModeID.USER_ENTRY;
                    modFormat = (int)ActionModeID.USER_ENTRY;
                    setChannelEntry = true;
                    break;
            }
            macInterface.EvdoTRhoActiveIDMode = actionModeID;
            macInterface.EvdoTRhoModFormatIDMode = modFormat;
            // This flag is the inverse of whether user entries are sent: Auto gives true, while
            // Combination and Predefined give false.
            macInterface.EvdoTRhoActiveAutoMan = !setChannelEntry;
            if (setChannelEntry)
            {
                // Fixed indexes differ per subtype. SubType01 uses 24, 41, 16 and 5. SubType2 and
                // SubType3 use 28, 45, 36, 84 and 116, plus the data channel indexes chosen below.
                // Any other subtype leaves both arrays all zero, but they are still sent.
                switch ((Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType)m_EVDO_Rho_PlSubType.Value)
                {
                    case Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType01:
                        // Each channel whose On/Off parameter reads Off gets flag 1 and a BPSK
                        // format at its index; channels left On keep 0 in both arrays.
                        if (m_EVDO_Rho_PilotRRIChan.Value == OnOffValue.Off)
                        {
                            chanAssignFlagEntry[24] = 1; modFormatEntry[24] = (float)ModFormat.BPSK_I;
                        }
                        if (m_EVDO_Rho_DRCChan.Value == OnOffValue.Off)
                        {
                            chanAssignFlagEntry[41] = 1; modFormatEntry[41] = (float)ModFormat.BPSK_Q;
                        }
                        if (m_EVDO_Rho_ACKChan.Value == OnOffValue.Off)
                        {
                            chanAssignFlagEntry[16] = 1; modFormatEntry[16] = (float)ModFormat.BPSK_I;
                        }
                        if (m_EVDO_Rho_DataChan.Value == OnOffValue.Off)
                        {
                            chanAssignFlagEntry[5] = 1; modFormatEntry[4] = (float)ModFormat.BPSK_I; modFormatEntry[5] = (float)ModFormat.BPSK_Q;
                        }
                        break;
                    case Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType2:
                    case Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType3:
                        if (m_EVDO_Rho_PilotRRIChan.Value == OnOffValue.Off)
                        {
                            chanAssignFlagEntry[28] = 1; modFormatEntry[28] = (float)ModFormat.BPSK_I;
                        }
                        if (m_EVDO_Rho_DRCChan.Value == OnOffValue.Off)
                        {
                            chanAssignFlagEntry[45] = 1; modFormatEntry[45] = (float)ModFormat.BPSK_Q;
                        }
                        if (m_EVDO_Rho_RRIChan.Value == OnOffValue.Off)
                        {
                            chanAssignFlagEntry[36] = 1; modFormatEntry[36] = (float)ModFormat.BPSK_I;
                        }
                        if (m_EVDO_Rho_ACKDSCChan.Value == OnOffValue.Off)
                        {
                            chanAssignFlagEntry[84] = 1; modFormatEntry[84] = (float)ModFormat.BPSK_I;
                        }
                        if (m_EVDO_Rho_AuxPilotChan.Value == OnOffValue.Off)
                        {
                            chanAssignFlagEntry[116] = 1; modFormatEntry[116] = (float)ModFormat.BPSK_I;
                        }
                        // The data channel choice adds index 8, index 2 or both. B4 flags 9 with
                        // BPSK formats at 8 and 9; Q4 flags 8 as QPSK; Q2 flags 2 as QPSK. Q4Q2
                        // flags 8 and 2 as QPSK, E4E2 flags 8 and 2 as PSK8, and Off adds nothing.
                        switch ((RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23)m_EVDO_Rho_DataChanST23.Value)
                        {
                            case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23.B4:
                                chanAssignFlagEntry[9] = 1; modFormatEntry[8] = (float)ModFormat.BPSK_I; modFormatEntry[9] = (float)ModFormat.BPSK_Q;
                                break;
                            case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23.Q4:
                                chanAssignFlagEntry[8] = 1; modFormatEntry[8] = (float)ModFormat.QPSK;
                                break;
                            case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23.Q2:
                                chanAssignFlagEntry[2] = 1; modFormatEntry[2] = (float)ModFormat.QPSK;
                                break;
                            // Low Rate Channel
                            case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23.Q4Q2:
                                //Q4
                                chanAssignFlagEntry[8] = 1; modFormatEntry[8] = (float)ModFormat.QPSK;
                                //Q2
                                chanAssignFlagEntry[2] = 1; modFormatEntry[2] = (float)ModFormat.QPSK;
                                break;
                            // Low Rate Channel - PSK8
                            case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23.E4E2:
                                //E4
                                chanAssignFlagEntry[8] = 1; modFormatEntry[8] = (float)ModFormat.PSK8;
                                //E2
                                chanAssignFlagEntry[2] = 1; modFormatEntry[2] = (float)ModFormat.PSK8;
                                break;
                            case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23.Off:
                                break;
                        }
                        break;
                }
                // The arrays are allocated fresh on every call, so entries from an earlier call
                // never carry over.
                macInterface.EvdoTRhoActiveFlagUserEntryV = chanAssignFlagEntry;
                macInterface.EvdoTRhoModFormatUserEntryV = modFormatEntry;
            }

            // Both masks are held as doubles and truncated to long before being split into bits;
            // the interface receives the 84-entry interleaved vector built by the helpers below.
            macInterface.EvdoTRhoEVDOUpLongCodeMaskBV =
                SetEVDOLongCodeMaskIqComplexBitV(
                (long)DDUtil.ExtractDoubleVal(m_Dict, "RLRhoCdma1xev_Meas_I Long Code Mask"),
                (long)DDUtil.ExtractDoubleVal(m_Dict, "RLRhoCdma1xev_Meas_Q Long Code Mask"));
            if (m_MultiChannelEstimator.Value == OnOffValue.Off)
            {
                macInterface.EvdoTRhoUseMultiChannelEstimator = true;
            }
            else
            {
                macInterface.EvdoTRhoUseMultiChannelEstimator = false;
            }
            // Only the Ch_by_Ch timing estimation turns on multi-channel timing compensation;
            // every other value turns it off.
            if ((RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_TimingEstimation)m_EVDO_Rho_TimingEstimation.Value == RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_TimingEstimation.Ch_by_Ch)
            {
                macInterface.EvdoTRhoEnableMultiChannelTimingCompensation = true;
            }
            else
            {
                macInterface.EvdoTRhoEnableMultiChannelTimingCompensation = false;
            }

            bool tempEvdoTrhoDoPreFrequencyEstimationFlag = false;
            int tempEvdoTrhoSyncConfig = 1;
            // Narrow selects sync config 2 without pre-frequency estimation. Normal selects config
            // 1 without it, and Wide selects config 1 with it. An unmatched value keeps the
            // initial settings, which equal Normal.
            switch ((RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_FreqErrorTolRange)m_EVDO_Rho_FreqErrorTolRange.Value)
            {
                case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_FreqErrorTolRange.Narrow:
                    tempEvdoTrhoDoPreFrequencyEstimationFlag = false;
                    tempEvdoTrhoSyncConfig = 2;
                    break;
                case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_FreqErrorTolRange.Normal:
                    tempEvdoTrhoDoPreFrequencyEstimationFlag = false;
                    tempEvdoTrhoSyncConfig = 1;
                    break;
                case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_FreqErrorTolRange.Wide:
                    tempEvdoTrhoDoPreFrequencyEstimationFlag = true;
                    tempEvdoTrhoSyncConfig = 1;
                    break;
            }
            macInterface.EvdoTRhoDoPreFrequencyEstimationFlag = tempEvdoTrhoDoPreFrequencyEstimationFlag;
            macInterface.EvdoTRhoSyncConfig = tempEvdoTrhoSyncConfig;

            // Sync mode 4 is sent only when the subtype is not SubType01 and the sync type is
            // AuxPilot; every other combination sends 0.
            int tempEvdoTRhoSyncModeSelection = 0;
            if ((int)m_EVDO_Rho_PlSubType.Value != (int)Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType01)
            {
                if ((RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_SyncType)m_SyncType.Value == RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_SyncType.AuxPilot)
                {
                    tempEvdoTRhoSyncModeSelection = 4;
                }
                else
                {
                    tempEvdoTRhoSyncModeSelection = 0;
                }
            }
            else
            {
                tempEvdoTRhoSyncModeSelection = 0;
            }
            macInterface.EvdoTRhoSyncModeSelection = tempEvdoTRhoSyncModeSelection;

            if (m_EVDO_Rho_EVMResultIQOffset.Value)
            {
                macInterface.EvdoTRhoEvmIncludingIQOffset = true;
            }
            else
            {
                macInterface.EvdoTRhoEvmIncludingIQOffset = false;
            }
            // The filter alpha and the measurement offset are both narrowed from double to float.
            macInterface.EvdoTRhoAlpha = (float)DDUtil.ExtractDoubleVal(m_Dict, "RLRhoCdma1xev_Meas_Filter Alpha");
            macInterface.EvdoTRhoMeasOffset = (float)DDUtil.ExtractDoubleVal(m_Dict, "RLRhoCdma1xev_Meas_Meas Offset");
            // Hadamard order selects WALSH display codes; every other code order selects IQ.
            if ((int)m_EVDO_Rho_CodeOrder.Value == (int)Enum_RhoCdma1xev_Disp_CodeOrder.Hadamard)
            {
                macInterface.EvdoTRhoDispCodeType = BriroDor.MAC.EVDO.CodeOrder.WALSH;
            }
            else
            {
                macInterface.EvdoTRhoDispCodeType = BriroDor.MAC.EVDO.CodeOrder.IQ;
            }
            if (m_EVDO_Rho_IQCombined.Value == OnOffValue.Off)
            {
                macInterface.EvdoTRhoIQCombined = true;
            }
            else
            {
                macInterface.EvdoTRhoIQCombined = false;
            }
            #endregion  
        }

        /// <summary>
        /// The members are cast to int and written to EvdoTRhoActiveIDMode, so their explicit
        /// numbers are exactly what the interface receives; renumbering them changes what is sent.
        /// </summary>
        enum ActionModeID
        {
            FULL_AUTO = 0,
            SEMI_AUTO = 1,
            MANUAL_THRESHOLD = 2,
            USER_ENTRY = 9
        }

        /// <summary>
        /// Format codes are written to EvdoTRhoModFormatIDMode as int and into the per-channel
        /// format array as float. This class uses only NOT_SPECIFIED, NONE, BPSK_I, BPSK_Q, QPSK
        /// and PSK8.
        /// </summary>
        enum ModFormat
        {
            NOT_SPECIFIED = 0,
            NONE = 1,
            DEFAULT = 2,
            BPSK_I = 11,
            BPSK_Q = 12,
            BPSK_PLUS45 = 13,
            BPSK_MINUS45 = 14,
            QPSK = 20,
            QPSK_PLUS45 = 21,
            PSK8 = 22,
            QAM8 = 30,
            QAM8_PLUS45 = 31,
            QAM16 = 32,
            QAM32 = 33,
            QAM64 = 34,
            QAM128 = 35,
            QAM256 = 36,
            QAM4 = 37,
            PAM4_I = 41,
            PAM4_Q = 42,
            TBD = 90,
            DETECTION_FAILED = 92,
            NOT_EXIST = 99
        }


        /// <summary>
        /// Returns 4 for SubType01 and 5 for SubType2, SubType3 or any other value. It reads
        /// m_PlSubType, so Initialize must have run first.
        /// </summary>
        private int getEvdoMaxCodeLevel()
        {
            int _evdoMaxCodeLevel;
            switch ((Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType)m_PlSubType.Value)
            {
                case Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType01:
                    _evdoMaxCodeLevel = 4;
                    break;
                case Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType2:
                case Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType3:
                    _evdoMaxCodeLevel = 5;
                    break;
                default:
                    _evdoMaxCodeLevel = 5;
                    break;
            }
            return _evdoMaxCodeLevel;
        }
        /// <summary>
        /// Returns 2 for SubType01 and 1 for any other subtype. Paired with the maximum, the
        /// code-level range sent is 2 to 4 for SubType01 and 1 to 5 otherwise.
        /// </summary>
        private int getEvdoMinCodeLevel()
        {
            int _evdoMinCodeLevel;
            switch ((Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType)m_PlSubType.Value)
            {
                case Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType01:
                    _evdoMinCodeLevel = 2;
                    break;
                case Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType2:
                case Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType3:
                    _evdoMinCodeLevel = 1;
                    break;
                default:
                    _evdoMinCodeLevel = 1;
                    break;
            }
            return _evdoMinCodeLevel;
        }
        bool[] SetEVDOLongCodeMaskIqComplexBitV(long mshI, long mshQ)
        {
            int[] binMshI = new int[42];
            int[] binMshQ = new int[42];
            binMshI = this.GetBinLongCodeMask(mshI);
            binMshQ = this.GetBinLongCodeMask(mshQ);

            bool[] _macLongCodeMaskIqComplexBitV = new bool[84];
            for (int macLongCodeMaskIQComplexIndex = 0; macLongCodeMaskIQComplexIndex < 84; macLongCodeMaskIQComplexIndex = macLongCodeMaskIQComplexIndex + 2)
            {
                // Any nonzero digit becomes true, so only 0 maps to false.
                if (binMshI[macLongCodeMaskIQComplexIndex / 2] == 0)
                {
                    _macLongCodeMaskIqComplexBitV[macLongCodeMaskIQComplexIndex] = false;
                }
                else
                {
                    _macLongCodeMaskIqComplexBitV[macLongCodeMaskIQComplexIndex] = true;
                }
                if (binMshQ[macLongCodeMaskIQComplexIndex / 2] == 0)
                {
                    _macLongCodeMaskIqComplexBitV[macLongCodeMaskIQComplexIndex + 1] = false;
                }
                else
                {
                    _macLongCodeMaskIqComplexBitV[macLongCodeMaskIQComplexIndex + 1] = true;
                }
            }
            return _macLongCodeMaskIqComplexBitV;
        } // SetEVDOLongCodeMaskIqComplexBitV End
        /// <summary>
        /// Converts a mask from 0 up to below 2^42 into a 42-entry array of 0/1 digits, most
        /// significant first. It divides by 2 repeatedly, writing remainders from the right end,
        /// and positions to the left of the leading digit stay 0. Trace for 6: 6/2 gives quotient 3
        /// and remainder 0 at index 41; 3/2 gives quotient 1 and remainder 1, so indexes 40 and 39
        /// both get 1, ending the array in 1, 1, 0.
        /// </summary>
        int[] GetBinLongCodeMask(long longCodeMask)
        {
            int[] tempBinMshArray = new int[42]; //the maximum length of bMsh is 42
            long desLongCodeMask = longCodeMask;
            for (int longCodeMaskIndex = 0; longCodeMaskIndex < 42; longCodeMaskIndex++)
            {
                long remainder = 0;
                // Math.DivRem returns the quotient and hands back the remainder through the out
                // argument.
                long quotient = Math.DivRem(desLongCodeMask, 2, out remainder);

                // A quotient of 0 or 1 is already the final leading digit, so both digits are
                // written here and the loop ends. Inputs 0 and 1 finish on the first pass, with
                // index 40 set to 0.
                if (quotient <= 1)
                {
                    tempBinMshArray[41 - longCodeMaskIndex] = (int)remainder;
                    tempBinMshArray[41 - longCodeMaskIndex - 1] = (int)quotient;
                    break;
                }
                tempBinMshArray[41 - longCodeMaskIndex] = (int)remainder;
                desLongCodeMask = quotient;
            }
            return tempBinMshArray;
        } // GetBinLongCodeMask End
    }
}
