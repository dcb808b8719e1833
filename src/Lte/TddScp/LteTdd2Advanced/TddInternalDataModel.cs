/*
 * Plain data classes describe one LTE TDD advanced setup, rooted at LteTddAdvancedRepository,
 * which holds downlink and uplink parameter objects plus a MIMO fading profile. Every type is a
 * set of public settable members, so XmlSerializer can build and fill it, and no member does
 * anything beyond returning a field. The XmlIgnore getters hand out the same objects again, typed
 * as interfaces, so code reading through an interface and code writing the concrete property share
 * one instance. Nothing here enforces ranges, nulls or a call order.
 */
using System;
using System.Xml.Serialization;

namespace BriroDor.Measurements.Lte.TddScp.LteTdd2Advanced
{
    #region classes

    /// <summary>
    /// Declares no base type or interface, so other code uses it through this concrete type.
    /// </summary>
    public class Ch_PUCCH_Tx
    {
        public bool State { get; set; }

        public PucchFormat Format { get; set; }
        public int N1 { get; set; }
        public string RBLocation { get; set; }
        public decimal DmrsPower { get; set; }
        public PucchModulationType Modulation { get; set; }
        public PucchDataType DataType { get; set; }
        public string Data { get; set; }
        public string HArqAck { get; set; }
        public int CQIBitwidth { get; set; }
    }

    public class Ch_PUSCH
    {
        public bool State { get; set; }
        public bool Retransmit { get; set; }

        public int McsIndex { get; set; }
        public int TbsIndex { get; set; }
        public int TrBlockSize { get; set; }
        public ModulationType ModType { get; set; }
        public int RvIndex { get; set; }
        public int[] RbOffset { get; set; }
        public int[] RbSize { get; set; }
        public decimal DmrsPower { get; set; }
        public int DmrsN2 { get; set; }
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
    /// Implements IULSchParam, so UplinkParam.UlSchInternal can return this object directly; the
    /// compiler requires every member of that interface to be among these properties.
    /// </summary>
    public class Ch_ULSCH : IULSchParam
    {
        public bool State { get; set; }
        public decimal Power { get; set; }
        public bool Scrambling { get; set; }
        public int RNTI { get; set; }
        public int DmrsN1 { get; set; }
        public int DmrsDeltaSs { get; set; }
        public HoppingType Hopping { get; set; }
        public FrequencyHoppingMode PuschHoppingMode { get; set; }
        public FrequencyHoppingType PuschHoppingType { get; set; }
        public int PuschHoppingOffset { get; set; }
        public int PuschHoppingSubbands { get; set; }
        public TxSettingMode TxSettingMode { get; set; }
        public bool Supporting64QAM { get; set; }
        public bool CodingState { get; set; }
        public string Data { get; set; }
        public UlschRVIndexConfiguration RVIndexConfig { get; set; }
        public string RVIndexSequence { get; set; }
        /// <summary>
        /// TxParam starts out null and no default entries are created here, so any reader must
        /// handle a null or empty array.
        /// </summary>
        public Ch_PUSCH[] TxParam { get; set; }
    }
    #endregion

    public class FadingPath
    {
        public int Delay { get; set; }
        public double Power { get; set; }
        public double Phase { get; set; }
        public bool Enable { get; set; }
    }

    /// <summary>
    /// Base for DownlinkParam and UplinkParam; its five properties are written as part of each
    /// derived object, alongside the derived members.
    /// </summary>
    [Serializable]
    public class LinkParam : ILinkParam
    {
        public bool State { get; set; }
        public LinkType LinkType { get; set; }
        public NumberOfAntenna NumOfAntenna { get; set; }
        public AntennaNumber Antenna { get; set; }
        public FRCConfigurationType FRCConfiguration { get; set; }
    }

