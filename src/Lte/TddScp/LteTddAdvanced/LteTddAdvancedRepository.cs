/*
 * Models the full parameter set of an LTE-TDD advanced signal. A repository holds waveform-wide
 * values and fading settings, one downlink and one uplink object, and per-channel objects under
 * them. The downlink channels (BCH, CFI, DCI, HI and an array of DL-SCH) and the uplink channels
 * (UL-SCH and PUCCH) hold per-transmission settings such as Ch_PDSCH, Ch_PUSCH, Ch_PDCCH_Tx and
 * Ch_PHICH_Tx in arrays or jagged arrays. Read-only Internal properties return the same objects
 * typed as the interfaces IParam, IDci, IHiParam and IAdvancedDownlinkParam, and are excluded from
 * XML serialization. No class has logic, so ranges and consistency across fields are left to
 * callers.
 */
namespace BriroDor.Measurements.Lte.TddScp.LteTddAdvanced
{
    using System;
    using System.Web;
    using BriroDor.Vsa;
    using System.Xml.Serialization;

    /// <summary>
    /// Broadcast channel settings. Scrambling is an enum here with SecondMSequence beside it, where
    /// the LteTdd3Advanced version keeps only a bool. PayloadSize and Data are stored
    /// independently, so nothing ties the size to the data string.
    /// </summary>
    public class Ch_BCH : IParam
    {
        public string Name { get; set; }                
        public ChannelType Type { get; set; }                
        public bool State { get; set; }                
        public decimal Power { get; set; }                
        public bool AutoMasterInformationBlock { get; set; }                
        public bool CodingState { get; set; }                
        public string Data { get; set; }                
        public int PayloadSize { get; set; }                
        public ScramblingType Scrambling { get; set; }                
        public decimal SecondMSequence { get; set; }                
        public int SFNStartNumber { get; set; }
    }

    /// <summary>
    /// Control format indicator channel; it has no data field, only identity, level and scrambling
    /// settings.
    /// </summary>
    public class Ch_CFI : IParam
    {
        public string Name { get; set; }                
        public ChannelType Type { get; set; }                
        public bool State { get; set; }                
        public decimal Power { get; set; }                
        public ScramblingType Scrambling { get; set; }                
        public decimal SecondMSequence { get; set; }
    }

    /// <summary>
    /// DCI channel implementing IDci. PdcchTxParam holds the per-entry Ch_PDCCH_Tx objects, and
    /// PdcchAllocation is an int array whose length nothing here fixes.
    /// </summary>
    public class Ch_DCI : IDci
    {
        public string Name { get; set; }                
        public ChannelType Type { get; set; }                
        public bool State { get; set; }                
        public decimal Power { get; set; }                
        public bool CodingState { get; set; }                
        public int[] PdcchAllocation { get; set; }                
        public ScramblingType Scrambling { get; set; }                
        public decimal SecondMSequence { get; set; }                
        public bool PdcchTxCouple { get; set; }                
        public Ch_PDCCH_Tx[] PdcchTxParam { get; set; }
    }

    /// <summary>
    /// One downlink shared channel, and DownlinkParam.DlSch holds an array of these. Data and Data1
    /// are two separate strings, and TxParam holds the per-entry Ch_PDSCH settings.
    /// </summary>
    public class Ch_DLSCH : IParam
    {
        public string Name { get; set; }                
        public ChannelType Type { get; set; }                
        public bool State { get; set; }                
        public decimal Power { get; set; }                
        public bool UESpecificRefSigState { get; set; }                
        /// <summary>
        /// TxSettingMode and UECategory are stored as chosen values; nothing in this class derives
        /// the TxParam entries from them.
        /// </summary>
        public TxSettingMode TxSettingMode { get; set; }                
        public bool CodingState { get; set; }                
        public UECategory UECategory { get; set; }                
        public string Data { get; set; }                
        public string Data1 { get; set; }                
        public int RNTI { get; set; }                
        public Ch_PDSCH[] TxParam { get; set; }
    }

