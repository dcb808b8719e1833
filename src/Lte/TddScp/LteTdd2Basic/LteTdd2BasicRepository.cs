/*
 * Holds the settings of an LTE-TDD basic signal as plain objects. A top-level repository carries
 * waveform-wide values and one downlink and one uplink link object, and each link object carries
 * arrays of transport-channel, physical-channel and resource-block parameter objects. Every class
 * is a set of auto-properties with no logic, so any range or consistency rule on these values has
 * to be kept by the code that fills or reads them. The link classes and the repository add
 * read-only properties that hand out the same objects typed as interfaces. These are marked
 * XmlIgnore, so XML serialization writes the data only through the concrete properties.
 */
namespace BriroDor.Measurements.Lte.TddScp.LteTdd2Basic
{
    using System;
    using System.Web;
    using System.Xml.Serialization;
    using BriroDor.Vsa;

    /// <summary>
    /// Per-transmission PDCCH settings kept as four independent arrays. Nothing here keeps their
    /// lengths equal, so code reading entry i of one array must check that the others reach index
    /// i.
    /// </summary>
    [Serializable]
    public class Ch_PDCCH_Tx
    {
        public bool[] PdcchState { get; set; }
        public string[] PdcchData { get; set; }
        public PdcchFormat[] PdcchFormat { get; set; }
        public int[] PdcchCCEOffset { get; set; }
    };

    /// <summary>
    /// One PHICH entry with an on/off state, a group index, a sequence index and an array of HI
    /// values; DlPhyChParam.PhichTxParam holds these.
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
    /// Settings shared by both link directions. DownlinkParam and UplinkParam derive from it and
    /// re-expose TrCh, PhyCh and Rbgs through interface-typed views.
    /// </summary>
    [Serializable]
    public class LinkParam : ILinkParam
    {
        public bool State { get; set; }                
        public LinkType LinkType { get; set; }                
        public NumberOfAntenna NumOfAntenna { get; set; }                
        public AntennaNumber Antenna { get; set; }                
        public TrChParam[] TrCh { get; set; }                
        /// <summary>
        /// Typed as the base PhyChParam, so one array can hold DlPhyChParam or UlPhyChParam
        /// objects; the actual type of each element is only known at run time.
        /// </summary>
        public PhyChParam[] PhyCh { get; set; }                
        public RbParam[] Rbgs { get; set; }        
    }

    [Serializable]
    public class DownlinkParam : LinkParam,IBasicDownlinkParam
    {
        public bool RefSigState { get; set; }                
        public decimal RefSigPower { get; set; }
        public bool PschState { get; set; }                
        public decimal PschPower { get; set; }
        public bool SschState { get; set; }                
        public decimal SschPower { get; set; }                
        public SSTransmitAntennaPort SSTransAntennaPort { get; set; }
        public PDSCHCellSpecificRatio CellSpecificRatio { get; set; }                
        public decimal RSTP { get; set; }                
        public decimal OSTP { get; set; }                
        public TMConfigurationType TMConfiguration { get; set; }
		
       /// <summary>
       /// Returns the PhyCh array itself through array covariance, not a copy. Element changes made
       /// through this view change the repository, and a null PhyCh gives null. Storing an
       /// IPhyChParam that is not a PhyChParam into it throws ArrayTypeMismatchException.
       /// </summary>
       [XmlIgnore]
        public IPhyChParam[] DownlinkPhyChInternal { get { return PhyCh; } }

        /// <summary>
        /// Same shared-reference covariant view as DownlinkPhyChInternal, here over Rbgs.
        /// </summary>
        [XmlIgnore]
        public IRbParam[] RbgsInternal { get { return this.Rbgs; } }

        /// <summary>
        /// Same shared-reference covariant view, over TrCh.
        /// </summary>
        [XmlIgnore]
        public ITrChParam[] TrChInternal { get { return this.TrCh; } }
    }

    /// <summary>
    /// Uplink side of LinkParam; adds the PUSCH DFT swap flag and the SR-prefixed settings, all
    /// stored without range checks.
    /// </summary>
    [Serializable]
    public class UplinkParam : LinkParam, IBasicUplinkParam
    {
        public bool PuschDFTswap { get; set; }                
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
       /// Shares the base PhyCh array by reference, with the same ArrayTypeMismatchException rule
       /// as the downlink view.
       /// </summary>
       [XmlIgnore]
        public IPhyChParam[] UplinkPhyChInternal { get { return PhyCh; } }

        [XmlIgnore]
        public IRbParam[] RbgsInternal { get { return this.Rbgs; } }

        [XmlIgnore]
        public ITrChParam[] TrChInternal { get { return this.TrCh; } }
    }

    /// <summary>
    /// Settings for one physical channel, and the base of the downlink and uplink variants.
    /// RbGroups and HigherLayerChannelNumber are free strings whose format is left to the code that
    /// parses them.
    /// </summary>
    [Serializable]
    public class PhyChParam : IPhyChParam
    {
        public bool State { get; set; }                
        public string Name { get; set; }                
        public decimal Power { get; set; }                
        public string Data { get; set; }                
        public ModulationType Modulation { get; set; }                
        public int RNTI { get; set; }                
        public bool MapToHigherLayer { get; set; }                
        public string RbGroups { get; set; }                
        public string HigherLayerChannelNumber { get; set; }                
        public bool Scrambling { get; set; }
    }

