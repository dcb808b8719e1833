/*
 * Holds one LTE TDD signal configuration as plain serializable data. LteTddBasicRepository carries
 * the waveform, sampling, filter and cell settings. It also holds one DownlinkParam and one
 * UplinkParam, and each of those inherits arrays of transport-channel, physical-channel and RB
 * entries from LinkParam. No member computes or checks anything, so properties can be set in any
 * order, and any array or nested object left unset stays null. XmlSerializer writes the public
 * read/write properties, while the [XmlIgnore] getters give interface-typed callers the same
 * arrays without adding XML elements.
 */
using System;
using System.Xml.Serialization;
using BriroDor.Vsa.LTE;

namespace BriroDor.Measurements.Lte.TddScp.LteTdd3Basic
{
	/// <summary>
	/// The four arrays are separate properties, and nothing here keeps their lengths equal. Code
	/// that reads them by a shared index must check each array's length itself, and any of them may
	/// be null.
	/// </summary>
	[Serializable]
	public class Ch_PDCCH_Tx
	{
		public bool[] PdcchState      { get; set; }
		public string[] PdcchData     { get; set; }
		public PdcchFormat[] PdcchFormat { get; set; }
		public int[] PdcchCCEOffset   { get; set; }
	}

	/// <summary>
	/// The group and sequence indexes are stored exactly as set, with no range check. PhichHI stays
	/// null until it is assigned.
	/// </summary>
	[Serializable]
	public class Ch_PHICH_Tx
	{
		public bool PhichState        { get; set; }
		public int PhichGrpIndex      { get; set; }
		public int PhichSeqIndex      { get; set; }
		public PhichHiType[] PhichHI  { get; set; }
	}

	/// <summary>
	/// Shared base of both link classes. The arrays use concrete element types so XmlSerializer can
	/// write them, and the derived classes expose them again through interface-typed getters.
	/// </summary>
	[Serializable]
	public class LinkParam : ILinkParam
	{
		public bool State						 { get; set; }
		public LinkType LinkType				 { get; set; }
		public NumberOfAntenna NumOfAntenna		 { get; set; }
		public AntennaNumber Antenna		 { get; set; }
		public TrChParam[] TrCh					 { get; set; }
		public PhyChParam[] PhyCh				 { get; set; }
		public RbParam[] Rbgs					 { get; set; }
	}

    [Serializable]
    public class DownlinkParam : LinkParam, IBasicDownlinkParam
    {
        public bool RefSigState				 { get; set; }
        public decimal RefSigPower 			 { get; set; }
        public bool PschState				 { get; set; }
        public decimal PschPower				 { get; set; }
        public bool SschState				 { get; set; }
        public decimal SschPower				 { get; set; }
        public SSTransmitAntennaPort SSTransAntennaPort	 { get; set; }
        public PDSCHCellSpecificRatio CellSpecificRatio  { get; set; }
        public decimal RSTP                   			 { get; set; }
        public decimal OSTP                   			 { get; set; }
        public TMConfigurationType TMConfiguration		 { get; set; }

        /// <summary>
        /// Returns the PhyCh array itself, not a copy, seen as IPhyChParam[] through array
        /// covariance. XmlSerializer cannot handle interface-typed members, so without [XmlIgnore]
        /// building the serializer would fail. Writing an element through this view that is not a
        /// PhyChParam throws ArrayTypeMismatchException.
        /// </summary>
        [XmlIgnore]
        public IPhyChParam[] DownlinkPhyChInternal
        {
            get
            {
                return PhyCh;
            }
        }

        /// <summary>
        /// Same reference as Rbgs, so it is null whenever Rbgs is unset. Elements stored through it
        /// must be RbParam instances.
        /// </summary>
        [XmlIgnore]
        public IRbParam[] RbgsInternal
        {
            get
            {
                return Rbgs;
            }
        }

        /// <summary>
        /// Same reference as TrCh, so it is null whenever TrCh is unset. Elements stored through it
        /// must be TrChParam instances.
        /// </summary>
        [XmlIgnore]
        public ITrChParam[] TrChInternal
        {
            get
            {
                return TrCh;
            }
        }
    }

