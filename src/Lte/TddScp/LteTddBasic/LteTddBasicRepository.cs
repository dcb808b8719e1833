/*
 * Models one LTE TDD signal configuration as plain data for XmlSerializer. LteTddBasicRepository
 * owns the waveform, filter and cell settings plus one downlink and one uplink link object. Each
 * link inherits from LinkParam three arrays: transport-channel (TrChParam), physical-channel
 * (PhyChParam) and RB (RbParam) entries. The link classes also expose these arrays through
 * [XmlIgnore] interface getters that return the same references. No member validates or derives
 * anything, so setting order does not matter, and any array or nested object left unset is null.
 */
using System;
using System.Xml.Serialization;
using BriroDor.Measurements.Lte.TddScp.LteTddBasic;
using BriroDor.Vsa.LTE;


namespace BriroDor.Measurements.Lte.TddScp.LteTddBasic
{
    /// <summary>
    /// These four arrays are independent. Nothing keeps their lengths equal, so any reader that
    /// indexes them together must check each one, including for null.
    /// </summary>
    [Serializable]
    public class Ch_PDCCH_Tx
    {
        public bool[]        PdcchState       { get; set; }
        public string[]      PdcchData      { get; set; }
        public PdcchFormat[] PdcchFormat    { get; set; }
        public int[]         PdcchCCEOffset   { get; set; }
    }

    /// <summary>
    /// Stored as set, with no check on either index. PhichHI is null until assigned.
    /// </summary>
    [Serializable]
    public class Ch_PHICH_Tx
    {
        public bool PhichState { get; set; }
        public int PhichGrpIndex { get; set; }
        public int PhichSeqIndex { get; set; }
        public PhichHiType[] PhichHI { get; set; }
    }

    /// <summary>
    /// Common base for both links. Its arrays use concrete element types so XmlSerializer can write
    /// them directly.
    /// </summary>
    [Serializable]
    public class LinkParam : ILinkParam
    {
        public bool State						 { get; set; }
        public LinkType LinkType				 { get; set; }
        /// <summary>
        /// A decimal, so a fractional value is accepted and round-trips through XML. Nothing here
        /// restricts it to whole numbers.
        /// </summary>
        public decimal FirstMSequence			 { get; set; }
        /// <summary>
        /// Stored without any range check; defaults to 0.
        /// </summary>
        public decimal PreClocking  			 { get; set; }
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
        /// Returns the PhyCh array by reference through array covariance, not a copy. Storing a
        /// non-PhyChParam element through this IPhyChParam[] view throws
        /// ArrayTypeMismatchException. [XmlIgnore] is needed because XmlSerializer rejects
        /// interface-typed members.
        /// </summary>
        [XmlIgnore]
        public IPhyChParam[] DownlinkPhyChInternal {
            get
            {
                return PhyCh;
            }
        }

        /// <summary>
        /// Same array object as Rbgs, and null when Rbgs is unset.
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
        /// Same array object as TrCh, and null when TrCh is unset.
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
    /// Uplink link settings. The SR values are plain stored fields, and none depends on another
    /// inside this class.
    /// </summary>
    [Serializable]
    public class UplinkParam : LinkParam, IBasicUplinkParam
    {
        public bool PuschDFTswap				 { get; set; }
        public bool SRState						 { get; set; }
        public decimal SRPower 					 { get; set; }
        public int SRSubframeConfiguration		 { get; set; }
        public HoppingType SRHopping			 { get; set; }
        public int SRnSRS						 { get; set; }
        public int SRConfigurationIndex			 { get; set; }
        public int SRBandwidthConfiguration		 { get; set; }
        public int SRBandwidth					 { get; set; }
        public bool SRMaxUpPts					 { get; set; }
        /// <summary>
        /// Null until assigned. Its length is not checked against any other field.
        /// </summary>
        public int[] SRNumOfPrach4				 { get; set; }
        public int SROffset						 { get; set; }
        public int SRnRRC						 { get; set; }
        public int SRHoppingBandwidth			 { get; set; }

        /// <summary>
        /// Returns the inherited PhyCh array unchanged, so edits through either property affect the
        /// same elements.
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
    /// Element type of LinkParam.PhyCh. Its text fields are stored raw, and nothing here parses or
    /// validates them.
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
        /// <summary>
        /// An enum rather than a flag. When unset it holds the value 0 of ScramblingType.
        /// </summary>
        public ScramblingType Scrambling	 { get; set; }
        /// <summary>
        /// A decimal, so fractional input is accepted and serialized as written.
        /// </summary>
        public decimal SecondMSequence		 { get; set; }
    }

    /// <summary>
    /// Downlink physical-channel entry. It can sit in the PhyCh array because it derives from
    /// PhyChParam.
    /// </summary>
    [Serializable]
    public class DlPhyChParam : PhyChParam, IDownlinkPhyChParam
    {
        public bool PdcchTxCouple				 { get; set; }
        public int[] PdcchAllocation			 { get; set; }
        public PhichDuration PhichDuration		 { get; set; }
        public PhichMiDefinition PhichMiDefinition { get; set; }
        public int[] PhichMaxGrpNums		 { get; set; }
        public PhichAllocation PhichAllocation	 { get; set; }
        /// <summary>
        /// Jagged array whose inner arrays are allocated one by one. An inner array may be null or
        /// differ in length from its neighbours.
        /// </summary>
        public Ch_PHICH_Tx[][] PhichTxParam      { get; set; }
        public Ch_PDCCH_Tx[] PdcchTxParam        { get; set; }
    }

    /// <summary>
    /// Uplink physical-channel entry. Its integer settings are stored with no range check and
    /// default to 0.
    /// </summary>
    [Serializable]
    public class UlPhyChParam : PhyChParam,IUplinkPhyChParam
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
        public string HArqAck					 { get; set; }
        public int DeltaShiftForPucch			 { get; set; }
        public HoppingType Hopping				 { get; set; }
    }
    
    /// <summary>
    /// Element type of LinkParam.Rbgs. RbFrame, RbSlotNumber and RbGroup are text, so values such
    /// as lists or ranges are kept exactly as typed.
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

    /// <summary>
    /// Element type of LinkParam.TrCh and the concrete type behind TrChInternal. PhyChannels is raw
    /// text that nothing here matches against PhyCh names, so the link between the two arrays is
    /// not enforced in this class.
    /// </summary>
    [Serializable]
    public class TrChParam : ITrChParam
    {
        public bool State					 { get; set; }
        public string Name					 { get; set; }
        public decimal Power				 { get; set; }
        public string Data					 { get; set; }
        public bool MapToHigherLayer		 { get; set; }
        public string PhyChannels           { get; set; }
        public string HigherLayerChannelNumber { get; set; }
        public bool CodingState				 { get; set; }
        /// <summary>
        /// Any int is accepted; a new entry holds 0.
        /// </summary>
        public int RNTI						 { get; set; }
    }

    /// <summary>
    /// Root of one configuration. DownlinkDb and UplinkDb start as null, and XmlSerializer leaves
    /// null reference members out of the XML.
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
        /// Independent flag. Changing ConfigurationSet does not update it here, so callers must set
        /// it themselves.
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
        /// Returns the DownlinkDb object itself, or null, under its interface type. It stays out of
        /// XML because XmlSerializer cannot serialize interface-typed members.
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
}