    /// <summary>
    /// HI channel implementing IHiParam; it keeps PHICH duration, group counts, allocation and the
    /// Mi definition next to the per-transmission entries.
    /// </summary>
    public class Ch_HI: IHiParam
    {
        public string Name { get; set; }                
        public ChannelType Type { get; set; }                
        public bool State { get; set; }                
        public decimal Power { get; set; }                
        public PhichDuration PhichDuration { get; set; }                
        public int[] PhichMaxGrpNums { get; set; }                
        public PhichAllocation PhichAllocation { get; set; }                
        public PhichMiDefinition PhichMiDefinition { get; set; }                
        public ScramblingType Scrambling { get; set; }                
        public decimal SecondMSequence { get; set; }                
        /// <summary>
        /// Jagged array: each outer entry has its own inner array of Ch_PHICH_Tx, which may differ
        /// in length from the others or be null.
        /// </summary>
        public Ch_PHICH_Tx[][] PhichTxParam { get; set; }
    }

    /// <summary>
    /// Ten separate arrays describe the PDCCH entries. Nothing here makes their lengths match, so
    /// code reading entry i of one array must check that the others reach index i.
    /// </summary>
    public class Ch_PDCCH_Tx
    {
        public bool[] PdcchState { get; set; }
        public string[] PdcchData { get; set; }
        public int[] PdcchDataSize { get; set; }
        public PdcchUETxAntenna[] PdcchUETxAntenna { get; set; }
        public int[] PdcchRNTI { get; set; }
        public DciFormat[] DciFormat { get; set; }
        public PdcchSearchSpace[] PdcchSearchSpace { get; set; }
        public PdcchAggregationLevel[] PdcchAggLevel { get; set; }
        public int[] PdcchCandidate { get; set; }
        public int[] PdcchCCEOffset { get; set; }
    }

    /// <summary>
    /// Per-transmission downlink settings. Every member except State, RbOffset and RbSize comes as
    /// an independent pair suffixed 0 and 1. McsIndex, TbsIndex, TrBlockSize and ModType are
    /// separate fields, so nothing here computes one from another.
    /// </summary>
    public class Ch_PDSCH 
    {
        public bool State { get; set; }                
        public bool Retransmit0 { get; set; }                
        public bool Retransmit1 { get; set; }                
        public int McsIndex0 { get; set; }                
        public int McsIndex1 { get; set; }                
        public int TbsIndex0 { get; set; }                
        public int TbsIndex1 { get; set; }                
        public int TrBlockSize0 { get; set; }                
        public int TrBlockSize1 { get; set; }                
        public ModulationType ModType0 { get; set; }                
        public ModulationType ModType1 { get; set; }                
        public int RvIndex0 { get; set; }                
        public int RvIndex1 { get; set; }                
        /// <summary>
        /// A single resource-block offset and size, whereas Ch_PUSCH keeps both as arrays.
        /// </summary>
        public int RbOffset { get; set; }                
        public int RbSize { get; set; }                
        public ScramblingType Scrambling0 { get; set; }                
        public ScramblingType Scrambling1 { get; set; }                
        public decimal SecondMSequence0 { get; set; }                
        public decimal SecondMSequence1 { get; set; }
    }

    /// <summary>
    /// Same shape as the Ch_PHICH_Tx in LteTdd2Basic, but a separate type, so an object of one
    /// cannot be assigned where the other is expected.
    /// </summary>
    [Serializable]
    public class Ch_PHICH_Tx
    {
        public bool PhichState { get; set; }
        public int PhichGrpIndex { get; set; }
        public int PhichSeqIndex { get; set; }
        public PhichHiType[] PhichHI { get; set; }
    };

    /// <summary>
    /// PUCCH channel; implements IParam and keeps its per-transmission settings in TxParam.
    /// </summary>
    public class Ch_PUCCH : IParam
    {
        public string Name { get; set; }                
        public ChannelType Type { get; set; }                
        public bool State { get; set; }                
        public decimal Power { get; set; }                
        public Ch_PUCCH_Tx[] TxParam { get; set; }
    }

