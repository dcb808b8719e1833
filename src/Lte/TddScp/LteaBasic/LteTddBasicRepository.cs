/*
 * Describes one LTE signal configuration as plain serializable data. Besides the TDD link and cell
 * settings, it carries CRS and CSI-RS antenna settings, carrier-aggregation flags and
 * per-transport-channel DMRS settings. LteTddBasicRepository holds the top-level settings and one
 * downlink and one uplink object, and each link inherits transport-channel, physical-channel and
 * RB arrays from LinkParam. [XmlIgnore] getters return those same arrays and objects under
 * interface types for non-XML callers. No member checks or computes anything, so properties can be
 * set in any order, and any array or nested object left unset is null.
 */
using System;
using System.Xml.Serialization;
using BriroDor.Vsa.LTE;

namespace BriroDor.Measurements.Lte.TddScp.LteaBasic{
    /// <summary>
    /// The four arrays are not kept the same length. Reading them by a common index needs a length
    /// and null check on each.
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
    /// Indexes are stored unchecked; PhichHI is null until set.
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
    /// Shared base of the two link classes. Its arrays have concrete element types so XmlSerializer
    /// can write them.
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
        /// <summary>
        /// The CRS and CSI-RS settings are independent properties. Nothing here ties a
        /// NumOf…AntennaPort value to the matching configuration or port value, or makes CSIRSState
        /// gate the other CSI-RS fields. Consumers must check those combinations themselves.
        /// </summary>
        public CRSAntennaConfiguration CRSAntennaConfig	 { get; set; }
        public CRSAntennaPort CRSAntennaPort    { get; set; }
        public CSIRSAntennaConfiguration CSIRSAntennaConfig { get; set; }
        public CSIRSAntennaPort CSIRSAntennaPort { get; set; }
        /// <summary>
        /// These CSI-RS numbers are decimals, so a fractional value is accepted and serialized as
        /// written. No range or whole-number check is applied.
        /// </summary>
        public decimal CSIRSConfiguration     { get; set; }
        public decimal CSIRSPeriodicity       { get; set; }
        public decimal CSIRSPower			 { get; set; }
        public bool CSIRSState				 { get; set; }
        public decimal CSIRSSubframeConfiguration { get; set; }
        public decimal CSIRSSubframeOffset { get; set; }
        public NumberOfCRSAntennaPort NumOfCRSAntennaPort { get; set; }
        public NumberOfCSIRSAntennaPort NumOfCSIRSAntennaPort { get; set; }
        public decimal RSTP                   { get; set; }
        public decimal OSTP                   { get; set; }
        public TMConfigurationType TMConfiguration { get; set; }

        /// <summary>
        /// Returns the PhyCh array itself under the IPhyChParam[] type by array covariance. Storing
        /// a non-PhyChParam element through it throws ArrayTypeMismatchException. [XmlIgnore] keeps
        /// this interface-typed member away from XmlSerializer.
        /// </summary>
        [XmlIgnore]
        public IPhyChParam[] DownlinkPhyChInternal {
            get
            {
                return PhyCh;
            }
        }

        /// <summary>
        /// The Rbgs array by reference, and null when Rbgs is unset.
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
        /// The TrCh array by reference, and null when TrCh is unset.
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
    /// Uplink link settings. The SR integers have no range checks and default to 0.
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
        /// Null until assigned, with no length rule.
        /// </summary>
        public int[] SRNumOfPrach4				 { get; set; }
        public int SROffset						 { get; set; }
        public int SRnRRC						 { get; set; }
        public int SRHoppingBandwidth			 { get; set; }

        /// <summary>
        /// Returns the inherited PhyCh array unchanged, so edits through either member hit the same
        /// elements.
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
    /// Root of one configuration. DownlinkDb and UplinkDb default to null, and XmlSerializer omits
    /// null reference members, so they appear in XML only once set.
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
        /// Plain flag. Nothing here updates it when ConfigurationSet changes.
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
        /// Two independent flags. Nothing stops IsPrimaryCell being true while IsAggregated is
        /// false, so code that reads both must decide what that pair means.
        /// </summary>
        public bool IsAggregated					 { get; set; }
        public bool IsPrimaryCell					 { get; set; }

        /// <summary>
        /// Returns DownlinkDb itself, or null, under its interface type. It is excluded from XML
        /// because the type is an interface.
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
    /// Element type of LinkParam.PhyCh. Its text fields are kept raw and never parsed here.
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
    /// Downlink physical-channel entry. It can be stored in PhyCh because it derives from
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
        /// Jagged array: each inner array is allocated on its own and may be null or of a different
        /// length.
        /// </summary>
        public Ch_PHICH_Tx[][] PhichTxParam      { get; set; }
        public Ch_PDCCH_Tx[] PdcchTxParam        { get; set; }
    }

    /// <summary>
    /// Uplink physical-channel entry. Its integer settings are stored unchecked and default to 0.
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
        /// Stored like the other PUCCH integers, with no check against Format.
        /// </summary>
        public int N3forPucch					 { get; set; }
        public string HArqAck					 { get; set; }
        public int DeltaShiftForPucch			 { get; set; }
        public HoppingType Hopping				 { get; set; }
    }
    
    /// <summary>
    /// Element type of LinkParam.Rbgs. Frame, slot and group are strings, so values are kept
    /// exactly as typed and never range-checked here.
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
    /// text that nothing here matches to PhyCh names.
    /// </summary>
    [Serializable]
    public class TrChParam : ITrChParam
    {
        public bool State					 { get; set; }
        public string Name					 { get; set; }
        public decimal Power				 { get; set; }
        public string Data                   { get; set; }
        public bool MapToHigherLayer         { get; set; }
        public string PhyChannels            { get; set; }
        public string HigherLayerChannelNumber { get; set; }
        public bool CodingState				 { get; set; }
        public int RNTI						 { get; set; }
        /// <summary>
        /// Each transport-channel entry carries its own DMRS settings. A new entry has RSState
        /// false, RSPower and ScrambleID at 0, and both enums at their value 0.
        /// </summary>
        public DMRSAntennaConfiguration DMRSAntennaConfig { get; set; }
        public DMRSAntennaPort DMRSAntennaPort { get; set; }
        public decimal RSPower             { get; set; }
        public bool RSState                { get; set; }
        /// <summary>
        /// A decimal, so a fractional value is accepted and written to XML as given; no range check
        /// applies.
        /// </summary>
        public decimal ScrambleID          { get; set; }
    }
}
