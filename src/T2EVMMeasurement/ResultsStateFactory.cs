/*
 * Builds and configures the parameter objects that hold one T2 EVM measurement's results: decode
 * flags, decoded signal and PLP descriptors, scalar metrics, and per-carrier, per-time and
 * per-data vectors. The constructor runs two initializers after every field initializer and the
 * base constructor have run. InitializeDataObjects gives the scalar and signal-info parameters
 * their keys, enum member tables, number formats, unit suffixes, NaN permission and save/recall
 * category. InitializeListParameters builds two 31-slot float list arrays, fills every slot of one
 * with a single-NaN list, and binds the vector-result fields to numbered slots of the other,
 * renaming each slot through its Key. The two initializers touch separate sets of fields, so
 * neither reads anything the other one sets.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Application;

namespace BriroDor.Measurements.T2EVMMeasurement
{
    /// <summary>
    /// An empty designer category tells Visual Studio not to treat this class as a designable
    /// component, so the file opens as plain code.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("")]
    public class ResultsStateFactory : BriroDor.Application.StateFactoryBase
    {
        /// <summary>
        /// C# runs the field initializers first, then the base constructor with this factory's
        /// name, then this body. Fields created with `new` at their declaration already exist here,
        /// while the list fields declared without an initializer stay null until one of the two
        /// calls below assigns them.
        /// </summary>
        public ResultsStateFactory() : base("ResultsStateFactory")
        {
            InitializeDataObjects();
            InitializeListParameters();
        }

        /// <summary>
        /// Holds 31 float lists, indices 0 to 30, once InitializeListParameters runs. Several
        /// vector fields below are bound to its slots, so a slot and its field are reached through
        /// either name.
        /// </summary>
        SAListParameterArray<System.Single> m_ResultsVectors;
        /// <summary>
        /// The same 31-slot size as m_ResultsVectors, so index i here lines up with index i there.
        /// Every slot is given the same one-element NaN list during initialization.
        /// </summary>
        SAListParameterArray<System.Single> m_InvalidResults;

        // Results
        private Keysight.SA.Data.IBooleanParameter m_IsResultsUpdated = new BooleanParameter();
        /// <summary>
        /// A frame count kept as an int. Its range is set to 0 through Int32.MaxValue in
        /// InitializeDataObjects, so negative values fall outside that range.
        /// </summary>
        IIntParameter CapturedFrames = new IntParameter();
        /// <summary>
        /// Four pass/fail style flags. Each gets a Key, a DisplayName and a default of false, and
        /// its Value is copied from that default, so all four start false.
        /// </summary>
        IBooleanParameter L1DecodeErrFlag = new BooleanParameter();
        IBooleanParameter P1CheckFlag = new BooleanParameter();
        IBooleanParameter L1PreCRCCheckFlag = new BooleanParameter();
        IBooleanParameter L1PostCRCCheckFlag = new BooleanParameter();
        //signal info
        IEnumParameter S1_P2Type = new EnumParameter<enumPreambleFormat>(false, null);
        /// <summary>
        /// The S2_ fields use keys of their own ("S2_FFTSize_B", "S2_Mixed_B"). S2_FFTSize is a
        /// plain int, while FFTSize further down is an enum with a member table, so the two are not
        /// interchangeable.
        /// </summary>
        IIntParameter S2_FFTSize = new IntParameter();
        IBooleanParameter S2_Mixed = new BooleanParameter();
        /// <summary>
        /// The enum parameters are built with (false, null) and start without members. Each one's
        /// allowed values are added one by one in InitializeDataObjects, and only those added
        /// members are defined for the parameter.
        /// </summary>
        IEnumParameter TxInput = new EnumParameter<enumTxInput>(false, null);
        IBooleanParameter CarrMode = new BooleanParameter();
        IEnumParameter P2Type = new EnumParameter<enumPreambleFormat>(false, null);
        IEnumParameter FFTSize = new EnumParameter<enumFFTSize>(false, null);
        IBooleanParameter Mixed = new BooleanParameter();
        IEnumParameter GI = new EnumParameter<enumGaurdInterval>(false, null);
        IEnumParameter PAPR = new EnumParameter<enumPAPR>(false, null);
        IEnumParameter L1PostMod = new EnumParameter<enumL1PostMod>(false, null);
        /// <summary>
        /// The L1-post code rate and FEC type are held as raw ints, not enums, so no member table
        /// is built for them.
        /// </summary>
        IIntParameter L1PostCodeRate = new IntParameter();
        IIntParameter L1PostFEC = new IntParameter();
        IBooleanParameter L1PostScrambled = new BooleanParameter();
        IEnumParameter PilotPattern = new EnumParameter<enumPilotPattern>(false, null);
        IIntParameter CellID = new IntParameter();
        IIntParameter NetworkID = new IntParameter();
        IIntParameter T2SystemID = new IntParameter();
        IIntParameter T2Frames = new IntParameter();
        IIntParameter DataSymbols = new IntParameter();
        IBooleanParameter L1PostExt = new BooleanParameter();
        IIntParameter RFNum = new IntParameter();
        IIntParameter T2Version = new IntParameter();
        IIntParameter SubSlices = new IntParameter();
        IIntParameter SubSliceIntvl = new IntParameter();
        IIntParameter PLPNum = new IntParameter();
        IIntParameter AuxNum = new IntParameter();
        /// <summary>
        /// These PLP list parameters are null until InitializeDataObjects creates each one and sets
        /// its key. Code that runs before that call must not touch them.
        /// </summary>
        SAListParameter<System.Int32> PLPIDV;
        SAListParameter<System.Int32> PLPTypeV;
        SAListParameter<System.Int32> PLPPayloadTypeV;
        SAListParameter<System.Int32> PLPGroupIDV;
        SAListParameter<System.Int32> PLPCodeRateV;
        SAListParameter<System.Int32> PLPModV;
        /// <summary>
        /// Rotation and short-FEC are the only PLP lists typed as Boolean. The other PLP lists hold
        /// Int32 values.
        /// </summary>
        SAListParameter<System.Boolean> PLPRotationV;
        SAListParameter<System.Boolean> PLPShortFECV;
        SAListParameter<System.Int32> TimeILLenV;
        SAListParameter<System.Int32> TimeILTypeV;
        SAListParameter<System.Int32> PLPStartV;
        SAListParameter<System.Int32> PLPNumBlocksV;
        SAListParameter<System.Int32> PLPStaticFlagV;
        /// <summary>
        /// Single-value counterparts of the PLP lists above. Several are typed as enum parameters
        /// here, while the matching list holds plain Int32 codes.
        /// </summary>
        IIntParameter PLPID = new IntParameter();
        IEnumParameter PLPType = new EnumParameter<enumPLPType>(false, null);
        IEnumParameter PLPPayloadType = new EnumParameter<enumPLPPayloadType>(false, null);
        IIntParameter PLPGroupID = new IntParameter();
        IEnumParameter PLPCodeRate = new EnumParameter<enumPLPCR>(false, null);
        IEnumParameter PLPMod = new EnumParameter<enumPLPMod>(false, null);
        IBooleanParameter PLPRotation = new BooleanParameter();
        IBooleanParameter PLPShortFEC = new BooleanParameter();
        IIntParameter TimeILLength = new IntParameter();
        IIntParameter TimeILType = new IntParameter();
        IIntParameter PLPNumBlocks = new IntParameter();
        IIntParameter NP2 = new IntParameter();
        IIntParameter L1PostSize = new IntParameter();
        //results
        IDoubleParameter TrigDelay = new DoubleParameter();//trigger delay
        /// <summary>
        /// Each metric comes as a pair: the plain value and an NAvg variant. Both members of a pair
        /// get the same format and suffix in InitializeDataObjects, apart from ChannelPowerNAvg,
        /// which gets no suffix.
        /// </summary>
        IDoubleParameter TrigDelayNAvg = new DoubleParameter();//trigger delay
        IDoubleParameter ChannelPower = new DoubleParameter();//channel power
        IDoubleParameter ChannelPowerNAvg = new DoubleParameter();//channel power
        IDoubleParameter MER = new DoubleParameter();
        IDoubleParameter MERNAvg = new DoubleParameter();
        /// <summary>
        /// Each peak metric has an int position beside it (MERpkPos, EVMpkPos, MagErrPkPos,
        /// PErrPkPos). The positions are formatted with "{0:D}" and are given no NanAllowed
        /// setting.
        /// </summary>
        IDoubleParameter MERpk = new DoubleParameter();
        IIntParameter MERpkPos = new IntParameter();
        IDoubleParameter EVM = new DoubleParameter();
        IDoubleParameter EVMNAvg = new DoubleParameter();
        IDoubleParameter EVMpk = new DoubleParameter();
        IIntParameter EVMpkPos = new IntParameter();
        IDoubleParameter MagErr = new DoubleParameter();
        IDoubleParameter MagErrNAvg = new DoubleParameter();
        IDoubleParameter MagErrPk = new DoubleParameter();
        IIntParameter MagErrPkPos = new IntParameter();
        IDoubleParameter PErr = new DoubleParameter();
        IDoubleParameter PErrNAvg = new DoubleParameter();
        IDoubleParameter PErrPk = new DoubleParameter();
        IIntParameter PErrPkPos = new IntParameter();
        IDoubleParameter FrequencyError = new DoubleParameter();
        IDoubleParameter FrequencyErrorNAvg = new DoubleParameter();
        IDoubleParameter QE = new DoubleParameter();
        IDoubleParameter QENAvg = new DoubleParameter();
        IDoubleParameter AI = new DoubleParameter();
        IDoubleParameter AINAvg = new DoubleParameter();
        IDoubleParameter AIdB = new DoubleParameter();
        IDoubleParameter AIdBNAvg = new DoubleParameter();
        IDoubleParameter TimingSkew = new DoubleParameter();
        IDoubleParameter TimingSkewNAvg = new DoubleParameter();
        IDoubleParameter ClockErr = new DoubleParameter();
        IDoubleParameter ClockErrNAvg = new DoubleParameter();
        /// <summary>
        /// Peak-to-peak amplitude, phase and group delay come in two sets. The second set uses keys
        /// ending in "2" and is configured the same way as the first.
        /// </summary>
        IDoubleParameter pkToPkAmptd = new DoubleParameter();
        IDoubleParameter pkToPkPhase = new DoubleParameter();
        IDoubleParameter pkToPkGroupDelay = new DoubleParameter();
        IDoubleParameter pkToPkAmptd2 = new DoubleParameter();
        IDoubleParameter pkToPkPhase2 = new DoubleParameter();
        IDoubleParameter pkToPkGroupDelay2 = new DoubleParameter();
        /// <summary>
        /// MER and EVM are each split by symbol class (data, L1 pre, L1 post, P2 pilot, CP, SP,
        /// FCP). Each split has an NAvg variant, and all of them use "{0:F2}" and allow NaN.
        /// </summary>
        IDoubleParameter DataMER = new DoubleParameter();
        IDoubleParameter DataMERNAvg = new DoubleParameter();
        IDoubleParameter L1PreMER = new DoubleParameter();
        IDoubleParameter L1PreMERNAvg = new DoubleParameter();
        IDoubleParameter L1PostMER = new DoubleParameter();
        IDoubleParameter L1PostMERNAvg = new DoubleParameter();
        IDoubleParameter P2PilotMER = new DoubleParameter();
        IDoubleParameter P2PilotMERNAvg = new DoubleParameter();
        IDoubleParameter CPMER = new DoubleParameter();
        IDoubleParameter CPMERNAvg = new DoubleParameter();
        IDoubleParameter SPMER = new DoubleParameter();
        IDoubleParameter SPMERNAvg = new DoubleParameter();
        IDoubleParameter FCPMER = new DoubleParameter();
        IDoubleParameter FCPMERNAvg = new DoubleParameter();
        IDoubleParameter DataEVM = new DoubleParameter();
        IDoubleParameter DataEVMNAvg = new DoubleParameter();
        IDoubleParameter L1PreEVM = new DoubleParameter();
        IDoubleParameter L1PreEVMNAvg = new DoubleParameter();
        IDoubleParameter L1PostEVM = new DoubleParameter();
        IDoubleParameter L1PostEVMNAvg = new DoubleParameter();
        IDoubleParameter P2PilotEVM = new DoubleParameter();
        IDoubleParameter P2PilotEVMNAvg = new DoubleParameter();
        IDoubleParameter CPEVM = new DoubleParameter();
        IDoubleParameter CPEVMNAvg = new DoubleParameter();
        IDoubleParameter SPEVM = new DoubleParameter();
        IDoubleParameter SPEVMNAvg = new DoubleParameter();
        IDoubleParameter FCPEVM = new DoubleParameter();
        IDoubleParameter FCPEVMNAvg = new DoubleParameter();
        /// <summary>
        /// LDPC iteration statistics are held as doubles and shown with four decimals, so an
        /// average such as 12.5 prints as "12.5000".
        /// </summary>
        IDoubleParameter AvgLDPCIterNum = new DoubleParameter();
        IDoubleParameter CurrLDPCIterNum = new DoubleParameter();
        IDoubleParameter MaxLDPCIterNum = new DoubleParameter();
        IDoubleParameter MinLDPCIterNum = new DoubleParameter();
        IDoubleParameter L1PreCurrLDPCIterNum = new DoubleParameter();
        IDoubleParameter L1PostCurrLDPCIterNum = new DoubleParameter();
        /// <summary>
        /// Counters and rates come in groups of three: error count, info count and rate, measured
        /// before LDPC, before BCH, after BCH, and for packets. All twelve use exponent format.
        /// </summary>
        IDoubleParameter ErrBitsBeforeLDPC = new DoubleParameter();
        IDoubleParameter InfoBitsBeforeLDPC = new DoubleParameter();
        IDoubleParameter BERBeforeLDPC = new DoubleParameter();
        IDoubleParameter ErrBitsBeforeBCH = new DoubleParameter();
        IDoubleParameter InfoBitsBeforeBCH = new DoubleParameter();
        IDoubleParameter BERBeforeBCH = new DoubleParameter();
        IDoubleParameter ErrBitsAfterBCH = new DoubleParameter();
        IDoubleParameter InfoBitsAfterBCH = new DoubleParameter();
        IDoubleParameter BERAfterBCH = new DoubleParameter();
        IDoubleParameter ErrPackets = new DoubleParameter();
        IDoubleParameter InfoPackets = new DoubleParameter();
        IDoubleParameter PacketErrRate = new DoubleParameter();

        //vector results
        SAListParameter<float> IqMeas;
        /// <summary>
        /// These vector fields stay null until InitializeListParameters points each one at a slot
        /// of m_ResultsVectors. After that, the field and the slot are the same list object.
        /// </summary>
        SAListParameter<float> EVMvsCarrier;
        SAListParameter<float> MERvsCarrier;
        SAListParameter<float> AmpvsCarrier;
        SAListParameter<float> PhasevsCarrier;
        SAListParameter<float> GDvsCarrier;
        SAListParameter<float> AmpvsTime;
        SAListParameter<float> MERvsTime;
        SAListParameter<float> DataEVMV;
        SAListParameter<float> DataMERV;
        SAListParameter<float> DataMagEV;
        SAListParameter<float> DataPEV;
        SAListParameter<float> PeakDataEVMV;
        SAListParameter<float> PeakDataMERV;
        SAListParameter<float> PeakDataMagEV;
        SAListParameter<float> PeakDataPEV;
        /// <summary>
        /// Accumulated MER vectors and the per-entry count vector occupy adjacent slots, 18 to 20,
        /// in m_ResultsVectors.
        /// </summary>
        SAListParameter<float> DataMERV_Accumulated;
        SAListParameter<float> PeakDataMERV_Accumulated;
        SAListParameter<float> MERCountV_Accumulated;
        SAListParameter<float> L1PreOriginalBits_remote;
        SAListParameter<float> L1PostOriginalBits_remote;
        /// <summary>
        /// Previous/current amplitude-vs-carrier stores for the first and second trace sets. Their
        /// keys ("RefCFRTraceStore" and the like) do not match the field names.
        /// </summary>
        SAListParameter<float> PreviousAmpVsCarrier;
        SAListParameter<float> CurrentAmpVsCarrier;
        SAListParameter<float> PreviousAmpVsCarrier2;
        SAListParameter<float> CurrentAmpVsCarrier2;
        SAListParameter<float> AmpvsCarrier2;
        SAListParameter<float> PhasevsCarrier2;
        SAListParameter<float> GDvsCarrier2;
        SAListParameter<float> AmpvsTime2;

        //data vectors
        SAListParameter<float> IqRawData = new SAListParameter<float>();
        /// <summary>
        /// The data vectors are created at their declaration and stand apart from m_ResultsVectors.
        /// Each is given its own key and save/recall type rather than a slot.
        /// </summary>
        SAListParameter<float> IqRef = new SAListParameter<float>();
        SAListParameter<float> IqSpecialRef = new SAListParameter<float>();
        SAListParameter<float> DataType = new SAListParameter<float>();
        SAListParameter<float> MeasFECData = new SAListParameter<float>();
        SAListParameter<float> RefFECData = new SAListParameter<float>();
        SAListParameter<float> FECDataLen = new SAListParameter<float>();
        SAListParameter<float> MeasL1Data = new SAListParameter<float>();
        SAListParameter<float> RefL1Data = new SAListParameter<float>();
        /// <summary>
        /// The only double-typed list here. Every other vector in this class holds floats.
        /// </summary>
        SAListParameter<double> MERXTime = new SAListParameter<double>();

        IIntParameter m_SymbolOffset = new IntParameter();
        IIntParameter m_SymbolInterval = new IntParameter();

        /// <summary>
        /// Sets up every scalar and signal-info parameter. It runs first from the constructor and
        /// does not depend on InitializeListParameters. It also creates the thirteen PLP list
        /// objects, which are null before this point.
        /// </summary>
        void InitializeDataObjects()
        {
            // CapturedFrames gets a key and a range but no DisplayName or default, unlike the
            // Boolean flags that follow.
            CapturedFrames.Key = "CapturedFrames";
            CapturedFrames.MinValue = 0;
            CapturedFrames.MaxValue = Int32.MaxValue;
            // The key and display name are the same string for each flag. Value is set from
            // DefaultValue, so the flag starts false instead of at whatever a new BooleanParameter
            // holds.
            L1DecodeErrFlag.Key = "L1DecodeErrFlag";
            L1DecodeErrFlag.DisplayName = "L1DecodeErrFlag";
            L1DecodeErrFlag.DefaultValue = false;
            L1DecodeErrFlag.Value = L1DecodeErrFlag.DefaultValue;
            P1CheckFlag.Key = "P1CheckFlag";
            P1CheckFlag.DisplayName = "P1CheckFlag";
            P1CheckFlag.DefaultValue = false;
            P1CheckFlag.Value = P1CheckFlag.DefaultValue;
            L1PreCRCCheckFlag.Key = "L1PreCRCCheckFlag";
            L1PreCRCCheckFlag.DisplayName = "L1PreCRCCheckFlag";
            L1PreCRCCheckFlag.DefaultValue = false;
            L1PreCRCCheckFlag.Value = L1PreCRCCheckFlag.DefaultValue;
            L1PostCRCCheckFlag.Key = "L1PostCRCCheckFlag";
            L1PostCRCCheckFlag.DisplayName = "L1PostCRCCheckFlag";
            L1PostCRCCheckFlag.DefaultValue = false;
            L1PostCRCCheckFlag.Value = L1PostCRCCheckFlag.DefaultValue;
            // Signal Info
            S1_P2Type.Key = "S1_P2Type_B";
            // Arguments are the enum value, a display string, a short name, and an integer that
            // runs 0, 1, 3, 4 here. The integer does not match the members' positions in the list,
            // so neither should be assumed from the other.
            S1_P2Type.Members.Add(new EnumMemberInfo(enumPreambleFormat.SISO, "SISO", "SISO", 0, is64Bit: true, valid: true));
            S1_P2Type.Members.Add(new EnumMemberInfo(enumPreambleFormat.MISO, "MISO", "MISO", 1, is64Bit: true, valid: true));
            S1_P2Type.Members.Add(new EnumMemberInfo(enumPreambleFormat.SISO_Lite, "SISO_Lite", "LSISo", 3, is64Bit: true, valid: true));
            S1_P2Type.Members.Add(new EnumMemberInfo(enumPreambleFormat.MISO_Lite, "MISO_Lite", "LMISo", 4, is64Bit: true, valid: true));
            // These three get only a key. No range, default or format is set here.
            S2_FFTSize.Key = "S2_FFTSize_B";
            S2_Mixed.Key = "S2_Mixed_B";
            TxInput.Key = "TxInput_B";
            // TxInput members carry integers 0, 1 and 2 in list order. The combined TS_GS entry
            // comes last.
            TxInput.Members.Add(new EnumMemberInfo(enumTxInput.TS, "TS", "TS", 0, is64Bit: true, valid: true));
            TxInput.Members.Add(new EnumMemberInfo(enumTxInput.GS, "GS", "GS", 1, is64Bit: true, valid: true));
            TxInput.Members.Add(new EnumMemberInfo(enumTxInput.TS_GS, "TS_GS", "TSGS", 2, is64Bit: true, valid: true));
            CarrMode.Key = "CarrMode_B";
            P2Type.Key = "P2Type_B";
            // P2Type uses the same enum type and the same four members, strings and integers as
            // S1_P2Type. A change to one list should be matched in the other.
            P2Type.Members.Add(new EnumMemberInfo(enumPreambleFormat.SISO, "SISO", "SISO", 0, is64Bit: true, valid: true));
            P2Type.Members.Add(new EnumMemberInfo(enumPreambleFormat.MISO, "MISO", "MISO", 1, is64Bit: true, valid: true));
            P2Type.Members.Add(new EnumMemberInfo(enumPreambleFormat.SISO_Lite, "SISO_Lite", "LSISo", 3, is64Bit: true, valid: true));
            P2Type.Members.Add(new EnumMemberInfo(enumPreambleFormat.MISO_Lite, "MISO_Lite", "LMISo", 4, is64Bit: true, valid: true));
            FFTSize.Key = "FFTSize_B";
            // FFTSize members are added in size order, but their integers run 3, 0, 2, 1, 4, 5.
            // For example, "8K" is the fourth member added yet carries 1, and "2K" is the second
            // added yet carries 0.
            FFTSize.Members.Add(new EnumMemberInfo(enumFFTSize.car_num1k, "1K", "N1K", 3, is64Bit: true, valid: true));
            FFTSize.Members.Add(new EnumMemberInfo(enumFFTSize.car_num2k, "2K", "N2K", 0, is64Bit: true, valid: true));
            FFTSize.Members.Add(new EnumMemberInfo(enumFFTSize.car_num4k, "4K", "N4K", 2, is64Bit: true, valid: true));
            FFTSize.Members.Add(new EnumMemberInfo(enumFFTSize.car_num8k, "8K", "N8K", 1, is64Bit: true, valid: true));
            FFTSize.Members.Add(new EnumMemberInfo(enumFFTSize.car_num16k, "16K", "N16K", 4, is64Bit: true, valid: true));
            FFTSize.Members.Add(new EnumMemberInfo(enumFFTSize.car_num32k, "32K", "N32K", 5, is64Bit: true, valid: true));
            Mixed.Key = "Mixed_B";
            GI.Key = "GI_B";
            // Guard-interval members carry integers 0 to 6 in the order added. The display strings
            // are fractions, and the short names use the R...BY... form.
            GI.Members.Add(new EnumMemberInfo(enumGaurdInterval.GI_4, "1/4", "R1BY4", 0, is64Bit: true, valid: true));
            GI.Members.Add(new EnumMemberInfo(enumGaurdInterval.GI_8, "1/8", "R1BY8", 1, is64Bit: true, valid: true));
            GI.Members.Add(new EnumMemberInfo(enumGaurdInterval.GI_16, "1/16", "R1BY16", 2, is64Bit: true, valid: true));
            GI.Members.Add(new EnumMemberInfo(enumGaurdInterval.GI_32, "1/32", "R1BY32", 3, is64Bit: true, valid: true));
            GI.Members.Add(new EnumMemberInfo(enumGaurdInterval.GI_128, "1/128", "R1BY128", 4, is64Bit: true, valid: true));
            GI.Members.Add(new EnumMemberInfo(enumGaurdInterval.GI_19_128, "19/128", "R19BY128", 5, is64Bit: true, valid: true));
            GI.Members.Add(new EnumMemberInfo(enumGaurdInterval.GI_19_256, "19/256", "R19BY256", 6, is64Bit: true, valid: true));
            PAPR.Key = "PAPR_B";
            // Eight PAPR members with integers 0 to 7 in order. The four L1-ACE entries have
            // display strings joined by "&".
            PAPR.Members.Add(new EnumMemberInfo(enumPAPR.OFF, "No PAPR", "OFF", 0, is64Bit: true, valid: true));
            PAPR.Members.Add(new EnumMemberInfo(enumPAPR.ACE, "ACE", "ACE", 1, is64Bit: true, valid: true));
            PAPR.Members.Add(new EnumMemberInfo(enumPAPR.TR, "TR", "TR", 2, is64Bit: true, valid: true));
            PAPR.Members.Add(new EnumMemberInfo(enumPAPR.ACE_TR, "ACE_TR", "ACETr", 3, is64Bit: true, valid: true));
            PAPR.Members.Add(new EnumMemberInfo(enumPAPR.L1ACE_P2TR, "L1-ACE & P2-TR", "L1P2TR", 4, is64Bit: true, valid: true));
            PAPR.Members.Add(new EnumMemberInfo(enumPAPR.L1ACE_ACE, "L1-ACE & ACE", "L1ACE", 5, is64Bit: true, valid: true));
            PAPR.Members.Add(new EnumMemberInfo(enumPAPR.L1ACE_TR, "L1-ACE & TR", "L1TR", 6, is64Bit: true, valid: true));
            PAPR.Members.Add(new EnumMemberInfo(enumPAPR.L1ACE_ACETR, "L1-ACE & ACE_TR", "L1AT", 7, is64Bit: true, valid: true));
            L1PostMod.Key = "L1PostMod_B";
            // L1-post modulation members carry 0 to 3 in order, from BPSK up to 64QAM.
            L1PostMod.Members.Add(new EnumMemberInfo(enumL1PostMod.BPSK, "BPSK", "BPSK", 0, is64Bit: true, valid: true));
            L1PostMod.Members.Add(new EnumMemberInfo(enumL1PostMod.QPSK, "QPSK", "QPSK", 1, is64Bit: true, valid: true));
            L1PostMod.Members.Add(new EnumMemberInfo(enumL1PostMod.QAM16, "16QAM", "QAM16", 2, is64Bit: true, valid: true));
            L1PostMod.Members.Add(new EnumMemberInfo(enumL1PostMod.QAM64, "64QAM", "QAM64", 3, is64Bit: true, valid: true));
            L1PostCodeRate.Key = "L1PostCodeRate_B";
            L1PostFEC.Key = "L1PostFEC_B";
            L1PostScrambled.Key = "L1PostScrambled_B";
            PilotPattern.Key = "PilotPattern_B";
            // Pilot-pattern integers start at 1, not 0, and run to 8, so each PPn entry carries n.
            PilotPattern.Members.Add(new EnumMemberInfo(enumPilotPattern.PP1, "PP1", "PP1", 1, is64Bit: true, valid: true));
            PilotPattern.Members.Add(new EnumMemberInfo(enumPilotPattern.PP2, "PP2", "PP2", 2, is64Bit: true, valid: true));
            PilotPattern.Members.Add(new EnumMemberInfo(enumPilotPattern.PP3, "PP3", "PP3", 3, is64Bit: true, valid: true));
            PilotPattern.Members.Add(new EnumMemberInfo(enumPilotPattern.PP4, "PP4", "PP4", 4, is64Bit: true, valid: true));
            PilotPattern.Members.Add(new EnumMemberInfo(enumPilotPattern.PP5, "PP5", "PP5", 5, is64Bit: true, valid: true));
            PilotPattern.Members.Add(new EnumMemberInfo(enumPilotPattern.PP6, "PP6", "PP6", 6, is64Bit: true, valid: true));
            PilotPattern.Members.Add(new EnumMemberInfo(enumPilotPattern.PP7, "PP7", "PP7", 7, is64Bit: true, valid: true));
            PilotPattern.Members.Add(new EnumMemberInfo(enumPilotPattern.PP8, "PP8", "PP8", 8, is64Bit: true, valid: true));
            // CellID, NetworkID and T2SystemID keys have no "_B" suffix, unlike the fields around
            // them.
            CellID.Key = "CellID";
            NetworkID.Key = "NetworkID";
            T2SystemID.Key = "T2SystemID";
            T2Frames.Key = "T2Frames_B";
            DataSymbols.Key = "DataSymbols_B";
            L1PostExt.Key = "L1PostExt_B";
            RFNum.Key = "RFNum_B";
            T2Version.Key = "T2Version_B";
            SubSlices.Key = "SubSlices_B";
            SubSliceIntvl.Key = "SubSliceIntvl_B";
            PLPNum.Key = "PLPNum_B";
            AuxNum.Key = "AuxNum_B";
            // Each PLP list is created and keyed in turn. Until this line runs the field is null,
            // and a key set on a list replaced later would not carry over.
            PLPIDV = new SAListParameter<System.Int32>();
            PLPIDV.Key = "PLPIDV_B";
            PLPTypeV = new SAListParameter<System.Int32>();
            PLPTypeV.Key = "PLPTypeV_B";
            PLPPayloadTypeV = new SAListParameter<System.Int32>();
            PLPPayloadTypeV.Key = "PLPPayloadTypeV_B";
            PLPGroupIDV = new SAListParameter<System.Int32>();
            PLPGroupIDV.Key = "PLPGroupIDV_B";
            PLPCodeRateV = new SAListParameter<System.Int32>();
            PLPCodeRateV.Key = "PLPCodeRateV_B";
            PLPModV = new SAListParameter<System.Int32>();
            PLPModV.Key = "PLPModV_B";
            PLPRotationV = new SAListParameter<System.Boolean>();
            PLPRotationV.Key = "PLPRotationV_B";
            PLPShortFECV = new SAListParameter<System.Boolean>();
            PLPShortFECV.Key = "PLPShortFECV_B";
            // The key here is "TimeILLengthV_B", not a copy of the field name TimeILLenV.
            TimeILLenV = new SAListParameter<System.Int32>();
            TimeILLenV.Key = "TimeILLengthV_B";
            TimeILTypeV = new SAListParameter<System.Int32>();
            TimeILTypeV.Key = "TimeILTypeV_B";
            PLPStartV = new SAListParameter<System.Int32>();
            PLPStartV.Key = "PLPStartV_B";
            PLPNumBlocksV = new SAListParameter<System.Int32>();
            PLPNumBlocksV.Key = "PLPNumBlocksV_B";
            // PLPStaticFlagV, NP2 and L1PostSize keys have no "_B" suffix.
            PLPStaticFlagV = new SAListParameter<System.Int32>();
            PLPStaticFlagV.Key = "PLPStaticFlagV";
            NP2.Key = "NP2";
            L1PostSize.Key = "L1PostSize";
            // "{0:F4}" gives four decimals, so 1.23456 shows as "1.2346". The "us" suffix is added
            // to the formatted text, not to the stored value.
            TrigDelay.FormatString = "{0:F4}";
            TrigDelay.Key = "TrigDelay";
            TrigDelay.FormattedValueSuffix = "us";
            // From here on the result doubles get ParameterSaveRecallTypes.System. The signal-info
            // parameters above are not given a save/recall type in this method.
            TrigDelay.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            TrigDelayNAvg.FormatString = "{0:F4}";
            TrigDelayNAvg.Key = "TrigDelayNAvg";
            TrigDelayNAvg.FormattedValueSuffix = "us";
            TrigDelayNAvg.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            // Two decimals with a "dBm" suffix, so -23.456 shows as "-23.46". NanAllowed lets the
            // value hold NaN.
            ChannelPower.FormatString = "{0:F2}";
            ChannelPower.Key = "ChannelPower";
            ChannelPower.FormattedValueSuffix = "dBm";
            ChannelPower.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            ChannelPower.NanAllowed = true;
            ChannelPowerNAvg.FormatString = "{0:F2}";
            ChannelPowerNAvg.Key = "ChannelPowerNAvg";
            ChannelPowerNAvg.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            ChannelPowerNAvg.NanAllowed = true;
            // MER and its NAvg, peak and position siblings follow one pattern: key, "{0:F2}",
            // System save/recall, and NanAllowed on the double-valued ones only.
            MER.FormatString = "{0:F2}";
            MER.Key = "MER";
            MER.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            MER.NanAllowed = true;
            MERNAvg.FormatString = "{0:F2}";
            MERNAvg.Key = "MERNAvg";
            MERNAvg.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            MERNAvg.NanAllowed = true;
            MERpk.FormatString = "{0:F2}";
            MERpk.Key = "MERpk";
            MERpk.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            MERpk.NanAllowed = true;
            // "{0:D}" formats the integer with no decimals, so 417 shows as "417".
            MERpkPos.FormatString = "{0:D}";
            MERpkPos.Key = "MERpkPos";
            MERpkPos.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            EVM.FormatString = "{0:F2}";
            EVM.Key = "EVM";
            EVM.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            EVM.NanAllowed = true;
            EVMNAvg.FormatString = "{0:F2}";
            EVMNAvg.Key = "EVMNAvg";
            EVMNAvg.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            EVMNAvg.NanAllowed = true;
            EVMpk.FormatString = "{0:F2}";
            EVMpk.Key = "EVMpk";
            EVMpk.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            EVMpk.NanAllowed = true;
            EVMpkPos.FormatString = "{0:D}";
            EVMpkPos.Key = "EVMpkPos";
            EVMpkPos.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            // Magnitude-error parameters use the same two-decimal, NaN-allowed setup as MER and
            // EVM, with no unit suffix.
            MagErr.FormatString = "{0:F2}";
            MagErr.Key = "MagErr";
            MagErr.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            MagErr.NanAllowed = true;
            MagErrNAvg.FormatString = "{0:F2}";
            MagErrNAvg.Key = "MagErrNAvg";
            MagErrNAvg.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            MagErrNAvg.NanAllowed = true;
            MagErrPk.FormatString = "{0:F2}";
            MagErrPk.Key = "MagErrPk";
            MagErrPk.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            MagErrPk.NanAllowed = true;
            MagErrPkPos.FormatString = "{0:D}";
            MagErrPkPos.Key = "MagErrPkPos";
            MagErrPkPos.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            PErr.FormatString = "{0:F2}";
            PErr.Key = "PErr";
            PErr.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            PErr.NanAllowed = true;
            PErrNAvg.FormatString = "{0:F2}";
            PErrNAvg.Key = "PErrNAvg";
            PErrNAvg.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            PErrNAvg.NanAllowed = true;
            PErrPk.FormatString = "{0:F2}";
            PErrPk.Key = "PErrPk";
            PErrPk.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            PErrPk.NanAllowed = true;
            PErrPkPos.FormatString = "{0:D}";
            PErrPkPos.Key = "PErrPkPos";
            PErrPkPos.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            // Frequency error keeps four decimals with an "Hz" suffix, so 12.3 shows as "12.3000".
            FrequencyError.FormatString = "{0:F4}";
            FrequencyError.Key = "FrequencyError";
            FrequencyError.FormattedValueSuffix = "Hz";
            FrequencyError.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            FrequencyError.NanAllowed = true;
            FrequencyErrorNAvg.FormatString = "{0:F4}";
            FrequencyErrorNAvg.Key = "FrequencyErrorNAvg";
            FrequencyErrorNAvg.FormattedValueSuffix = "Hz";
            FrequencyErrorNAvg.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            FrequencyErrorNAvg.NanAllowed = true;
            // The quadrature error NAvg pair uses degrees with four decimals.
            QE.FormatString = "{0:F4}";
            QE.Key = "QE";
            QE.FormattedValueSuffix = "deg";
            QE.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            QE.NanAllowed = true;
            QENAvg.FormatString = "{0:F4}";
            QENAvg.Key = "QENAvg";
            QENAvg.FormattedValueSuffix = "deg";
            QENAvg.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            QENAvg.NanAllowed = true;
            // AI is given twice: as a percentage (AI, AINAvg) and in decibels (AIdB, AIdBNAvg).
            // Each form has its own parameters and suffix.
            AI.FormatString = "{0:F4}";
            AI.Key = "AI";
            AI.FormattedValueSuffix = "%";
            AI.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            AI.NanAllowed = true;
            AINAvg.FormatString = "{0:F4}";
            AINAvg.Key = "AINAvg";
            AINAvg.FormattedValueSuffix = "%";
            AINAvg.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            AINAvg.NanAllowed = true;
            AIdB.FormatString = "{0:F4}";
            AIdB.Key = "AIdB";
            AIdB.FormattedValueSuffix = "dB";
            AIdB.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            AIdB.NanAllowed = true;
            AIdBNAvg.FormatString = "{0:F4}";
            AIdBNAvg.Key = "AIdBNAvg";
            AIdBNAvg.FormattedValueSuffix = "dB";
            AIdBNAvg.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            AIdBNAvg.NanAllowed = true;
            // "{0:E4}" uses .NET exponent format, so 0.0000123 shows as "1.2300E-005". Neither
            // TimingSkew nor TimingSkewNAvg is given NanAllowed here.
            TimingSkew.FormatString = "{0:E4}";
            TimingSkew.Key = "TimingSkew";
            TimingSkew.FormattedValueSuffix = "us";
            TimingSkew.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            TimingSkewNAvg.FormatString = "{0:E4}";
            TimingSkewNAvg.Key = "TimingSkewNAvg";
            TimingSkewNAvg.FormattedValueSuffix = "us";
            TimingSkewNAvg.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            // ClockErr and ClockErrNAvg are formatted with two decimals and "Hz", and get no
            // NanAllowed setting.
            ClockErr.FormatString = "{0:F2}";
            ClockErr.Key = "ClockErr";
            ClockErr.FormattedValueSuffix = "Hz";
            ClockErr.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            ClockErrNAvg.FormatString = "{0:F2}";
            ClockErrNAvg.Key = "ClockErrNAvg";
            ClockErrNAvg.FormattedValueSuffix = "Hz";
            ClockErrNAvg.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            // The peak-to-peak keys end in "VsFreq", so the key differs from the field name
            // pkToPkAmptd.
            pkToPkAmptd.FormatString = "{0:F2}";
            pkToPkAmptd.Key = "PkToPkAmptdVsFreq";
            pkToPkAmptd.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            pkToPkAmptd.NanAllowed = true;
            pkToPkPhase.FormatString = "{0:F2}";
            pkToPkPhase.Key = "PkToPkPhaseVsFreq";
            pkToPkPhase.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            pkToPkPhase.NanAllowed = true;
            pkToPkGroupDelay.FormatString = "{0:F2}";
            pkToPkGroupDelay.Key = "PkToPkGroupDelayVsFreq";
            pkToPkGroupDelay.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            pkToPkGroupDelay.NanAllowed = true;
            // Second-set peak-to-peak keys add a trailing "2" and otherwise mirror the first set
            // exactly.
            pkToPkAmptd2.FormatString = "{0:F2}";
            pkToPkAmptd2.Key = "PkToPkAmptdVsFreq2";
            pkToPkAmptd2.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            pkToPkAmptd2.NanAllowed = true;
            pkToPkPhase2.FormatString = "{0:F2}";
            pkToPkPhase2.Key = "PkToPkPhaseVsFreq2";
            pkToPkPhase2.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            pkToPkPhase2.NanAllowed = true;
            pkToPkGroupDelay2.FormatString = "{0:F2}";
            pkToPkGroupDelay2.Key = "PkToPkGroupDelayVsFreq2";
            pkToPkGroupDelay2.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            pkToPkGroupDelay2.NanAllowed = true;
            // Per-symbol-class MER values all use two decimals and allow NaN, so a class with
            // nothing to report can hold NaN instead of a number.
            DataMER.FormatString = "{0:F2}";
            DataMER.Key = "DataMER";
            DataMER.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            DataMER.NanAllowed = true;
            DataMERNAvg.FormatString = "{0:F2}";
            DataMERNAvg.Key = "DataMERNAvg";
            DataMERNAvg.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            DataMERNAvg.NanAllowed = true;
            L1PreMER.FormatString = "{0:F2}";
            L1PreMER.Key = "L1PreMER";
            L1PreMER.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            L1PreMER.NanAllowed = true;
            L1PreMERNAvg.FormatString = "{0:F2}";
            L1PreMERNAvg.Key = "L1PreMERNAvg";
            L1PreMERNAvg.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            L1PreMERNAvg.NanAllowed = true;
            L1PostMER.FormatString = "{0:F2}";
            L1PostMER.Key = "L1PostMER";
            L1PostMER.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            L1PostMER.NanAllowed = true;
            L1PostMERNAvg.FormatString = "{0:F2}";
            L1PostMERNAvg.Key = "L1PostMERNAvg";
            L1PostMERNAvg.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            L1PostMERNAvg.NanAllowed = true;
            P2PilotMER.FormatString = "{0:F2}";
            P2PilotMER.Key = "P2PilotMER";
            P2PilotMER.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            P2PilotMER.NanAllowed = true;
            P2PilotMERNAvg.FormatString = "{0:F2}";
            P2PilotMERNAvg.Key = "P2PilotMERNAvg";
            P2PilotMERNAvg.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            P2PilotMERNAvg.NanAllowed = true;
            CPMER.FormatString = "{0:F2}";
            CPMER.Key = "CPMER";
            CPMER.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            CPMER.NanAllowed = true;
            CPMERNAvg.FormatString = "{0:F2}";
            CPMERNAvg.Key = "CPMERNAvg";
            CPMERNAvg.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            CPMERNAvg.NanAllowed = true;
            SPMER.FormatString = "{0:F2}";
            SPMER.Key = "SPMER";
            SPMER.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            SPMER.NanAllowed = true;
            SPMERNAvg.FormatString = "{0:F2}";
            SPMERNAvg.Key = "SPMERNAvg";
            SPMERNAvg.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            SPMERNAvg.NanAllowed = true;
            FCPMER.FormatString = "{0:F2}";
            FCPMER.Key = "FCPMER";
            FCPMER.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            FCPMER.NanAllowed = true;
            FCPMERNAvg.FormatString = "{0:F2}";
            FCPMERNAvg.Key = "FCPMERNAvg";
            FCPMERNAvg.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            FCPMERNAvg.NanAllowed = true;
            // The EVM per-symbol-class block mirrors the MER block field for field, using "EVM" in
            // place of "MER" in each key.
            DataEVM.FormatString = "{0:F2}";
            DataEVM.Key = "DataEVM";
            DataEVM.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            DataEVM.NanAllowed = true;
            DataEVMNAvg.FormatString = "{0:F2}";
            DataEVMNAvg.Key = "DataEVMNAvg";
            DataEVMNAvg.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            DataEVMNAvg.NanAllowed = true;
            L1PreEVM.FormatString = "{0:F2}";
            L1PreEVM.Key = "L1PreEVM";
            L1PreEVM.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            L1PreEVM.NanAllowed = true;
            L1PreEVMNAvg.FormatString = "{0:F2}";
            L1PreEVMNAvg.Key = "L1PreEVMNAvg";
            L1PreEVMNAvg.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            L1PreEVMNAvg.NanAllowed = true;
            L1PostEVM.FormatString = "{0:F2}";
            L1PostEVM.Key = "L1PostEVM";
            L1PostEVM.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            L1PostEVM.NanAllowed = true;
            L1PostEVMNAvg.FormatString = "{0:F2}";
            L1PostEVMNAvg.Key = "L1PostEVMNAvg";
            L1PostEVMNAvg.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            L1PostEVMNAvg.NanAllowed = true;
            P2PilotEVM.FormatString = "{0:F2}";
            P2PilotEVM.Key = "P2PilotEVM";
            P2PilotEVM.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            P2PilotEVM.NanAllowed = true;
            P2PilotEVMNAvg.FormatString = "{0:F2}";
            P2PilotEVMNAvg.Key = "P2PilotEVMNAvg";
            P2PilotEVMNAvg.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            P2PilotEVMNAvg.NanAllowed = true;
            CPEVM.FormatString = "{0:F2}";
            CPEVM.Key = "CPEVM";
            CPEVM.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            CPEVM.NanAllowed = true;
            CPEVMNAvg.FormatString = "{0:F2}";
            CPEVMNAvg.Key = "CPEVMNAvg";
            CPEVMNAvg.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            CPEVMNAvg.NanAllowed = true;
            SPEVM.FormatString = "{0:F2}";
            SPEVM.Key = "SPEVM";
            SPEVM.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            SPEVM.NanAllowed = true;
            SPEVMNAvg.FormatString = "{0:F2}";
            SPEVMNAvg.Key = "SPEVMNAvg";
            SPEVMNAvg.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            SPEVMNAvg.NanAllowed = true;
            FCPEVM.FormatString = "{0:F2}";
            FCPEVM.Key = "FCPEVM";
            FCPEVM.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            FCPEVM.NanAllowed = true;
            FCPEVMNAvg.FormatString = "{0:F2}";
            FCPEVMNAvg.Key = "FCPEVMNAvg";
            FCPEVMNAvg.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            FCPEVMNAvg.NanAllowed = true;
            // FormattedValueSuffix is set to an empty string, so the formatted text carries no
            // unit.
            AvgLDPCIterNum.FormatString = "{0:F4}";
            AvgLDPCIterNum.Key = "AvgLDPCIterNum";
            AvgLDPCIterNum.FormattedValueSuffix = "";
            AvgLDPCIterNum.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            AvgLDPCIterNum.NanAllowed = true;
            CurrLDPCIterNum.FormatString = "{0:F4}";
            CurrLDPCIterNum.Key = "CurrLDPCIterNum";
            CurrLDPCIterNum.FormattedValueSuffix = "";
            CurrLDPCIterNum.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            CurrLDPCIterNum.NanAllowed = true;
            MaxLDPCIterNum.FormatString = "{0:F4}";
            MaxLDPCIterNum.Key = "MaxLDPCIterNum";
            MaxLDPCIterNum.FormattedValueSuffix = "";
            MaxLDPCIterNum.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            MaxLDPCIterNum.NanAllowed = true;
            MinLDPCIterNum.FormatString = "{0:F4}";
            MinLDPCIterNum.Key = "MinLDPCIterNum";
            MinLDPCIterNum.FormattedValueSuffix = "";
            MinLDPCIterNum.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            MinLDPCIterNum.NanAllowed = true;
            L1PreCurrLDPCIterNum.FormatString = "{0:F4}";
            L1PreCurrLDPCIterNum.Key = "L1PreCurrLDPCIterNum";
            L1PreCurrLDPCIterNum.FormattedValueSuffix = "";
            L1PreCurrLDPCIterNum.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            L1PreCurrLDPCIterNum.NanAllowed = true;
            L1PostCurrLDPCIterNum.FormatString = "{0:F4}";
            L1PostCurrLDPCIterNum.Key = "L1PostCurrLDPCIterNum";
            L1PostCurrLDPCIterNum.FormattedValueSuffix = "";
            L1PostCurrLDPCIterNum.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            L1PostCurrLDPCIterNum.NanAllowed = true;
            // "{0:E2}" prints counts in exponent form, so 1234567 shows as "1.23E+006". Counts and
            // rates share this format.
            ErrBitsBeforeLDPC.FormatString = "{0:E2}";
            ErrBitsBeforeLDPC.Key = "ErrBitsBeforeLDPC";
            ErrBitsBeforeLDPC.FormattedValueSuffix = "";
            ErrBitsBeforeLDPC.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            ErrBitsBeforeLDPC.NanAllowed = true;
            InfoBitsBeforeLDPC.FormatString = "{0:E2}";
            InfoBitsBeforeLDPC.Key = "InfoBitsBeforeLDPC";
            InfoBitsBeforeLDPC.FormattedValueSuffix = "";
            InfoBitsBeforeLDPC.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            InfoBitsBeforeLDPC.NanAllowed = true;
            // BERBeforeLDPC ends the pre-LDPC triplet. Each triplet is configured identically
            // apart from its key.
            BERBeforeLDPC.FormatString = "{0:E2}";
            BERBeforeLDPC.Key = "BERBeforeLDPC";
            BERBeforeLDPC.FormattedValueSuffix = "";
            BERBeforeLDPC.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            BERBeforeLDPC.NanAllowed = true;
            ErrBitsBeforeBCH.FormatString = "{0:E2}";
            ErrBitsBeforeBCH.Key = "ErrBitsBeforeBCH";
            ErrBitsBeforeBCH.FormattedValueSuffix = "";
            ErrBitsBeforeBCH.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            ErrBitsBeforeBCH.NanAllowed = true;
            InfoBitsBeforeBCH.FormatString = "{0:E2}";
            InfoBitsBeforeBCH.Key = "InfoBitsBeforeBCH";
            InfoBitsBeforeBCH.FormattedValueSuffix = "";
            InfoBitsBeforeBCH.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            InfoBitsBeforeBCH.NanAllowed = true;
            BERBeforeBCH.FormatString = "{0:E2}";
            BERBeforeBCH.Key = "BERBeforeBCH";
            BERBeforeBCH.FormattedValueSuffix = "";
            BERBeforeBCH.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            BERBeforeBCH.NanAllowed = true;
            ErrBitsAfterBCH.FormatString = "{0:E2}";
            ErrBitsAfterBCH.Key = "ErrBitsAfterBCH";
            ErrBitsAfterBCH.FormattedValueSuffix = "";
            ErrBitsAfterBCH.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            ErrBitsAfterBCH.NanAllowed = true;
            InfoBitsAfterBCH.FormatString = "{0:E2}";
            InfoBitsAfterBCH.Key = "InfoBitsAfterBCH";
            InfoBitsAfterBCH.FormattedValueSuffix = "";
            InfoBitsAfterBCH.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            InfoBitsAfterBCH.NanAllowed = true;
            BERAfterBCH.FormatString = "{0:E2}";
            BERAfterBCH.Key = "BERAfterBCH";
            BERAfterBCH.FormattedValueSuffix = "";
            BERAfterBCH.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            BERAfterBCH.NanAllowed = true;
            ErrPackets.FormatString = "{0:E2}";
            ErrPackets.Key = "ErrPackets";
            ErrPackets.FormattedValueSuffix = "";
            ErrPackets.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            ErrPackets.NanAllowed = true;
            InfoPackets.FormatString = "{0:E2}";
            InfoPackets.Key = "InfoPackets";
            InfoPackets.FormattedValueSuffix = "";
            InfoPackets.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            InfoPackets.NanAllowed = true;
            // PacketErrRate is the last parameter configured in this method. It closes the packet
            // triplet with the same exponent format.
            PacketErrRate.FormatString = "{0:E2}";
            PacketErrRate.Key = "PacketErrRate";
            PacketErrRate.FormattedValueSuffix = "";
            PacketErrRate.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            PacketErrRate.NanAllowed = true;
        }

        /// <summary>
        /// Builds the two 31-slot list arrays and binds the vector-result fields to slots of
        /// m_ResultsVectors. It runs second from the constructor and uses only fields that exist
        /// before it runs.
        /// </summary>
        void InitializeListParameters()
        {
            // Both DefaultValue and Value are set to false, so the results-updated flag starts
            // false.
            m_IsResultsUpdated.Key = "IsResultsUpdated";
            m_IsResultsUpdated.DefaultValue = false;
            m_IsResultsUpdated.Value = false;

            // Size 31 gives slots 0 to 30. The vector fields below use slots 2 to 30, so a binding
            // to index 31 or higher would be out of range unless Size grows first.
            m_ResultsVectors = new SAListParameterArray<float>();
            m_ResultsVectors.Key = "MeasReadFetch";
            m_ResultsVectors.Size = 31;
            m_ResultsVectors.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;

            // The key is a free-form string with spaces and slashes, unlike the other keys in this
            // class.
            m_InvalidResults = new SAListParameterArray<float>();
            m_InvalidResults.Key = "MEAS/READ/FETC Invalid Results";
            m_InvalidResults.Size = 31;
            m_InvalidResults.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;

            // A one-element list whose single entry is NaN. Each slot of m_InvalidResults is
            // assigned this one value.
            SAListValue<float> NanListValue = new SAListValue<float>(new float[] { Single.NaN });

            // Slots 0 to 30 are assigned one by one, matching Size. If Size changes, this run of
            // assignments has to change with it.
            m_InvalidResults[0].Value = NanListValue;
            m_InvalidResults[1].Value = NanListValue;
            m_InvalidResults[2].Value = NanListValue;
            m_InvalidResults[3].Value = NanListValue;
            m_InvalidResults[4].Value = NanListValue;
            m_InvalidResults[5].Value = NanListValue;
            m_InvalidResults[6].Value = NanListValue;
            m_InvalidResults[7].Value = NanListValue;
            m_InvalidResults[8].Value = NanListValue;
            m_InvalidResults[9].Value = NanListValue;
            m_InvalidResults[10].Value = NanListValue;
            m_InvalidResults[11].Value = NanListValue;
            m_InvalidResults[12].Value = NanListValue;
            m_InvalidResults[13].Value = NanListValue;
            m_InvalidResults[14].Value = NanListValue;
            m_InvalidResults[15].Value = NanListValue;
            m_InvalidResults[16].Value = NanListValue;
            m_InvalidResults[17].Value = NanListValue;
            m_InvalidResults[18].Value = NanListValue;
            m_InvalidResults[19].Value = NanListValue;
            m_InvalidResults[20].Value = NanListValue;
            m_InvalidResults[21].Value = NanListValue;
            m_InvalidResults[22].Value = NanListValue;
            m_InvalidResults[23].Value = NanListValue;
            m_InvalidResults[24].Value = NanListValue;
            m_InvalidResults[25].Value = NanListValue;
            m_InvalidResults[26].Value = NanListValue;
            m_InvalidResults[27].Value = NanListValue;
            m_InvalidResults[28].Value = NanListValue;
            m_InvalidResults[29].Value = NanListValue;
            m_InvalidResults[30].Value = NanListValue;
            // IqRawData is a standalone list with its own key, not a slot of m_ResultsVectors.
            IqRawData.Key = "IqRawData";
            IqRawData.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;

            // IqMeas refers to slot 2 itself. Setting Key here renames that slot inside
            // m_ResultsVectors, so the slot and the field share one key.
            IqMeas = m_ResultsVectors[2];
            IqMeas.Key = "IqMeas";

            // These data vectors get keys and System save/recall but are not bound to any array
            // slot.
            IqRef.Key = "IqRef";
            IqRef.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            IqSpecialRef.Key = "IqSpecialRef";
            IqSpecialRef.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            DataType.Key = "DataType";
            DataType.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            MeasFECData.Key = "MeasFECData";
            MeasFECData.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            RefFECData.Key = "RefFECData";
            RefFECData.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            FECDataLen.Key = "FECDataLen";
            FECDataLen.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            MeasL1Data.Key = "MeasL1Data";
            MeasL1Data.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            RefL1Data.Key = "RefL1Data";
            RefL1Data.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;

            // Slots 3 to 9 hold the per-carrier and per-time traces. MER comes before EVM in slot
            // order even though EVMvsCarrier is declared first.
            MERvsCarrier = m_ResultsVectors[3];
            MERvsCarrier.Key = "MERvsCarrier";
            EVMvsCarrier = m_ResultsVectors[4];
            EVMvsCarrier.Key = "EVMvsCarrier";
            AmpvsCarrier = m_ResultsVectors[5];
            AmpvsCarrier.Key = "AmpvsCarrier";
            PhasevsCarrier = m_ResultsVectors[6];
            PhasevsCarrier.Key = "PhasevsCarrier";
            GDvsCarrier = m_ResultsVectors[7];
            GDvsCarrier.Key = "GDvsCarrier";
            AmpvsTime = m_ResultsVectors[8];
            AmpvsTime.Key = "AmpvsTime";
            MERvsTime = m_ResultsVectors[9];
            MERvsTime.Key = "MERvsTime";
            // MERXTime is a standalone double list, set up between the slot bindings but not bound
            // to a slot.
            MERXTime.Key = "MERXTime";
            MERXTime.SaveRecallType = BriroDor.Application.ParameterSaveRecallTypes.System;
            // Slots 10 to 13 hold the per-data EVM, MER, magnitude-error and phase-error vectors,
            // in that order.
            DataEVMV = m_ResultsVectors[10];
            DataEVMV.Key = "DataEVMV";
            DataMERV = m_ResultsVectors[11];
            DataMERV.Key = "DataMERV";
            DataMagEV = m_ResultsVectors[12];
            DataMagEV.Key = "DataMagEV";
            DataPEV = m_ResultsVectors[13];
            DataPEV.Key = "DataPEV";
            // Slots 14 to 17 hold the peak versions. Their keys use "DataPeak...", while the field
            // names start with "PeakData...".
            PeakDataEVMV = m_ResultsVectors[14];
            PeakDataEVMV.Key = "DataPeakEVMV";
            PeakDataMERV = m_ResultsVectors[15];
            PeakDataMERV.Key = "DataPeakMERV";
            PeakDataMagEV = m_ResultsVectors[16];
            PeakDataMagEV.Key = "DataPeakMagEV";
            PeakDataPEV = m_ResultsVectors[17];
            PeakDataPEV.Key = "DataPeakPEV";
            // Slots 18 to 20 hold the accumulated MER, accumulated peak MER and accumulated count
            // vectors.
            DataMERV_Accumulated = m_ResultsVectors[18];
            DataMERV_Accumulated.Key = "DataMERV_Accumulated";
            PeakDataMERV_Accumulated = m_ResultsVectors[19];
            PeakDataMERV_Accumulated.Key = "DataPeakMERV_Accumulated";
            MERCountV_Accumulated = m_ResultsVectors[20];
            MERCountV_Accumulated.Key = "MERCountV_Accumulated";
            // Slots 21 and 22 hold the L1 bit vectors. Their keys drop the "_remote" that ends the
            // field names.
            L1PreOriginalBits_remote = m_ResultsVectors[21];
            L1PreOriginalBits_remote.Key = "L1PreOriginalBits";
            L1PostOriginalBits_remote = m_ResultsVectors[22];
            L1PostOriginalBits_remote.Key = "L1PostOriginalBits";
            // Slots 23 to 26 alternate reference and current stores for the two trace sets. The
            // keys follow the "...CFRTrace...Store" form, not the field names.
            PreviousAmpVsCarrier = m_ResultsVectors[23];
            PreviousAmpVsCarrier.Key = "RefCFRTraceStore";
            CurrentAmpVsCarrier = m_ResultsVectors[24];
            CurrentAmpVsCarrier.Key = "CurrentCFRTraceStore";
            PreviousAmpVsCarrier2 = m_ResultsVectors[25];
            PreviousAmpVsCarrier2.Key = "RefCFRTrace2Store";
            CurrentAmpVsCarrier2 = m_ResultsVectors[26];
            CurrentAmpVsCarrier2.Key = "CurrentCFRTrace2Store";
            // Slots 27 to 30 hold the second-set amplitude, phase, group-delay and
            // amplitude-vs-time traces.
            AmpvsCarrier2 = m_ResultsVectors[27];
            AmpvsCarrier2.Key = "AmpvsCarrier2";
            PhasevsCarrier2 = m_ResultsVectors[28];
            PhasevsCarrier2.Key = "PhasevsCarrier2";
            GDvsCarrier2 = m_ResultsVectors[29];
            GDvsCarrier2.Key = "GDvsCarrier2";
            // AmpvsTime2 takes slot 30, the last index that Size 31 allows.
            AmpvsTime2 = m_ResultsVectors[30];
            AmpvsTime2.Key = "AmpvsTime2";
        }
    }
}