    /// <summary>
    /// Uplink counterpart of DownlinkParam. It adds the SR-prefixed settings and exposes the
    /// inherited arrays under its own interface.
    /// </summary>
    [Serializable]
    public class UplinkParam : LinkParam, IBasicUplinkParam
    {
        public bool PuschDFTswap        { get; set; }
        public bool SRState             { get; set; }
        public decimal SRPower 			{ get; set; }
        /// <summary>
        /// The SR integers are not validated here, so any int value is stored and written to XML
        /// unchanged.
        /// </summary>
        public int SRSubframeConfiguration { get; set; }
        public HoppingType SRHopping    { get; set; }
        public int SRnSRS               { get; set; }
        public int SRConfigurationIndex { get; set; }
        public int SRBandwidthConfiguration { get; set; }
        public int SRBandwidth          { get; set; }
        public bool SRMaxUpPts          { get; set; }
        /// <summary>
        /// Null until assigned. Its length is not tied to any other setting in this class.
        /// </summary>
        public int[] SRNumOfPrach4      { get; set; }
        public int SROffset             { get; set; }
        public int SRnRRC               { get; set; }
        public int SRHoppingBandwidth   { get; set; }

        /// <summary>
        /// Returns the inherited PhyCh array by reference, so changes to its elements are seen by
        /// both views. [XmlIgnore] keeps this interface-typed member away from XmlSerializer.
        /// </summary>
        [XmlIgnore]
        public IPhyChParam[] UplinkPhyChInternal
        {
            get
            {
                return PhyCh;
            }
        }

        [XmlIgnore]
        public IRbParam[] RbgsInternal
        {
            get
            {
                return Rbgs;
            }
        }

        [XmlIgnore]
        public ITrChParam[] TrChInternal
        {
            get
            {
                return TrCh;
            }
        }
    }

    /// <summary>
    /// Root object of one configuration. DownlinkDb and UplinkDb default to null, and XmlSerializer
    /// omits null reference members, so a new repository serializes without link elements.
    /// </summary>
    [Serializable]
    public class LteTddBasicRepository : IBasicModel
    {
        public decimal BaseWaveformLength { get; set; }
        public DownlinkParam DownlinkDb               { get; set; }
        public UplinkParam UplinkDb                   { get; set; }

        public bool State							 { get; set; }

        public decimal ChipRate						 { get; set; }
        public ChConfigSet ConfigurationSet			 { get; set; }
        /// <summary>
        /// Plain flag. Nothing here sets it when ConfigurationSet changes, so callers keep the two
        /// in step themselves.
        /// </summary>
        public bool IsConfigurationSetModified		 { get; set; }
        public WaveformGenerationLength WaveGenLength { get; set; }
        public decimal OversamplingRatio			 { get; set; }
        public OversampleRatioType OversampleType    { get; set; }
        public SamplingRateType SamplingRate		 { get; set; }
        public decimal PreClipPercent				 { get; set; }
        public decimal PostClipPercent				 { get; set; }
        public decimal FreqOffset					 { get; set; }
        public decimal Power  						 { get; set; }
        public decimal TimingOffset					 { get; set; }
        public decimal InitialPhase		             { get; set; }
        public decimal SymbolRolloff				 { get; set; }
        public bool BBFilter						 { get; set; }
        public FilterType Filter					 { get; set; }
        public decimal FilterAlpha					 { get; set; }
        public decimal FilterBbT					 { get; set; }
        public int UplinkDownlinkConfiguration		 { get; set; }
        public int SpecialSubframeConfiguration		 { get; set; }
        public CellIdSector CellIdSector			 { get; set; }
        public int CellIdGroup						 { get; set; }
        public TransmissionBandwidth TransBW         { get; set; }
        public SubcarrierSpacing SubCarrSpacing  	 { get; set; }
        public int ResourceBlockSize				 { get; set; }
        public CyclicPrefix CyclicPrefix			 { get; set; }
        public decimal ReCalcCarrPowRatio_dB  		 { get; set; }

