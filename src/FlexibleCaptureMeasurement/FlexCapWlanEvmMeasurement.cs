/*
 * Copies the EVM measurement's settings from its data dictionary (m_Dict) onto a WLAN EVM MAC
 * interface, ready for the MAC side to run the analysis. The constructor keeps a typed reference
 * to that interface. Initialize caches three limit-array parameters that SetupToMac later pushes
 * to the MAC, so Initialize must run first. SetupToMac chooses one path by radio standard. An OFDM
 * path sets the advanced OFDM and 11ax options and builds flattened per-RU and per-user vectors; a
 * DSSS path is taken for 802.11b. Both paths then set the same pass/fail limits, including
 * spectral flatness limits read from another measurement's dictionary.
 */
using BriroDor.InstInterfaces;
using BriroDor.LogicalLicenseInterfaces;
using BriroDor.Measurements.WlanEvm;
using BriroDor.Measurements.WLANMeasUtil;
using BriroDor.MAC;
using BriroDor.MAC.Sequencer;
using BriroDor.Types;
using Keysight.SA.Data;
using System;
using DescrType = Keysight.SA.Data.WlanModAccuracyBebopHandler.DescrType;
using MeasFilterType = Keysight.SA.Data.WlanModAccuracyBebopHandler.MeasFilterType;
using RefFilterType = Keysight.SA.Data.WlanModAccuracyBebopHandler.RefFilterType;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// EVM flavour of the leased flexible-capture measurements: it only maps stored parameter
    /// values onto WLANEVMInterface properties and keeps no results of its own.
    /// </summary>
    internal class FlexCapWlanEvmMeasurement : FlexCapLeasedMeasurementBase
    {
        #region Member variables

        // wlan interface
        private WLANEVMInterface m_wlanInterface;

        // SKU related MaxPowerofMcs7 limit values
        private IRelativeAmplitudeParameterArray m_LimitAxCommonRmsEvmArray;
        /// <summary>
        /// Like the field above, this is filled by Initialize and read at the end of SetupToMac,
        /// where its values are handed to the MAC through
        /// FlexCapCommonFunctions.SetParameterArrayToMac.
        /// </summary>
        private IRelativeAmplitudeParameterArray m_LimitAxTriggerBasedRmsEvmArray;
        private IRelativeAmplitudeParameterArray m_LimitAxTriggerBasedMcs7RmsEvmArray;

        #endregion Member variables

        #region Constructor

        /// <summary>
        /// Registers under the measurement name "EVM" with the base class and keeps the interface
        /// for SetupToMac.
        /// </summary>
        public FlexCapWlanEvmMeasurement(MeasInterfaceBase macInterface)
            : base("EVM", macInterface)
        {
            // The cast throws InvalidCastException if macInterface is of any other type. A null
            // argument is stored as null, and SetupToMac then fails on its first property write.
            m_wlanInterface = (WLANEVMInterface)macInterface;
        }

        #endregion Constructor

        #region Public/Protected Methods

        #region Overriding MeasureCommon2 Methods

        #region Mode Specific Parameter methods : OnInitialize, OnDeInitialize, OnPreLoad, OnPostApply, OnRangeChanged

        /// <summary>
        /// Looks up each limit array by its NameStrings key in m_Dict and casts it to
        /// IRelativeAmplitudeParameterArray. A parameter stored under one of these keys with
        /// another type makes the cast throw. The cached references are what SetupToMac copies to
        /// the MAC.
        /// </summary>
        protected override void Initialize()
        {
            m_LimitAxCommonRmsEvmArray = (IRelativeAmplitudeParameterArray)DDUtil.NullCheck(m_Dict, NameStrings.LimitAxCommonRmsEvmArray);
            m_LimitAxTriggerBasedRmsEvmArray = (IRelativeAmplitudeParameterArray)DDUtil.NullCheck(m_Dict, NameStrings.LimitAxTriggerBasedRmsEvmArray);
            m_LimitAxTriggerBasedMcs7RmsEvmArray = (IRelativeAmplitudeParameterArray)DDUtil.NullCheck(m_Dict, NameStrings.LimitAxTriggerBasedMcs7RmsEvmArray);
        }

        #endregion Mode Specific Parameter methods : OnInitialize, OnDeInitialize, OnPreLoad, OnPostApply, OnRangeChanged

        #region Interface with MAC methods

        /// <summary>
        /// Reads every value fresh from m_Dict on each call and writes it to m_wlanInterface, so
        /// the MAC sees the dictionary's current state. Most enum settings are passed as their
        /// integer values, and doubles are narrowed to float wherever the interface property is
        /// float.
        /// </summary>
        public override void SetupToMac()
        {
            // Frame Info
            var modFormat = (ModFormatType)DDUtil.ExtractEnumVal(m_Dict, NameStrings.ModFormat);

            // The radio standard is read by a literal key rather than a NameStrings constant. It
            // is written first because the branch below depends on it.
            m_wlanInterface.RadioStandard = (WLANRadioStandard)DDUtil.ExtractEnumVal(m_Dict, "WLANRadioStd");

            // Every standard except 802.11b takes the OFDM path, 11ax included; 802.11b takes the
            // DSSS path in the else branch.
            if (m_wlanInterface.RadioStandard != WLANRadioStandard.WLAN_RADIO_STANDARD_80211B) //Only for other RS other than "802.11b-direct".
            {
                // Advanced OFDM options
                m_wlanInterface.OFDMResultLengthAuto = DDUtil.ExtractBoolVal(m_Dict, NameStrings.ResultLengthInAuto);
                m_wlanInterface.OFDMMaximumResultLength = DDUtil.ExtractIntVal(m_Dict, NameStrings.MaxResultLength);
                m_wlanInterface.OFDMResLenIn = DDUtil.ExtractIntVal(m_Dict, NameStrings.ResultLengthIn);
                m_wlanInterface.OFDMMeasOffset = DDUtil.ExtractIntVal(m_Dict, NameStrings.MeasOffset);
                m_wlanInterface.OFDMFFTLength = DDUtil.ExtractIntVal(m_Dict, NameStrings.FFTLength);
                m_wlanInterface.OFDMFromHTSIG = DDUtil.ExtractBoolVal(m_Dict, NameStrings.FromHtSig);
                // The guard interval is stored as a double but the interface takes a float, so
                // some precision is lost here.
                m_wlanInterface.OFDMGuardIntervalLength = (float)DDUtil.ExtractDoubleVal(m_Dict, NameStrings.GuardIntervalDouble);
                m_wlanInterface.OFDMGuardIntervalSel = (int)DDUtil.ExtractEnumVal(m_Dict, NameStrings.GuardIntervalSel);
                m_wlanInterface.OFDMMeasInterval = DDUtil.ExtractIntVal(m_Dict, NameStrings.MeasInterval);
                m_wlanInterface.CarrIQEst = DDUtil.ExtractBoolVal(m_Dict, NameStrings.CarrIQEstimation);

                // Data Signal Manual
                switch (modFormat)
                {
                    // Maps the format onto three interface fields. Auto selects auto detection
                    // (Sel 0). The manual formats use Sel 1, with FmtIn counting up from BPSK = 0
                    // to QAM1024 = 5; for example, QAM64 gives Auto false, FmtIn 3, Sel 1. SIG
                    // uses Sel 2 with Auto left true.
                    case ModFormatType.AUTO:
                        m_wlanInterface.OFDMDataModAuto = true;
                        m_wlanInterface.OFDMDataModFmtIn = 0;
                        m_wlanInterface.OFDMDataModFmtSel = 0;
                        break;
                    case ModFormatType.BPSK:
                        m_wlanInterface.OFDMDataModAuto = false;
                        m_wlanInterface.OFDMDataModFmtIn = 0;
                        m_wlanInterface.OFDMDataModFmtSel = 1;
                        break;
                    case ModFormatType.QPSK:
                        m_wlanInterface.OFDMDataModAuto = false;
                        m_wlanInterface.OFDMDataModFmtIn = 1;
                        m_wlanInterface.OFDMDataModFmtSel = 1;
                        break;
                    case ModFormatType.QAM16:
                        m_wlanInterface.OFDMDataModAuto = false;
                        m_wlanInterface.OFDMDataModFmtIn = 2;
                        m_wlanInterface.OFDMDataModFmtSel = 1;
                        break;
                    case ModFormatType.QAM64:
                        m_wlanInterface.OFDMDataModAuto = false;
                        m_wlanInterface.OFDMDataModFmtIn = 3;
                        m_wlanInterface.OFDMDataModFmtSel = 1;
                        break;
                    case ModFormatType.QAM256:
                        m_wlanInterface.OFDMDataModAuto = false;
                        m_wlanInterface.OFDMDataModFmtIn = 4;
                        m_wlanInterface.OFDMDataModFmtSel = 1;
                        break;
                    case ModFormatType.QAM1024:
                        m_wlanInterface.OFDMDataModAuto = false;
                        m_wlanInterface.OFDMDataModFmtIn = 5;
                        m_wlanInterface.OFDMDataModFmtSel = 1;
                        break;
                    case ModFormatType.SIG:
                        m_wlanInterface.OFDMDataModAuto = true;
                        m_wlanInterface.OFDMDataModFmtIn = 0;
                        m_wlanInterface.OFDMDataModFmtSel = 2;
                        break;
                    // Any format not listed, such as a DSSS-only value like BAKER1, falls back to
                    // the same settings as AUTO.
                    default:
                        m_wlanInterface.OFDMDataModAuto = true;
                        m_wlanInterface.OFDMDataModFmtIn = 0;
                        m_wlanInterface.OFDMDataModFmtSel = 0;
                        break;
                }

                m_wlanInterface.OFDMEqTraining = (int)DDUtil.ExtractEnumVal(m_Dict, NameStrings.EqTraining);
                // The dictionary holds an "auto" flag, but the interface takes a selector: auto
                // true gives 0, manual gives 1.
                m_wlanInterface.OFDMSymTimeAdjSel = DDUtil.ExtractBoolVal(m_Dict, NameStrings.SymbolTimeAdjustAuto) ? 0 : 1; // Manual:(Int16)1
                m_wlanInterface.OFDMSymTimeAdj = (float)DDUtil.ExtractDoubleVal(m_Dict, NameStrings.SymbolTimeAdjust);
                m_wlanInterface.OFDMSyncType = (int)DDUtil.ExtractEnumVal(m_Dict, NameStrings.SyncTrainingSeq);
                m_wlanInterface.OFDMIQNormalize = DDUtil.ExtractBoolVal(m_Dict, NameStrings.IQNormalize);
                m_wlanInterface.OFDMIQCompensation = DDUtil.ExtractBoolVal(m_Dict, NameStrings.IQCompensation);

                // IQGainImbalance
                m_wlanInterface.OFDMIQGainImbalanceCompensation = DDUtil.ExtractBoolVal(m_Dict, NameStrings.IqGainImbalanceCompensation);
                // IQQuadrature Error
                m_wlanInterface.OFDMIQQuadratureErrorCompensation = DDUtil.ExtractBoolVal(m_Dict, NameStrings.IqQuadratureCompensation);
                // IQTime Skew
                m_wlanInterface.OFDMIQTimingSkewCompensation = DDUtil.ExtractBoolVal(m_Dict, NameStrings.IqTimeSkewCompensation);

                var mirror = (SpectrumType)DDUtil.ExtractEnumVal(m_Dict, NameStrings.MirrorFreq);
                // The mirror flag is true only when the stored enum equals default(SpectrumType),
                // the member with value 0; every other member gives false.
                m_wlanInterface.OFDMMirrorFreq = (mirror == default(SpectrumType)) ? true : false;

                m_wlanInterface.OFDMSubcarrierSel = (int)DDUtil.ExtractEnumVal(m_Dict, NameStrings.SubCarrierSel);
                m_wlanInterface.OFDMSubcarrierIndex = DDUtil.ExtractIntVal(m_Dict, NameStrings.SubCarrierNum);
                m_wlanInterface.OFDMSubcarrierSpacing = (float)DDUtil.ExtractDoubleVal(m_Dict, NameStrings.SubCarrierSpacing);

                m_wlanInterface.OFDMTrkAmp = DDUtil.ExtractBoolVal(m_Dict, NameStrings.TrkAmplitude);
                m_wlanInterface.OFDMTrkPhase = DDUtil.ExtractBoolVal(m_Dict, NameStrings.TrkPhase);
                m_wlanInterface.OFDMTrkTiming = DDUtil.ExtractBoolVal(m_Dict, NameStrings.TrkTiming);
                // Both 11ac settings below are read by literal keys and passed on as their integer
                // enum values.
                m_wlanInterface.OFDM11acFreqSync = (int)DDUtil.ExtractEnumVal(m_Dict, "ofdm11acFreqSync");

                m_wlanInterface.OFDM11acUserSel = (int)DDUtil.ExtractEnumVal(m_Dict, "ofdm11acUserSel");

                m_wlanInterface.OFDMSmoothEqFilt = DDUtil.ExtractBoolVal(m_Dict, NameStrings.SmoothEqFilterState);
                m_wlanInterface.OFDMSmoothEqFiltLen = DDUtil.ExtractIntVal(m_Dict, NameStrings.SmoothEqFiltLen);

                // The key string is used exactly as spelled, so it must match the dictionary entry
                // character for character.
                m_wlanInterface.OFDMEqUseLLtf = DDUtil.ExtractBoolVal(m_Dict, "fofdmEqUseLLtf");
                m_wlanInterface.OFDMSymClkErrComp = DDUtil.ExtractBoolVal(m_Dict, NameStrings.SymClkErrCompState);

                // AxRuAllocation receives the auto flag for RU allocation, not an allocation
                // value.
                m_wlanInterface.AxRuAllocation = DDUtil.ExtractBoolVal(m_Dict, NameStrings.RuAllocationAuto);

                // 11ax HE-LTF Mode
                m_wlanInterface.AxHELTFMode = (int)DDUtil.ExtractEnumVal(m_Dict, "HeLtfSize");

                // 11ax Frame Format R280M or Up80M for 160M
                m_wlanInterface.AxIsR80M = DDUtil.ExtractBoolVal(m_Dict, NameStrings.Upper80MHz);

                // 11ax SIG-B Symbols
                m_wlanInterface.AxSigBNums = DDUtil.ExtractIntVal(m_Dict, "SIG-B Symbols");

                m_wlanInterface.HESubcarrierSpacing = (float)DDUtil.ExtractDoubleVal(m_Dict, NameStrings.HESubCarrierSpacing);
                
                // The license check result is copied to the interface as a plain true/false on
                // every setup call.
                if (WLANMeasUtilities.CheckWLANLicense(WLANType.WLAN_WLAN11AX_MFP) == true)
                {
                    m_wlanInterface.Is11AxMFPLicensed = true;
                }
                else
                {
                    m_wlanInterface.Is11AxMFPLicensed = false;
                }

                #region The data for 11ac VHT of multiple RUs

                // The length of the RU-size list sets the number of RUs. The other per-RU lists
                // are indexed with the same count, so they must hold at least as many entries.
                int count = 0;
                count = m_Dict.SafeGet<ListParameter>("Vector-RU Size").Value.Length;

                float[] ruSizeV;
                float[] userV;
                float[] inChanV;
                float[] userNstsV;
                float[] userModFmtV;
                float[] userMcsV;
                bool[] ruActV;

                // With at least one RU, the per-RU vectors are sized to count. The per-user
                // vectors are sized afterwards, once the total number of users is known.
                if (count >= 1)
                {
                    int userTotal = 0;
                    int user = 0;
                    
                    ruSizeV = new float[count];
                    userV = new float[count];
                    inChanV = new float[count];
                    ruActV = new bool[count];
                    // Reads size, active state, user count and Tx chain count for each RU, and
                    // adds up the users. For example, two RUs with 2 and 1 users give userTotal 3.
                    for (int i = 0; i < count; i++)
                    {
                        // first get the RU information
                        ruSizeV[i] = (int)m_Dict.SafeGet<ListParameter>("Vector-RU Size").Value[i];
                        // The list element is unboxed straight to bool, so the stored element must
                        // be an actual bool.
                        ruActV[i] = (bool)m_Dict.SafeGet<ListParameter>("Vector-RU State").Value[i];

                        // Then get the user information depend on the current RU
                        user = m_Dict.SafeGet<SAListParameter<int>>("Vector-Number of Users Per each RU").Value[i];
                        userV[i] = user;
                        inChanV[i] = m_Dict.SafeGet<SAListParameter<int>>("Vector-Number of Tx Chains Per each RU").Value[i];
                        userTotal = userTotal + user;
                    }

                    // The per-user lists are flattened in RU order: with users [2,1], entries 0
                    // and 1 belong to RU 0 and entry 2 to RU 1. Each per-user list must hold at
                    // least userTotal entries. If every RU has 0 users, these vectors are empty.
                    userNstsV = new float[userTotal];
                    userModFmtV = new float[userTotal];
                    userMcsV = new float[userTotal];
                    for (int j = 0; j < userTotal; j++)
                    {
                        // Then get the user information depend on the current RU
                        userNstsV[j] = m_Dict.SafeGet<SAListParameter<int>>("Vector-Number of STS Per each user in each RU").Value[j];
                        userModFmtV[j] = m_Dict.SafeGet<SAListParameter<int>>("Vector-Modulation Format Per each user in each RU").Value[j];
                        // The MCS is cast to int before being stored as float, so any fractional
                        // part is dropped.
                        userMcsV[j] = (int)m_Dict.SafeGet<ListParameter>("Vector-MCS Per each user in each RU").Value[j];
                    }
                }
                else
                {
                    // With an empty RU list, a single default RU is sent instead: active, size 26,
                    // one user, one Tx chain and one stream. Its modulation format and MCS are 0
                    // because new float arrays start zeroed.
                    ruActV = new bool[] { true };
                    ruSizeV = new float[] { 26 };
                    userV = new float[] { 1 };
                    inChanV = new float[] { 1 };
                    userNstsV = new float[] { 1 };
                    userModFmtV = new float[1];
                    userMcsV = new float[1];
                }

                // All seven vectors are always assigned, whichever branch built them. The per-RU
                // vectors have count entries (1 in the default case) and the per-user vectors have
                // userTotal entries.
                m_wlanInterface.AxRuSizeV = ruSizeV;
                m_wlanInterface.AxRuActV = ruActV;
                m_wlanInterface.AxRuUserV = userV;
                m_wlanInterface.AxRuInChanV = inChanV;
                m_wlanInterface.AxRuUserNstsV = userNstsV;
                m_wlanInterface.AxRuUserModFmtV = userModFmtV;
                m_wlanInterface.AxRuUserMcsV = userMcsV;

                #endregion The data for 11ac VHT of multiple RUs
            }
            else // 802.11b-direct
            {
                //For DSSS-OFDM only
                m_wlanInterface.DSSSChipRate = (float)DDUtil.ExtractDoubleVal(m_Dict, NameStrings.ChipRate);
                // Several of these DSSS settings share NameStrings keys with the OFDM path
                // (MeasInterval, MeasOffset, IQNormalize, result length). The same dictionary
                // values therefore drive whichever family is active.
                m_wlanInterface.DSSSClockAdjust = (float)DDUtil.ExtractDoubleVal(m_Dict, NameStrings.ClockAdjust);
                m_wlanInterface.DSSSEqFilt = DDUtil.ExtractBoolVal(m_Dict, NameStrings.EqFilterState);
                m_wlanInterface.DSSSEqFiltAlpha = (float)DDUtil.ExtractDoubleVal(m_Dict, NameStrings.EqFilterAlpha);
                m_wlanInterface.DSSSEqFiltLen = DDUtil.ExtractIntVal(m_Dict, NameStrings.EqFiltLen);
                m_wlanInterface.DSSSMeasInterval = DDUtil.ExtractIntVal(m_Dict, NameStrings.MeasInterval);
                m_wlanInterface.DSSSMeasOffset = DDUtil.ExtractIntVal(m_Dict, NameStrings.MeasOffset);
                m_wlanInterface.DSSSIQNormalize = DDUtil.ExtractBoolVal(m_Dict, NameStrings.IQNormalize);
                var mirror = (SpectrumType)DDUtil.ExtractEnumVal(m_Dict, NameStrings.MirrorFreq);
                // Same mirror rule as the OFDM path: true only for the default SpectrumType
                // member.
                m_wlanInterface.DSSSMirrorFreq = (mirror == default(SpectrumType)) ? true : false;
                m_wlanInterface.DSSSResLenIn = DDUtil.ExtractIntVal(m_Dict, NameStrings.ResultLengthIn);
                m_wlanInterface.DSSSResLenMax = DDUtil.ExtractIntVal(m_Dict, NameStrings.MaxResultLength);
                // The if/else copies the auto result-length flag to the interface unchanged.
                bool i = DDUtil.ExtractBoolVal(m_Dict, NameStrings.ResultLengthInAuto);
                if (i)
                {
                    m_wlanInterface.DSSSResultLengthAuto = true;
                }
                else
                {
                    m_wlanInterface.DSSSResultLengthAuto = false;
                }

                m_wlanInterface.DSSSTrkPhase = DDUtil.ExtractBoolVal(m_Dict, NameStrings.TrackPhase);
                m_wlanInterface.DSSSDescramble = (DescrType)DDUtil.ExtractEnumVal(m_Dict, NameStrings.Descramble);
                m_wlanInterface.DSSSMeasFilter = (MeasFilterType)DDUtil.ExtractEnumVal(m_Dict, NameStrings.MeasFilterType);
                m_wlanInterface.DSSSRefFilter = (RefFilterType)DDUtil.ExtractEnumVal(m_Dict, NameStrings.RefFilterType);

                //Read data modulation format from hm171 drop down list
                switch ((ModFormatType)DDUtil.ExtractEnumVal(m_Dict, NameStrings.ModFormat))
                {
                    // ModFormat is read again here with the same key as modFormat above. AUTO
                    // turns on auto detection and sets BAKER1 as the placeholder format. Each
                    // manual value turns auto off and selects the DSSS format of the matching
                    // name; for example, CCK11 gives Auto false and DSSS_MOD_CCK11.
                    case ModFormatType.AUTO:
                        m_wlanInterface.DSSSDataModAuto = true;
                        m_wlanInterface.DSSSDataModFmtIn = DSSSDataModFormat.DSSS_MOD_BAKER1;
                        break;
                    case ModFormatType.BAKER1:
                        m_wlanInterface.DSSSDataModAuto = false;
                        m_wlanInterface.DSSSDataModFmtIn = DSSSDataModFormat.DSSS_MOD_BAKER1;
                        break;
                    case ModFormatType.BAKER2:
                        m_wlanInterface.DSSSDataModAuto = false;
                        m_wlanInterface.DSSSDataModFmtIn = DSSSDataModFormat.DSSS_MOD_BAKER2;
                        break;
                    case ModFormatType.CCK11:
                        m_wlanInterface.DSSSDataModAuto = false;
                        m_wlanInterface.DSSSDataModFmtIn = DSSSDataModFormat.DSSS_MOD_CCK11;
                        break;
                    case ModFormatType.CCK5_5:
                        m_wlanInterface.DSSSDataModAuto = false;
                        m_wlanInterface.DSSSDataModFmtIn = DSSSDataModFormat.DSSS_MOD_CCK5_5;
                        break;
                    case ModFormatType.PBCC5_5:
                        m_wlanInterface.DSSSDataModAuto = false;
                        m_wlanInterface.DSSSDataModFmtIn = DSSSDataModFormat.DSSS_MOD_PBCC5_5;
                        break;
                    case ModFormatType.PBCC11:
                        m_wlanInterface.DSSSDataModAuto = false;
                        m_wlanInterface.DSSSDataModFmtIn = DSSSDataModFormat.DSSS_MOD_PBCC11;
                        break;
                    case ModFormatType.PBCC22:
                        m_wlanInterface.DSSSDataModAuto = false;
                        m_wlanInterface.DSSSDataModFmtIn = DSSSDataModFormat.DSSS_MOD_PBCC22;
                        break;
                    case ModFormatType.PBCC33:
                        m_wlanInterface.DSSSDataModAuto = false;
                        m_wlanInterface.DSSSDataModFmtIn = DSSSDataModFormat.DSSS_MOD_PBCC33;
                        break;
                    // OFDM-only formats such as QAM64 reach this default and fall back to the same
                    // auto settings as AUTO.
                    default:
                        m_wlanInterface.DSSSDataModAuto = true;
                        m_wlanInterface.DSSSDataModFmtIn = DSSSDataModFormat.DSSS_MOD_BAKER1;
                        break;
                }
            }

            //Limit
            m_wlanInterface.LimitOFDMRmsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, NameStrings.LimitOFDMRmsEvm);
            // The limits from here to the end are written for both OFDM and DSSS, so the interface
            // always gets a full set whatever the standard.
            m_wlanInterface.Limit6MRmsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, NameStrings.Limit6MRmsEvm);
            m_wlanInterface.Limit9MRmsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, NameStrings.Limit9MRmsEvm);
            m_wlanInterface.Limit12MRmsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, NameStrings.Limit12MRmsEvm);
            m_wlanInterface.Limit18MRmsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, NameStrings.Limit18MRmsEvm);
            m_wlanInterface.Limit24MRmsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, NameStrings.Limit24MRmsEvm);
            m_wlanInterface.Limit36MRmsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, NameStrings.Limit36MRmsEvm);
            m_wlanInterface.Limit48MRmsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, NameStrings.Limit48MRmsEvm);
            m_wlanInterface.Limit54MRmsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, NameStrings.Limit54MRmsEvm);

            m_wlanInterface.LimitFreqError = (float)DDUtil.ExtractDoubleVal(m_Dict, NameStrings.LimitFreqError);
            m_wlanInterface.LimitIQOffset = (float)DDUtil.ExtractDoubleVal(m_Dict, NameStrings.LimitIQOffset);

            m_wlanInterface.LimitBpskR1B2RmsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, NameStrings.LimitBpskR1B2RmsEvm);
            m_wlanInterface.LimitQpskR1B2RmsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, NameStrings.LimitQpskR1B2RmsEvm);
            m_wlanInterface.LimitQpskR3B4RmsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, NameStrings.LimitQpskR3B4RmsEvm);
            m_wlanInterface.Limit16QamR1B2RmsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, NameStrings.Limit16QamR1B2RmsEvm);
            m_wlanInterface.Limit16QamR3B4RmsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, NameStrings.Limit16QamR3B4RmsEvm);
            m_wlanInterface.Limit64QamR2B3RmsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, NameStrings.Limit64QamR2B3RmsEvm);
            m_wlanInterface.Limit64QamR3B4RmsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, NameStrings.Limit64QamR3B4RmsEvm);
            m_wlanInterface.Limit64QamR5B6RmsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, NameStrings.Limit64QamR5B6RmsEvm);
            m_wlanInterface.Limit256QamR3B4RmsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, NameStrings.Limit256QamR3B4RmsEvm);
            m_wlanInterface.Limit256QamR5B6RmsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, NameStrings.Limit256QamR5B6RmsEvm);

            m_wlanInterface.LimitRmsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, NameStrings.LimitRmsEvm);
            m_wlanInterface.LimitChipsEvm = (float)DDUtil.ExtractDoubleVal(m_Dict, NameStrings.LimitChipsEvm);

            m_wlanInterface.LimitRfCarrSuppress = (float)DDUtil.ExtractDoubleVal(m_Dict, NameStrings.LimitRfCarrSuppress);
            // The limit check is switched on unconditionally on every setup; no dictionary value
            // controls it.
            m_wlanInterface.WLANEvmLimitOn = true;
            // Symbol clock and chip clock error limits are both taken from the single
            // LimitClockError value, so they are always equal.
            m_wlanInterface.LimitSymbolClockError = (float)DDUtil.ExtractDoubleVal(m_Dict, NameStrings.LimitClockError);
            m_wlanInterface.LimitChipClockError = (float)DDUtil.ExtractDoubleVal(m_Dict, NameStrings.LimitClockError);

            m_wlanInterface.AxTriggerBasedMCS = DDUtil.ExtractIntVal(m_Dict, NameStrings.AxTriggerBasedMcs);
            // Each cached parameter array is passed together with the interface's current array,
            // and the returned array replaces it. These lines therefore depend on Initialize
            // having filled the cached fields.
            m_wlanInterface.LimitAxCommonRmsEvmArray = FlexCapCommonFunctions.SetParameterArrayToMac<double>(m_LimitAxCommonRmsEvmArray, m_wlanInterface.LimitAxCommonRmsEvmArray);
            m_wlanInterface.LimitAxTriggerBasedRmsEvmArray = FlexCapCommonFunctions.SetParameterArrayToMac<double>(m_LimitAxTriggerBasedRmsEvmArray, m_wlanInterface.LimitAxTriggerBasedRmsEvmArray);
            m_wlanInterface.LimitAxTriggerBasedMcs7RmsEvmArray = FlexCapCommonFunctions.SetParameterArrayToMac<double>(m_LimitAxTriggerBasedMcs7RmsEvmArray, m_wlanInterface.LimitAxTriggerBasedMcs7RmsEvmArray);
            // Unlike the other limits, this value is passed as a double without narrowing to
            // float.
            m_wlanInterface.MaxPowerOfMcs7 = DDUtil.ExtractDoubleVal(m_Dict, NameStrings.MaxPowerofMcs7);

            // The flatness limits come from the application-wide dictionary under "FLAT", the
            // spectral flatness settings, not from this measurement's m_Dict. EVM setup therefore
            // reads another measurement's stored limits.
            DataDictionary spectralFlatness = ((IDataContainer)m_ParentMode.App).DataDictionary.SafeGet<DataDictionary>("FLAT");
            // The fully qualified SpectralFlatness.NameStrings is needed because the unqualified
            // NameStrings used elsewhere in this method refers to a different set of keys.
            m_wlanInterface.UpperLimitA = (float)DDUtil.ExtractDoubleVal(spectralFlatness, BriroDor.Measurements.SpectralFlatness.NameStrings.UpperLimitA);
            m_wlanInterface.LowerLimitA = (float)DDUtil.ExtractDoubleVal(spectralFlatness, BriroDor.Measurements.SpectralFlatness.NameStrings.LowerLimitA);
            m_wlanInterface.UpperLimitB = (float)DDUtil.ExtractDoubleVal(spectralFlatness, BriroDor.Measurements.SpectralFlatness.NameStrings.UpperLimitB);
            m_wlanInterface.LowerLimitB = (float)DDUtil.ExtractDoubleVal(spectralFlatness, BriroDor.Measurements.SpectralFlatness.NameStrings.LowerLimitB);
        }

        #endregion Interface with MAC methods

        #endregion Overriding MeasureCommon2 Methods

        #endregion Public/Protected Methods
    }
}