    /// <summary>
    /// Downlink physical channel; adds the PDCCH allocation and transmit entries and the PHICH
    /// duration, group and allocation settings to the base fields.
    /// </summary>
    [Serializable]
    public class DlPhyChParam : PhyChParam,IDownlinkPhyChParam
    {
        public bool PdcchTxCouple { get; set; }
        public int[] PdcchAllocation { get; set; }                
        public PhichDuration PhichDuration { get; set; }                
        public PhichMiDefinition PhichMiDefinition { get; set; }                
        public int[] PhichMaxGrpNums { get; set; }                
        public PhichAllocation PhichAllocation { get; set; }                
        /// <summary>
        /// Jagged array: each outer entry has its own inner array of Ch_PHICH_Tx, which may differ
        /// in length from the others or be null.
        /// </summary>
        public Ch_PHICH_Tx[][] PhichTxParam { get; set; }                
        public Ch_PDCCH_Tx[] PdcchTxParam { get; set; }
    }

    /// <summary>
    /// Uplink physical channel. It keeps PUSCH-related values (DMRS and per-slot RB offsets) and
    /// PUCCH-related values in one class, all as plain values with no validation.
    /// </summary>
    [Serializable]
    public class UlPhyChParam : PhyChParam, IUplinkPhyChParam
    {       

        public int DmrsDeltaSsForPusch { get; set; }                
        public decimal DmrsPower { get; set; }                
        public int DmrsN1forPusch { get; set; }                
        public int DmrsN2forPusch { get; set; }                
        public int RbOffsetForPuschSlot0 { get; set; }                
        public int RbOffsetForPuschSlot1 { get; set; }                
        public PucchFormat Format { get; set; }                
        public int PucchN_RB { get; set; }                
        public int PucchN_CS { get; set; }                     
        public int N1forPucch { get; set; }                
        public int N2forPucch { get; set; }                
        public string HArqAck { get; set; }                
        public int DeltaShiftForPucch { get; set; }                
        public HoppingType Hopping { get; set; }
    }    

    /// <summary>
    /// Resource-block group settings. RbFrame, RbSlotNumber and RbGroup are strings, so any numeric
    /// meaning is parsed by the reader.
    /// </summary>
    [Serializable]
    public class RbParam : IRbParam
    {
        public bool State { get; set; }                
        public decimal Power { get; set; }                
        public string Data { get; set; }                
        public bool MapToHigherLayer { get; set; }                
        public ModulationType Modulation { get; set; }                
        public string RbFrame { get; set; }                
        public string RbSlotNumber { get; set; }                
        public string RbGroup { get; set; }                
        public string HigherLayerChannelNumber { get; set; }
    }

    /// <summary>
    /// Transport channel settings; PhyChannels is a string naming the physical channels it maps to,
    /// with its format left to the reader.
    /// </summary>
    [Serializable]
    public class TrChParam : ITrChParam
    {
        public bool State { get; set; }                
        public string Name {get; set; }                
        public decimal Power { get; set; }                
        public string Data { get; set; }                
        public bool MapToHigherLayer { get; set; }                
        public string PhyChannels { get; set; }                
        public string HigherLayerChannelNumber { get; set; }                
        public bool CodingState { get; set; }                
        public int RNTI { get; set; }        
    }

    /// <summary>
    /// LTE-TDD Basic Repository class
    /// </summary>
    [Serializable]
    public class LteTddBasicRepository : IBasicModel
    {
        public decimal BaseWaveformLength { get; set; }        
        /// <summary>
        /// DownlinkDbInternal and UplinkDbInternal return these same references, so they are null
        /// whenever these are.
        /// </summary>
        public DownlinkParam DownlinkDb { get; set; }        
        public UplinkParam UplinkDb { get; set; }        
        public bool State { get; set; }        
        public decimal ChipRate { get; set; }        
        public ChConfigSet ConfigurationSet { get; set; }        
        public bool IsConfigurationSetModified { get; set; }        
        /// <summary>
        /// Typed as the WaveformGenerationLength enum here, whereas the advanced repository stores
        /// WaveGenLength as an int.
        /// </summary>
        public WaveformGenerationLength WaveGenLength { get; set; }        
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
        /// <summary>
        /// UplinkDownlinkConfiguration and SpecialSubframeConfiguration are plain ints with no
        /// range check in this class.
        /// </summary>
        public int UplinkDownlinkConfiguration { get; set; }        
        public int SpecialSubframeConfiguration { get; set; }        
        public CellIdSector CellIdSector { get; set; }        
        public int CellIdGroup { get; set; }        
        public TransmissionBandwidth TransBW { get; set; }        
        public SubcarrierSpacing SubCarrSpacing { get; set; }        
        public int ResourceBlockSize { get; set; }        
        public CyclicPrefix CyclicPrefix { get; set; }        
        public decimal ReCalcCarrPowRatio_dB { get; set; }

        /// <summary>
        /// Interface views of the two link objects, excluded from XML serialization so the data is
        /// written once, under DownlinkDb and UplinkDb.
        /// </summary>
        [XmlIgnore]
        public IBasicDownlinkParam DownlinkDbInternal { get { return this.DownlinkDb; } }

        [XmlIgnore]
        public IBasicUplinkParam UplinkDbInternal { get { return this.UplinkDb; } }
    }
}