        /// <summary>
        /// Interface view of DownlinkDb that returns the same object or null. It is excluded from
        /// XML because its type is an interface.
        /// </summary>
        [XmlIgnore]
        public IBasicDownlinkParam DownlinkDbInternal
        {
            get
            {
                return DownlinkDb;
            }
        }
        [XmlIgnore]
        public IBasicUplinkParam UplinkDbInternal
        {
            get
            {
                return UplinkDb;
            }
        }
    }
    /// <summary>
    /// Base element type of LinkParam.PhyCh. RbGroups, Data and HigherLayerChannelNumber are kept
    /// as raw text, and nothing in this class parses them.
    /// </summary>
    [Serializable]
    public class PhyChParam : IPhyChParam
    {
        public bool State					 { get; set; }
        public string Name					 { get; set; }
        public decimal Power				 { get; set; }
        public string Data					 { get; set; }
        public ModulationType Modulation	 { get; set; }
        public int RNTI						 { get; set; }
        public bool MapToHigherLayer		 { get; set; }
        public string RbGroups				 { get; set; }
        public string HigherLayerChannelNumber { get; set; }
        public bool Scrambling				 { get; set; }
    }

    /// <summary>
    /// Downlink physical-channel entry. Because it derives from PhyChParam, it can be stored in the
    /// PhyCh array.
    /// </summary>
    [Serializable]
    public class DlPhyChParam : PhyChParam, IDownlinkPhyChParam
    {
        public bool PdcchTxCouple				 { get; set; }
        public int[] PdcchAllocation			 { get; set; }
        public PhichDuration PhichDuration		 { get; set; }
        public PhichMiDefinition PhichMiDefinition { get; set; }
        public int[] PhichMaxGrpNums		     { get; set; }
        public PhichAllocation PhichAllocation	 { get; set; }
        /// <summary>
        /// Jagged array: each inner Ch_PHICH_Tx array is allocated separately. Inner arrays can
        /// differ in length or be null even when the outer array is set.
        /// </summary>
        public Ch_PHICH_Tx[][] PhichTxParam      { get; set; }
        public Ch_PDCCH_Tx[] PdcchTxParam        { get; set; }
    }

    /// <summary>
    /// Uplink physical-channel entry. Its integer offsets and indexes are stored unchecked,
    /// defaulting to 0.
    /// </summary>
    [Serializable]
    public class UlPhyChParam : PhyChParam, IUplinkPhyChParam
    {
        public int DmrsDeltaSsForPusch			 { get; set; }
        public decimal DmrsPower  			     { get; set; }
        public int DmrsN1forPusch	    		 { get; set; }
        public int DmrsN2forPusch	    		 { get; set; }
        public int RbOffsetForPuschSlot0		 { get; set; }
        public int RbOffsetForPuschSlot1		 { get; set; }
        public PucchFormat Format				 { get; set; }
        public int PucchN_RB					 { get; set; }
        public int PucchN_CS					 { get; set; }
        public int N1forPucch					 { get; set; }
        public int N2forPucch					 { get; set; }
        /// <summary>
        /// Raw text with no parsing or format check in this class.
        /// </summary>
        public string HArqAck					 { get; set; }
        public int DeltaShiftForPucch			 { get; set; }
        public HoppingType Hopping				 { get; set; }
    }
    
    /// <summary>
    /// Element type of LinkParam.Rbgs. RbFrame, RbSlotNumber and RbGroup are strings rather than
    /// numbers, so values are kept exactly as written and are never range-checked here.
    /// </summary>
    [Serializable]
    public class RbParam : IRbParam
    {
        public bool State						 { get; set; }
        public decimal Power				 { get; set; }
        public string Data					 { get; set; }
        public bool MapToHigherLayer		 { get; set; }
        public ModulationType Modulation	 { get; set; }
        public string RbFrame                { get; set; }
        public string RbSlotNumber			 { get; set; }
        public string RbGroup				 { get; set; }
        public string HigherLayerChannelNumber { get; set; }
    }
}