    /// <summary>
    /// Has the Name, Type and State of a channel but implements no interface. Data, HArqAck and
    /// CQIBitwidth are separate fields, so the CQI width is not derived from the data string.
    /// </summary>
    public class Ch_PUCCH_Tx
    {
        public string Name { get; set; }                
        public ChannelType Type { get; set; }                
        public bool State { get; set; }                
        public PucchFormat Format { get; set; }                
        public int N_RB { get; set; }                
        public int N_CS { get; set; }                
        public int N1 { get; set; }                
        public int N2 { get; set; }                
        public int DeltaShift { get; set; }                
        public string RBLocation { get; set; }                
        public decimal DmrsPower { get; set; }                
        public HoppingType Hopping { get; set; }                
        public ScramblingType Scrambling { get; set; }                
        public decimal SecondMSequence { get; set; }                
        public PucchModulationType Modulation { get; set; }                
        public PucchDataType DataType { get; set; }                
        public string Data { get; set; }                
        public string HArqAck { get; set; }                
        public int RNTI { get; set; }                
        public int CQIBitwidth { get; set; }
    }

    /// <summary>
    /// Per-transmission uplink settings. HarqAck, Ri and CqiPmi each switch a group of info, size
    /// and offset-index fields that follow them. Setting a switch to false leaves those fields with
    /// their values.
    /// </summary>
    public class Ch_PUSCH
    {
        public bool State { get; set; }                
        public bool Retransmit { get; set; }                
        public int McsIndex { get; set; }                
        public int TbsIndex { get; set; }                
        public int TrBlockSize { get; set; }                
        public ModulationType ModType { get; set; }                
        public int RvIndex { get; set; }                
        /// <summary>
        /// RbOffset and RbSize are separate arrays whose lengths nothing here ties together.
        /// </summary>
        public int[] RbOffset { get; set; }                
        public int[] RbSize { get; set; }                
        public decimal DmrsPower { get; set; }                
        public int DmrsN1 { get; set; }                
        public int DmrsN2 { get; set; }                
        public int DmrsDeltaSs { get; set; }                
        public HoppingType Hopping { get; set; }                
        public ScramblingType Scrambling { get; set; }                
        public decimal SecondMSequence { get; set; }                
        public bool HarqAck { get; set; }                
        public FeedbackMode HarqAckFeedbackMode { get; set; }                
        public int HarqAckNbundled { get; set; }                
        public string HarqAckInfo { get; set; }                
        public int HarqAckInfoSize { get; set; }                
        public int HarqAckOffsetIndex { get; set; }                
        public bool Ri { get; set; }                
        public RiInfoDataType RiInfo { get; set; }                
        public RiInfoType RiInfoSize { get; set; }                
        public int RiOffsetIndex { get; set; }                
        public bool CqiPmi { get; set; }                
        public string CqiPmiInfo { get; set; }                
        public int CqiPmiInfoSize { get; set; }                
        public int CqiPmiOffsetIndex { get; set; }
    }

    /// <summary>
    /// Uplink shared channel. UplinkParam holds a single one, with TxParam listing its Ch_PUSCH
    /// entries.
    /// </summary>
    public class Ch_ULSCH : IParam
    {
        public string Name { get; set; }                
        public ChannelType Type { get; set; }                
        public bool State { get; set; }                
        public decimal Power { get; set; }                
        public int RNTI { get; set; }                
        public TxSettingMode TxSettingMode { get; set; }                
        public bool Supporting64QAM { get; set; }                
        public bool CodingState { get; set; }                
        public string Data { get; set; }                
        public Ch_PUSCH[] TxParam { get; set; }
    }

    /// <summary>
    /// One path of a fading profile. Power and Phase are double while most levels in this file are
    /// decimal, and C# needs an explicit cast to convert between the two.
    /// </summary>
    public class FadingPath
    {
        public int Delay { get; set; }                
        public double Power { get; set; }                
        public double Phase { get; set; }                
        public bool Enable { get; set; }                
    }