    [Serializable]
    public class DownlinkParam : LinkParam, IAdvancedDownlinkParam
    {
        public bool RefSigState { get; set; }
        public decimal RefSigPower { get; set; }
        public PDSCHCellSpecificRatio CellSpecificRatio { get; set; }
        public decimal RSTP { get; set; }
        public decimal OSTP { get; set; }
        public bool PschState { get; set; }
        public decimal PschPower { get; set; }
        public bool SschState { get; set; }
        public decimal SschPower { get; set; }
        public SSTransmitAntennaPort SSTransAntennaPort { get; set; }
        public Ch_BCH Bch { get; set; }
        public Ch_DLSCH[] DlSch { get; set; }
        public Ch_DCI Dci { get; set; }
        public Ch_CFI Cfi { get; set; }
        public Ch_HI Hi { get; set; }
        /// <summary>
        /// XmlIgnore keeps these interface views out of the XML, so each channel object is written
        /// once, under its concrete property, and is not read back twice.
        /// </summary>
        [XmlIgnore]
        public IParam CfiInternal { get { return this.Cfi; } }
        [XmlIgnore]
        public IDci DciInternal { get { return this.Dci; } }
        [XmlIgnore]
        public IParam BchInternal { get { return this.Bch; } }
        [XmlIgnore]
        public IHiParam HiInternal { get { return this.Hi; } }
        /// <summary>
        /// Returns the DlSch array itself as IParam[] through array covariance, not a copy; storing
        /// an element that is not a Ch_DLSCH through this view throws ArrayTypeMismatchException,
        /// and a null DlSch gives null.
        /// </summary>
        [XmlIgnore]
        public IParam[] DlSchInternal { get { return this.DlSch; } }
    }
    [Serializable]
    public class UplinkParam : LinkParam, IAdvancedUplinkParam
    {
        public bool PuschDFTswap { get; set; }
        public Ch_ULSCH UlSch { get; set; }
        public Ch_PUCCH Pucch { get; set; }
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
        /// Same pattern as DownlinkParam: these are interface views of Pucch and UlSch, left out of
        /// the XML and sharing the stored instances.
        /// </summary>
        [XmlIgnore]
        public IPucchParam PucchInternal { get { return this.Pucch; } }
        [XmlIgnore]
        public IULSchParam UlSchInternal { get { return this.UlSch; } }
    }
    public class MimoITUChannel
    {
        /// <summary>
        /// A jagged array exposed as a public field rather than a property; XmlSerializer still
        /// handles public fields, and each inner array may have its own length.
        /// </summary>
        public FadingPath[][] StaticPathProfile;
    }

    /// <summary>
    /// Root object: DownlinkDb and UplinkDb are the concrete, serialized members, while
    /// DownlinkDbInternal and UplinkDbInternal return those same objects for code that works
    /// through IAdvancedModel.
    /// </summary>
    [Serializable]
    public class LteTddAdvancedRepository : IAdvancedModel
    {
        public decimal BaseWaveformLength { get; set; }
        public DownlinkParam DownlinkDb { get; set; }
        public UplinkParam UplinkDb { get; set; }
        public MimoITUChannel MimoChannel { get; set; }
        public bool State { get; set; }
        public decimal ChipRate { get; set; }
        public ChConfigSet ConfigurationSet { get; set; }
        public int WaveGenLength { get; set; }
        /// <summary>
        /// Stored flag only; no setter here raises it when ConfigurationSet changes, so callers
        /// must set it themselves.
        /// </summary>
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
        public bool FadingChannelState { get; set; }
        public FadingChannelType FadingChannelType { get; set; }
        public decimal NumberOfOutput { get; set; }
        public int TxAntennaNum { get; set; }
        /// <summary>
        /// Uses FRC_DownlinkConfigurationType, a different type from LinkParam.FRCConfiguration, so
        /// this value and the per-link ones are stored separately.
        /// </summary>
        public FRC_DownlinkConfigurationType FRCConfiguration { get; set; }
        [XmlIgnore]
        public IAdvancedDownlinkParam DownlinkDbInternal { get { return this.DownlinkDb; } }
        [XmlIgnore]
        public IAdvancedUplinkParam UplinkDbInternal { get { return this.UplinkDb; } }
    }
}
