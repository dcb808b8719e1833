/*
 * Configures a TD-SCDMA LBER analysis by copying user settings from a parameter dictionary
 * (m_Dict) onto a TdscdmaLberInterface sequencer object. Initialize looks up named parameter
 * handles and keeps them in fields. SetupToMac then reads those fields and more dictionary
 * entries, and writes radio, sync, timeslot, HSDPA, threshold, carrier, midamble and code-channel
 * settings onto the interface. It ends by passing the BER properties that callers set on this
 * class straight through. The private helpers flatten per-level parameter arrays, stored 16
 * entries per level, into 31-entry code-tree vectors that are cached in fields and reused between
 * calls.
 */
using System;

using BriroDor.Vsa;
using Keysight.SA.Data;
using BriroDor.Device;
using BriroDor.Measure;
using BriroDor.Hooks;
using BriroDor.MAC;
using BriroDor.Vsa.Tdscdma;
using BriroDor.MAC.Sequencer;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// LBER delimiter - interacts with UI to LBER analysis engine.
    /// </summary>
    class FlexCapTdscdmaLBerMeasurement : FlexCapLeasedMeasurementBase
    {
        /// <summary>
        /// Sets the length of the default reference pattern array; nothing in this class checks a
        /// replacement array against it.
        /// </summary>
        public const int MAX_NUM_OF_DTCH_BITS = 244; //The number of bits in a TDSCDMA DTCH code channel timeslot
        private const double SUBFRAME_LENGTH = 0.005;

        /// <summary>
        /// Each of the BER properties from here down only stores its value; SetupToMac copies the
        /// stored value onto the interface property of the same name at the end of setup.
        /// </summary>
        private bool m_singleCodeRMC = false;
        public bool singleCodeRMC 
        { 
            get {return m_singleCodeRMC;}
            set 
            {
                m_singleCodeRMC = value;
                return; 
            }
        }

        private int m_berAnalysisCodeLevel;
        public int berAnalysisCodeLevel 
        { 
            get {return m_berAnalysisCodeLevel;}
            set {
                m_berAnalysisCodeLevel = value;
                return; 
            }
        }

        /// <summary>
        /// Defaults to 0; berAnalysisCodeIndex1 and berAnalysisCodeLevel have no initializer and so
        /// start at the int default, which is also 0.
        /// </summary>
        private int m_berAnalysisCodeIndex0 = 0;
        public int berAnalysisCodeIndex0 { 
            get {return m_berAnalysisCodeIndex0;}
            set {
                m_berAnalysisCodeIndex0 = value;
                return; 
            }
        }

        private int m_berAnalysisCodeIndex1;
        public int berAnalysisCodeIndex1 { 
            get {return m_berAnalysisCodeIndex1;}
            set
            {
                m_berAnalysisCodeIndex1 = value;
                return;

            }
        }

        private bool m_tdscdmaAutoDetectionTFCI = false;
        public bool tdscdmaAutoDetectionTFCI { 
            get { return m_tdscdmaAutoDetectionTFCI; } 
            set
            {
                m_tdscdmaAutoDetectionTFCI = value;
                return;

            }
        }

        /// <summary>
        /// Forwarded with tdscdmaAutoDetectionTFCI; this class does not check one against the
        /// other.
        /// </summary>
        private int m_TFCIWord = 0;
        public int TFCIWord { 
            get { return m_TFCIWord; } 
            set
            {
                m_TFCIWord = value;
                return;
            }
        }

        /// <summary>
        /// ReferenceDTCHBitsPattern is a boolean array 244 elements long. Each element represents a bit if a DTCH code channel timeslot.
        /// 
        /// A value of 'false' at a given index indicates that the user is requesting the BER analysis to use the 'All Zeroes' test pattern for for the corresponding DTCH bit.
        /// A value of 'true' at a given index indicates that the user is requesting the BER analysis to use the 'All Ones' test pattern for for the corresponding DTCH bit. 
        /// </summary>
        private bool[] m_ReferenceDTCHBitsPattern = new bool[MAX_NUM_OF_DTCH_BITS];
        /// <summary>
        /// The setter swaps the array reference without checking its length or null, and SetupToMac
        /// hands that same reference to the interface.
        /// </summary>
        public bool[] ReferenceDTCHBitsPattern
        {
            get { return m_ReferenceDTCHBitsPattern; }
            set { m_ReferenceDTCHBitsPattern = value; return; }
        }

        /// <summary>
        /// Backed by m_showTFCIAndCRCFlag, which is declared with the parameter fields below and
        /// starts as false.
        /// </summary>
        public bool ShowTFCIAndCRCFlag {
            get { return m_showTFCIAndCRCFlag; }
            set
            {
                m_showTFCIAndCRCFlag = value;
                return;

            }
        }

        // Speed
        public bool TdscdmaBerFastAlgorithm {
            // Reads and writes m_tdscdmaBerFastAlgorithm directly; SetupToMac forwards that field
            // as MBDFlag.
            get { return m_tdscdmaBerFastAlgorithm; }
            set { m_tdscdmaBerFastAlgorithm = value; return; }
        }

        
        // private fields
        IEnumParameter      m_analysisTimeSlot;
        /// <summary>
        /// Parameter handles filled by Initialize; SetupToMac reads their Value while it runs, so
        /// Initialize must have run first or these fields are null.
        /// </summary>
        IIntParameter		m_scrambleCode;
        IBooleanParameter	m_hsdpa8psk;
        IBooleanParameter	m_modScheme;
        IEnumParameterArray	m_modFormatArray;
        IDoubleParameter	m_activeChnlThreshold;
        IBooleanParameter	m_phaseShiftDetection;
        IIntParameter		m_uplinkPilotID;
        IBooleanParameter	m_LimitTestOnOff;
        bool				m_showTFCIAndCRCFlag = false;

        // internal objects
        int[]				m_modeFormatV;
        /// <summary>
        /// Cached output buffers for the Fill/Clear helpers. Each helper reallocates its buffer
        /// only when it is null or has the wrong length (31, or 16 for m_midShiftV), so the same
        /// array object is reused and overwritten on later setups.
        /// </summary>
        float[]				m_phaseRotateCodeChannelV;
        int[]				m_activeStatusV;
        int[]				m_midShiftCodeChannelV;
        int[]				m_midShiftV;
        bool				m_tdscdmaBerFastAlgorithm;

        /// <summary>
        /// Passes fixed "LBER" and "CDPower" identifiers and the sequencer interface to the base
        /// class; the constructor has no other body.
        /// </summary>
        public FlexCapTdscdmaLBerMeasurement(TdscdmaLberInterface lberInterface) : base("LBER", "CDPower", lberInterface) { }

        #region initialize
        /// <summary>
        /// Fetches handles by name. The handle for "Normalize" is kept as m_LimitTestOnOff, and
        /// "Uplink Pilot" later feeds TdscdmaULPilotID.
        /// </summary>
        protected override void Initialize()
        {
            // extract the internal variables from the dictionary
            m_analysisTimeSlot		    = m_Dict.SafeGet<IEnumParameter>("Analysis TimeSlot");
            m_scrambleCode			    = m_Dict.SafeGet<IIntParameter>("Scramble Code");
            m_hsdpa8psk				    = m_Dict.SafeGet<IBooleanParameter>("HSDPA/8PSK");
            m_modScheme				    = m_Dict.SafeGet<IBooleanParameter>("Modulation Scheme");
            m_modFormatArray			= m_Dict.SafeGet<IEnumParameterArray>("Mod Format Array");
            m_activeChnlThreshold       = m_Dict.SafeGet<IDoubleParameter>("Active Ch Th");
            m_phaseShiftDetection       = m_Dict.SafeGet <IBooleanParameter>("Phase Shift Detection");
            m_uplinkPilotID			    = m_Dict.SafeGet<IIntParameter>("Uplink Pilot");
            m_LimitTestOnOff            = m_Dict.SafeGet<IBooleanParameter>("Normalize");
            m_tdscdmaBerFastAlgorithm   = this.TdscdmaBerFastAlgorithm;
            return;
        }
        #endregion

        #region Set demodulator and hardware for sequencer
        public override void SetupToMac()
        {
            // get the current measurement 
            var berMeasurement = m_MacInterface as BriroDor.MAC.Sequencer.TdscdmaLberInterface;
            // m_MacInterface is cast with 'as', so it must be a TdscdmaLberInterface; otherwise
            // berMeasurement is null and this first assignment throws NullReferenceException.
            berMeasurement.RadioLink		= "TDSCDMAUplink";
            berMeasurement.mediator			= "TDSCDMA";
            berMeasurement.Alpha			= (float)DDUtil.ExtractDoubleVal(m_Dict, "Filter Alpha");
            // 1.28e6 is the TD-SCDMA chip rate; the local sampling rate is set separately.
            berMeasurement.SignalChipRate	= 1.28e6f;
            berMeasurement.SamplingFrequencyLocal = 1.875e6f;
            berMeasurement.DisableFilterDelayTruncation	= true;
            // inverse spectrum
            StateFactoryTdscdmaModeSetup.EnumSpectrum spectrum = (StateFactoryTdscdmaModeSetup.EnumSpectrum)DDUtil.ExtractEnumVal(m_Dict, "Spectrum");
            // Spectral inversion is on only when the Spectrum enum equals Invert; every other
            // value leaves it off.
            berMeasurement.SpectralInversion			= (spectrum == StateFactoryTdscdmaModeSetup.EnumSpectrum.Invert);
            // storing the temporary variable. It determine some actions.
            int analysisTimeSlotIndex = (int)m_analysisTimeSlot.Value;
            // time slot selection
            berMeasurement.TdscdmaSubFrameUnderTest		= DDUtil.ExtractIntVal(m_Dict, "Analysis Subframe");
            berMeasurement.MBDFlag						= m_tdscdmaBerFastAlgorithm;
            // emulation when we make demodulation for UpPTS, so always Isis uses NoPilot =false since UpPTS doesn't have midambles
            bool isNoPilot = true; // only case UpPTS is false
            // This gives NoPilot false for UpPTS and true for every other slot. Every sync-type
            // branch below assigns NoPilot again, so the sync type decides the final value.
            if ((StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)m_analysisTimeSlot.Value == StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.UpPTS)
            {
                isNoPilot = false;
            }
            berMeasurement.NoPilot = isNoPilot;
            IEnumParameter syncType = m_Dict.SafeGet<IEnumParameter>("Sync Type");
            IEnumParameter triggerSourse = m_Dict.SafeGet<IEnumParameter>("TriggerSource");
            // None gives NoPilot false with the frame trigger off and zero delay. Trigger gives
            // NoPilot true with the frame trigger on, and it leaves FrameTriggerDelayInSeconds at
            // whatever the interface already holds. Any other sync type gives NoPilot true with
            // the trigger off and zero delay.
            if ((StateFactoryTdscdmaModeSetup.EnumSyncType)(syncType.Value) == StateFactoryTdscdmaModeSetup.EnumSyncType.None)
            {
                // NoSynchIsis mode is set
                berMeasurement.NoPilot			=  false;// make it reserch pilot signal
                berMeasurement.FrameTriggerOn	= false;// used in synch_trigger
                berMeasurement.FrameTriggerDelayInSeconds	= 0.0f;
            }
            else if ((StateFactoryTdscdmaModeSetup.EnumSyncType)(syncType.Value) == StateFactoryTdscdmaModeSetup.EnumSyncType.Trigger)
            {
                // make it reserch trigger signal - frame/slot
                berMeasurement.NoPilot        = true;// used in synch_trigger, make it not pilot
                berMeasurement.FrameTriggerOn = true;// used in synch_trigger
            }
            else // pilot or preamble
            {
                berMeasurement.NoPilot              = true;
                berMeasurement.FrameTriggerOn       = false;
                berMeasurement.FrameTriggerDelayInSeconds = 0.0f;
            }

            // The UI enum is shifted by one and wrapped modulo 3: UI value 0 becomes 1, 1 becomes
            // 2 and 2 becomes 0.
            berMeasurement.TdscdmaRelativeTimingReference	= ((int)DDUtil.ExtractEnumVal(m_Dict, "Timing Ref") + 1) % 3;
            berMeasurement.FrequencyReference				= (int)DDUtil.ExtractEnumVal(m_Dict, "Slot Freq Ref");
            berMeasurement.UpDnSwitchPoint					= DDUtil.ExtractIntVal(m_Dict, "Uplink Switch Point");
            // The scramble-code parameter feeds both the scramble code ID and the base midamble
            // ID, and further down it also feeds the downlink pilot seeds.
            berMeasurement.TdscdmaScrambleCodeID			= m_scrambleCode.Value;
            berMeasurement.TdscdmaBaseMidAmbleID			= m_scrambleCode.Value;
            // for HSDPA and 8PSK
            if (m_hsdpa8psk.Value == true)
            {
                berMeasurement.EnableHSDPAFeatures = true;
                berMeasurement.Enable8PSKFeatures = true;
                if (m_modScheme.Value == true)	// true - Auto should be OFF
                {
                    berMeasurement.ModFormatIDMode = (int)OModulationSchemeIndex.OModulationSchemeIndex_AutoOff; // 0
                }
                else
                {
                    berMeasurement.ModFormatIDMode = (int)OModulationSchemeIndex.OModulationSchemeIndex_UseUserValueAndDecode; //9
                    // Set m_modeFormatV
                    FillModFormatV();
                    berMeasurement.ModFormatUserEntryV	= m_modeFormatV;
                }
            }
            else
            {
                berMeasurement.EnableHSDPAFeatures = false;
                berMeasurement.Enable8PSKFeatures  = false;
            }
            // Per-slot maximum user counts, TS 0 to TS 6; all seven go to the interface, and the
            // one for the analysed slot is also picked out below.
            int ts0 = DDUtil.ExtractIntVal(m_Dict, "TS 0");
            int ts1 = DDUtil.ExtractIntVal(m_Dict, "TS 1");
            int ts2 = DDUtil.ExtractIntVal(m_Dict, "TS 2");
            int ts3 = DDUtil.ExtractIntVal(m_Dict, "TS 3");
            int ts4 = DDUtil.ExtractIntVal(m_Dict, "TS 4");
            int ts5 = DDUtil.ExtractIntVal(m_Dict, "TS 5");
            int ts6 = DDUtil.ExtractIntVal(m_Dict, "TS 6");
            berMeasurement.TdscdmaMaxUserNum0 = ts0;
            berMeasurement.TdscdmaMaxUserNum1 = ts1;
            berMeasurement.TdscdmaMaxUserNum2 = ts2;
            berMeasurement.TdscdmaMaxUserNum3 = ts3;
            berMeasurement.TdscdmaMaxUserNum4 = ts4;
            berMeasurement.TdscdmaMaxUserNum5 = ts5;
            berMeasurement.TdscdmaMaxUserNum6 = ts6;
            // convert from maxUSER string into strings

            int idx3Settings = 0;
            String maxUserStr = "TS0";
            // Maps the analysis timeslot index to a slot name: 0 is TS0, 1 is DwPTS, 2 is UpPTS
            // and 3 to 8 are TS1 to TS6. Any other index falls to the default and is treated as
            // TS0. DwPTS and UpPTS leave idx3Settings at 0. For example, index 5 gives "TS3" with
            // idx3Settings equal to ts3.
            switch (analysisTimeSlotIndex)
            {
                case 0:
                default:
                    maxUserStr = "TS0"; idx3Settings = ts0;
                    break;
                case 1:
                    maxUserStr = "DwPTS"; break;
                case 2:
                    maxUserStr = "UpPTS"; break;
                case 3:
                    maxUserStr = "TS1"; idx3Settings = ts1;
                    break;
                case 4:
                    maxUserStr = "TS2"; idx3Settings = ts2;
                    break;
                case 5:
                    maxUserStr = "TS3"; idx3Settings = ts3;
                    break;
                case 6:
                    maxUserStr = "TS4"; idx3Settings = ts4;
                    break;
                case 7:
                    maxUserStr = "TS5"; idx3Settings = ts5;
                    break;
                case 8:
                    maxUserStr = "TS6"; idx3Settings = ts6;
                    break;
            }
            berMeasurement.TdscdmaSlotUnderTest = maxUserStr;
            berMeasurement.TdscdmaMaxUserNum = idx3Settings; // needed to check for a limit line
            // Active channel threshold
            if (DDUtil.ExtractBoolVal(m_Dict, "Active Ch Th State") == true)	// manual is UserEntry
            {
                berMeasurement.ActiveIDThresholdSettingMode = (int)OActiveIDThresholdSetModeIndex.OActiveIDThresholdSetModeIndex_UserEntry;
            }
            else
            {
                berMeasurement.ActiveIDThresholdSettingMode = (int)OActiveIDThresholdSetModeIndex.OActiveIDThresholdSetModeIndex_Maximum;
            }
            // ActiveIDPowerThreshold is assigned again further down from the same "Active Ch Th"
            // dictionary key, so both writes should agree.
            berMeasurement.ActiveIDPowerThreshold = (float)m_activeChnlThreshold.Value;
            berMeasurement.ActiveSlotThresholdIndB = (float)m_activeChnlThreshold.Value;
            berMeasurement.UseMultiChannelEstimator = true;

            // normally Auto is OFF
            if (DDUtil.ExtractBoolVal(m_Dict, "Code Channel Detection") == true)
            {
                berMeasurement.ActiveIDMode = (int)OActiveIDModeIndex.OActiveIDModeIndex_AutoOff;
                berMeasurement.MidambleShiftPowerMode = (int)OMidambleShitPowerModeIndex.OMidambleShitPowerModeIndex_AutoOff;	// Auto is OFF
                berMeasurement.PhaseRotateEstimateFlag = false;		// it make MidambleShiftPowerMode AutoOff
                ClearPhaseRotateCodeChannelV();
                berMeasurement.PhaseRotateCodeChannelEntryV = m_phaseRotateCodeChannelV;	// all the number is 0, we don't use phase rotation
            }
            else
            {
                berMeasurement.ActiveIDMode = (int)OActiveIDModeIndex.OActiveIDModeIndex_UserEntryAndTstReport;
                FillActiveStatusV();
                berMeasurement.ActiveStatusV = m_activeStatusV;
                berMeasurement.MidambleShiftPowerMode = (int)OMidambleShitPowerModeIndex.OMidambleShitPowerModeIndex_UserEntryAndEstimation;// User defined midamble shift entry
                FillMidShiftCodeChannelV();
                berMeasurement.MidambleShiftsCodeChannelEntryV = m_midShiftCodeChannelV;
                berMeasurement.PhaseRotateEstimateFlag = DDUtil.ExtractBoolVal(m_Dict, "Phase Shift Detection");
                FillPhaseRotateCodeChannelV();
                berMeasurement.PhaseRotateCodeChannelEntryV = m_phaseRotateCodeChannelV;
            }
            berMeasurement.TdscdmaMidAmbleDerivationDirection = false;	// Normal is "Scramble Code Index — pilot channel", False in this function is to use the illegal pilot derivation
            // Integer division: a scramble code of 13 gives pilot ID 3. The same seed goes to both
            // the DwPTS/UpPTS pilot and the strongest-channel pilot.
            berMeasurement.TdscdmaDLPilotID		= m_scrambleCode.Value / 4;	// The pilot channel seed for DwPTS/UpPTS portion
            berMeasurement.TdscdmaSOADLPilotID	= m_scrambleCode.Value / 4; // The pilot channel seed for the highest-power active channel. This channel is used for timing determination in DwPTS/UpPTS sub-frames. 
            berMeasurement.TdscdmaULPilotID		= m_uplinkPilotID.Value;
            berMeasurement.ActiveIDPowerThreshold	= (float)DDUtil.ExtractDoubleVal(m_Dict, "Active Ch Th");		// double defined parameter
            berMeasurement.UseMultiChannelEstimator = true;	// use_estim == 1
            berMeasurement.TdscdmaSubFrameBoundaryStart	= 0;	// subframe_boundary_start == 0
            berMeasurement.TdscdmaSubFrameOffset		= 0;		// subframe_offset == 0
            // --------- carrier ----------------
            // peculiar GUI
            int carrierNum  = DDUtil.ExtractIntVal(m_Dict, "Carrier Number");
            int carrierRes = DDUtil.ExtractIntVal(m_Dict, "Carrier Result");
            // Only a carrier count of exactly 1 disables the shift; every other value, including
            // 0, takes the shifted path.
            if (carrierNum == 1)
            {
                berMeasurement.CarrierFreqShiftFlag = false;
                berMeasurement.CarrierFreqOffset = 0.0f;
            } else
            {
                // Offset = (carrierRes - 1) * 1.6 MHz + constVal, where constVal = -floor(N/2) *
                // 1.6 MHz, plus 0.8 MHz when N is even, so the carriers sit evenly around zero.
                // N=3: results 1, 2 and 3 give -1.6, 0 and +1.6 MHz. N=2: results 1 and 2 give
                // -0.8 and +0.8 MHz.
                int floorCarNum = (carrierNum / 2);
                berMeasurement.CarrierFreqShiftFlag = true;
                double constVal = 0.0;
                if (carrierNum % 2 != 0) // odd number of carriers
                {
                    constVal = ((double)(-floorCarNum) * 1.6e6);                    
                }
                else
                {   // even number of carriers
                    constVal = ((double)(-floorCarNum) * 1.6e6) + (1.2e6 - 0.4e6);
                }
                double carFreqOffset = (double)((double)(carrierRes - 1) * 1.6e6) + constVal;
                berMeasurement.CarrierFreqOffset = (float)carFreqOffset;
            }
            berMeasurement.TDSCDMAMultiCarrierFilterOn			= DDUtil.ExtractBoolVal(m_Dict, "Multi-Carrier Demod");
            // ---------------------------------
            // if Code Channel Detection is true
            if (DDUtil.ExtractBoolVal(m_Dict, "Code Channel Detection") == true)
            {
                berMeasurement.MidambleShiftMode = (int)OMidambleShitModeIndex.OMidambleShitModeIndex_AutoOff;	// Normal is "Auto OFF " of midamble shift entry
            }
            else
            {
                berMeasurement.MidambleShiftMode = (int)OMidambleShitModeIndex.OMidambleShitModeIndex_UserEntry;	// done if Code channel is OFF
                // idx3Settings is the user count of the analysed slot; for DwPTS and UpPTS it is
                // 0, which leaves every midamble flag at 0.
                FillMidShiftV(idx3Settings);
                berMeasurement.MidambleShiftsUserEntryV = m_midShiftV;
            }

            //---------Common Set-up--------------
            berMeasurement.AnalysisSubFrame = DDUtil.ExtractIntVal(m_Dict, "Analysis Subframe");
            // Limit test on/off
            berMeasurement.Normalize = DDUtil.ExtractBoolVal(m_Dict, "Normalize");
            int cdCodeChannel = DDUtil.ExtractIntVal(m_Dict, "Cdp Code Channel");
            int cdSpreadLength = DDUtil.ExtractIntVal(m_Dict, "Cdp Spread Code Len");
            //  :DEMod:LBER:CDPower:SPREading:LENGth
            berMeasurement.SpreadCodeLen = cdSpreadLength;
            berMeasurement.CodeChannel = cdCodeChannel;
            // :DEMod:ANALysis:CODE:LEVel
            berMeasurement.DemodAnalysisCodeLevel = SpreadCodeLengthToCodeLevel(cdSpreadLength);
            if (cdCodeChannel < cdSpreadLength)
            {
                // :DEMod:ANALysis:CODE:INDex
                berMeasurement.DemodAnalysisCodeIndex = cdCodeChannel;
            }
            else
            {
                // :DEMod:ANALysis:CODE:INDex
                berMeasurement.DemodAnalysisCodeIndex = cdSpreadLength-1;
            }
            //Pass the LBER DL DTCH test pattern array...
            berMeasurement.ReferenceDTCHBitsPattern = m_ReferenceDTCHBitsPattern;
            berMeasurement.singleCodeRMC = m_singleCodeRMC;
            berMeasurement.berAnalysisCodeLevel = m_berAnalysisCodeLevel;
            berMeasurement.berAnalysisCodeIndex0 = m_berAnalysisCodeIndex0;
            berMeasurement.berAnalysisCodeIndex1 = m_berAnalysisCodeIndex1;
            berMeasurement.tdscdmaAutoDetectionTFCI = m_tdscdmaAutoDetectionTFCI;
            berMeasurement.TFCIWord = m_TFCIWord;
            berMeasurement.ShowTFCIAndCRCFlag = m_showTFCIAndCRCFlag;
        }
        #region private method
        /// <summary>
        /// Flattens the code tree. Level L has 2^L codes read from source index L*16+index and
        /// written to (2^L - 1)+index, so the 5 levels fill 1+2+4+8+16 = 31 slots and read source
        /// indices up to 79. For example, level 3 index 2 reads entry 50 and writes slot 9. UI
        /// values 0 to 4 map to test data, BPSK, QPSK, 8PSK and 16QAM; any other value maps to test
        /// data.
        /// </summary>
        private void FillModFormatV()
        {
            if (m_modeFormatV == null || (m_modeFormatV.Length != 31))
            {
                m_modeFormatV = new int[31];
            }

            IEnumParameterArray modSchemeArray = m_Dict.SafeGet<IEnumParameterArray>("Mod Format Array");
            for (int level = 0; level < 5; level++)
            {
                int maxIndex = (1 << level);
                for (int index = 0; index < maxIndex; index++)
                {
                    int modScheme = (int)modSchemeArray[level * 16 + index].Value;
                    switch (modScheme){
                        case 0:
                            m_modeFormatV[((1 << level) - 1) + index] = (int)OModulationSchemeCode.OModulationSchemeCode_UserTestPattern; //Test Data
                            break;
                        case 1:
                            m_modeFormatV[((1 << level) - 1) + index] = (int)OModulationSchemeCode.OModulationSchemeCode_BPSK; //BPSK
                            break;
                        case 2:
                            m_modeFormatV[((1 << level) - 1) + index] = (int)OModulationSchemeCode.OModulationSchemeCode_QPSK; //QPSK
                            break;
                        case 3:
                            m_modeFormatV[((1 << level) - 1) + index] = (int)OModulationSchemeCode.OModulationSchemeCode_8PSK; //8PSK
                            break;
                        case 4:
                            m_modeFormatV[((1 << level) - 1) + index] = (int)OModulationSchemeCode.OModulationSchemeCode_16QAM; //16QAM
                            break;
                        default:
                            m_modeFormatV[((1 << level) - 1) + index] = (int)OModulationSchemeCode.OModulationSchemeCode_UserTestPattern;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same level layout as FillModFormatV: phase entry L*16+index, read as double, is
        /// narrowed to float and stored at (2^L - 1)+index of the 31-slot vector.
        /// </summary>
        private void FillPhaseRotateCodeChannelV()
        {
            if (m_phaseRotateCodeChannelV == null || (m_phaseRotateCodeChannelV.Length != 31))
            {
                m_phaseRotateCodeChannelV = new float[31];
            }

            IDoubleParameterArray phaseShiftArray = m_Dict.SafeGet<IDoubleParameterArray>("Phase Shift Array");
            for (int level = 0; level < 5; level++)
            {
                int maxIndex = (1 << level);
                for (int index = 0; index < maxIndex; index++)
                {
                    float phaseValue = (float)phaseShiftArray[level * 16 + index].Value;
                    m_phaseRotateCodeChannelV[((1 << level) - 1) + index] = phaseValue;
                }
            }
        }

        /// <summary>
        /// Used when code channels are auto-detected, so the interface gets a 31-slot phase vector
        /// of zeros rather than values left from an earlier manual setup.
        /// </summary>
        private void ClearPhaseRotateCodeChannelV()
        {
            if (m_phaseRotateCodeChannelV == null || (m_phaseRotateCodeChannelV.Length != 31))
            {
                m_phaseRotateCodeChannelV = new float[31];
            }

            for (int i = 0; i < (m_phaseRotateCodeChannelV.Length); i++ )
            {
                m_phaseRotateCodeChannelV[i] = 0;
            }
        }

        /// <summary>
        /// Same level layout: each active flag becomes 1 and each inactive flag becomes 0 in the
        /// 31-slot vector, so every slot is written on every call.
        /// </summary>
        private void FillActiveStatusV()
        {
            if (m_activeStatusV == null || (m_activeStatusV.Length != 31))
            {
                m_activeStatusV = new int[31];
            }

            IBooleanParameterArray codeStatusArray = m_Dict.SafeGet<IBooleanParameterArray>("Code Channel Status Array");
            for (int level = 0; level < 5; level++)
            {
                int maxIndex = (1 << level);
                for (int index = 0; index < maxIndex; index++)
                {
                    bool codeChannelStatus = codeStatusArray[level * 16 + index].Value;
                    if (codeChannelStatus)
                    {
                        m_activeStatusV[((1 << level) - 1) + index] = 1;
                    }
                    else
                    {
                        m_activeStatusV[((1 << level) - 1) + index] = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Same level layout: each code channel's midamble shift is copied unchanged into the
        /// 31-slot vector, whether or not that channel is marked active.
        /// </summary>
        private void FillMidShiftCodeChannelV()
        {
            if (m_midShiftCodeChannelV == null || (m_midShiftCodeChannelV.Length != 31))
            {
                m_midShiftCodeChannelV = new int[31];
            }

            IIntParameterArray midShiftParameterArray = m_Dict.SafeGet<IIntParameterArray>("Midamble Shift Array");
            for (int level = 0; level < 5; level++)
            {
                int maxIndex = (1 << level);
                for (int index = 0; index < maxIndex; index++)
                {
                    int midambleShift = midShiftParameterArray[level * 16 + index].Value;
                    m_midShiftCodeChannelV[((1 << level) - 1) + index] = midambleShift;
                }
            }

        }

        /// <summary>
        /// Builds a 16-entry midamble-shift usage vector, cleared to 0 first. For each active code
        /// channel with shift s: if 0 &lt; s &lt; maxUser, slot s-1 is set to 1; if s &gt;= maxUser
        /// and maxUser &gt; 0, slot maxUser-1 is set to 1; s of 0 or below is ignored. With maxUser
        /// 8, s=3 sets slot 2 and s=10 sets slot 7. When maxUser is 0, no slot is set.
        /// </summary>
        private void FillMidShiftV(int maxUser)
        {
            if (m_midShiftV == null || (m_midShiftV.Length != 16))
            {
                m_midShiftV = new int[16];
            }
            for (int i = 0; i < 16; i++)
            {
                m_midShiftV[i] = 0;
            }

            IBooleanParameterArray codeStatusArray = m_Dict.SafeGet<IBooleanParameterArray>("Code Channel Status Array");
            IIntParameterArray midShiftParameterArray = m_Dict.SafeGet<IIntParameterArray>("Midamble Shift Array");
            for (int level = 0; level < 5; level++)
            {
                int maxIndex = (1 << level);
                for (int index = 0; index < maxIndex; index++)
                {
                    bool codeChannelStatus = codeStatusArray[level * 16 + index].Value;
                    int midambleShift = midShiftParameterArray[level * 16 + index].Value;
                    if (codeChannelStatus)
                    {
                        if (midambleShift < maxUser)
                        {
                            if (midambleShift > 0)
                            {
                                m_midShiftV[midambleShift - 1] = 1; // NOT 0
                            }
                        }
                        else if (maxUser > 0 )
                        {
                            m_midShiftV[maxUser - 1] = 1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns log2 of spread lengths 1, 2, 4, 8 and 16 (levels 0 to 4); any other length falls
        /// back to level 1, the same level as length 2.
        /// </summary>
        private int SpreadCodeLengthToCodeLevel(int length)
		{
			int codeLevelInt;
			switch (length)
			{
                case 1:	    codeLevelInt = 0;break;
                case 2:		codeLevelInt = 1;break;
                case 4:		codeLevelInt = 2;break;
                case 8:		codeLevelInt = 3;break;
                case 16:	codeLevelInt = 4;break;
                default:	codeLevelInt = 1;break;
			} // end of switch
			return codeLevelInt;
		}
		
        #endregion
        #endregion
    }
}