    /// <summary>
    /// LTE-TDD Advanced Uplink and Downlink Parameters
    /// </summary>
    [Serializable]
    public class LinkParam : ILinkParam
    {
        public bool State { get; set; }                   
        public LinkType LinkType { get; set; }                
        public decimal FirstMSequence { get; set; }                
        public decimal PreClocking { get; set; }                
        public NumberOfAntenna NumOfAntenna { get; set; }                
        public AntennaNumber Antenna { get; set; }                
        /// <summary>
        /// Typed FRCConfigurationType here, while the repository's FRCConfiguration uses
        /// FRC_DownlinkConfigurationType; the two are separate stored values.
        /// </summary>
        public FRCConfigurationType FRCConfiguration { get; set; }
    }   

    /// <summary>
    /// Downlink side. The MIMO region holds the diversity, precoding, layer, codeword and codebook
    /// settings. The L2Param region holds the reference and sync signal levels and the channel
    /// objects Bch, DlSch, Dci, Cfi and Hi.
    /// </summary>
    [Serializable]
    public class DownlinkParam : LinkParam, IAdvancedDownlinkParam
    {
        #region MIMO
        public DiversityMethod DiversityMethod { get; set; }                
        public PrecodingMethod PrecodingMethod { get; set; }                
        public NumberOfLayers NumberOfLayers { get; set; }                
        public NumberOfCodewords NumberOfCodewords { get; set; }                
        public int CodebookIndex { get; set; }
        #endregion

        #region L2Param
        public bool RefSigState { get; set; }                
        public decimal RefSigPower { get; set; }                
        public PDSCHCellSpecificRatio CellSpecificRatio { get; set; }
        public bool PschState { get; set; }                
        public decimal PschPower { get; set; }                
        public bool SschState { get; set; }                
        public decimal SschPower { get; set; }                
        public SSTransmitAntennaPort SSTransAntennaPort { get; set; }                
        public decimal RSTP { get; set; }                
        public decimal OSTP { get; set; }                
        public Ch_BCH Bch { get; set; }                
        public Ch_DLSCH[] DlSch { get; set; }                
        public Ch_DCI Dci { get; set; }                
        public Ch_CFI Cfi { get; set; }                
        public Ch_HI Hi { get; set; }
        #endregion

    
        /// <summary>
        /// Returns the Cfi object itself typed as IParam; a null Cfi gives null.
        /// </summary>
        [XmlIgnore]
        public IParam CfiInternal { get { return Cfi; } }

        [XmlIgnore]
        public IDci DciInternal { get { return Dci; } }

        [XmlIgnore]
        public IParam BchInternal { get { return Bch; } }

        [XmlIgnore]
        public IHiParam HiInternal { get { return Hi; } }

        /// <summary>
        /// The local variable only converts Ch_DLSCH[] to IParam[] by array covariance, so it is
        /// the same array and element changes are shared. Storing an IParam that is not a Ch_DLSCH
        /// into it throws ArrayTypeMismatchException.
        /// </summary>
        [XmlIgnore]
        public IParam[] DlSchInternal { get { IParam[] bb = DlSch;  return bb; } }

    }

    /// <summary>
    /// Uplink side; unlike DownlinkParam it lists no interface beyond the ILinkParam of its base.
    /// It holds one UlSch and one Pucch plus the PUSCH hopping and SR settings. MaxUlsch is a plain
    /// int with no link here to the single UlSch object.
    /// </summary>
    [Serializable]
    public class UplinkParam : LinkParam
    {       

        public int MaxUlsch { get; set; }        
        public bool PuschDFTswap { get; set; }                
        public bool SingleUserState { get; set; }                
        public Ch_ULSCH UlSch { get; set; }                
        public Ch_PUCCH Pucch { get; set; }                
        public FrequencyHoppingMode PuschHoppingMode { get; set; }                
        public int PuschHoppingOffset { get; set; }                
        public int PuschHoppingSubbands { get; set; }                
        public FrequencyHoppingType PuschHoppingType { get; set; }                
        public bool SRState { get; set; }                
        public decimal SRPower { get; set; }                
        public int SRSubframeConfiguration { get; set; }                
        public HoppingType SRHopping { get; set; }                
        public int SRnSRS { get; set; }                
        public int SRConfigurationIndex { get; set; }                
        public int SRBandwidthConfiguration { get; set; }                
        public int SRBandwidth { get; set; }                
        public bool SRMaxUpPts { get; set; }                
        public int[] SRNumOfPrach4 { get; set; }                
        public int SROffset { get; set; }                
        public int SRnRRC { get; set; }                
        public int SRHoppingBandwidth { get; set; }
        /// <summary>
        /// PucchInternal and UlSchInternal return the same objects typed as IParam and are left out
        /// of XML serialization.
        /// </summary>
        [XmlIgnore]
        public IParam PucchInternal { get { return Pucch; } }

        [XmlIgnore]
        public IParam UlSchInternal { get { return UlSch; } }

    }

    /// <summary>
    /// StaticPathProfile is a public field, not a property, and XmlSerializer writes public fields
    /// too. Because it is jagged, each outer entry is its own FadingPath array and may differ in
    /// length from the others or be null.
    /// </summary>
    public class MimoITUChannel
    {
        public FadingPath[][] StaticPathProfile;
    }

    /// <summary>
    /// LTE-TDD Advanced Repository class
    /// </summary>
    [Serializable]
    public class LteTddAdvancedRepository : IModel
    {
        public decimal BaseWaveformLength { get; set; }                
        public DownlinkParam DownlinkDb { get; set; }                
        public UplinkParam UplinkDb { get; set; }                
        /// <summary>
        /// MimoChannel, FadingChannelState and FadingChannelType are stored separately, so setting
        /// the state to false leaves the path profile in place.
        /// </summary>
        public MimoITUChannel MimoChannel { get; set; }                
        public bool State { get; set; }    
    
        #region l1Param
        public decimal ChipRate { get; set; }                
        public ChConfigSet ConfigurationSet { get; set; }                
        /// <summary>
        /// Stored as a plain int here, whereas the basic repository uses the
        /// WaveformGenerationLength enum.
        /// </summary>
        public int WaveGenLength { get; set; }                
        public bool IsConfigurationSetModified { get; set; }                
        public decimal OversamplingRatio { get; set; }                
        public OversampleRatioType OversampleType { get; set; }                
        public SamplingRateType SamplingRate { get; set; }                
        public decimal PreClipPercent { get; set; }                
        public decimal PostClipPercent { get; set; }                
        public decimal FreqOffset { get; set; }                
        public decimal Power { get; set; }                
        public decimal TimingOffset { get; set; }                
        public decimal InitialPhase { get; set; }                
        public decimal SymbolRolloff { get; set; }                
        public bool BBFilter { get; set; }                
        public FilterType Filter { get; set; }                
        public decimal FilterAlpha { get; set; }                
        public decimal FilterBbT { get; set; }                
        public int UplinkDownlinkConfiguration { get; set; }                
        public int SpecialSubframeConfiguration { get; set; }                
        public CellIdSector CellIdSector { get; set; }                
        public int CellIdGroup { get; set; }                
        public TransmissionBandwidth TransBW { get; set; }                
        public SubcarrierSpacing SubCarrSpacing { get; set; }                
        public int ResourceBlockSize { get; set; }                
        public CyclicPrefix CyclicPrefix { get; set; }                
        public decimal ReCalcCarrPowRatio_dB { get; set; }        
        #endregion

        public bool FadingChannelState { get; set; }                
        public FadingChannelType FadingChannelType { get; set; }                
        /// <summary>
        /// NumberOfOutput is a decimal and TxAntennaNum an int; the two are independent fields with
        /// no check between them.
        /// </summary>
        public decimal NumberOfOutput { get; set; }                
        public int TxAntennaNum { get; set; }                
        public FRC_DownlinkConfigurationType FRCConfiguration { get; set; }

        /// <summary>
        /// Only the downlink has an interface-typed view here, and it returns the DownlinkDb
        /// reference itself; UplinkDb has no such counterpart.
        /// </summary>
        [XmlIgnore]
        public IAdvancedDownlinkParam DownlinkDbInternal { get { return this.DownlinkDb; } }
    }
}
