/*
 * Holds a basic uplink setup as one serializable object: cell and hopping settings, PUCCH, PUSCH
 * and sounding parameters, and arrays of physical-channel, resource-block and transport-channel
 * entries. Each array property is typed with this namespace's concrete class for the XML
 * serializer. An XmlIgnore companion returns the same array through its interface element type.
 * The one computed member turns the PUSCH DMRS enum into an int, and all other members store and
 * return values as given.
 */
using System;

namespace BriroDor.Measurements.Lte.FddScp.BasicUL5
{
    [Serializable]
    public class ELte5BasicULRepository : IBasicUplinkModel
    {
        #region Members of ELteUplinkRepository
        public int CellID { get; set; }

        public CyclicPrefix CyclicPrefix { get; set; }

        public double FreqOffset { get; set; }

        public Boolean HalfSubcarrierShiftState { get; set; }

        public HoppingType Hopping { get; set; }

        public PhyChParam[] PhyCh { get; set; }

        /// <summary>
        /// Returns the PhyCh array itself, viewed as IUplinkPhyChParam[] by array covariance. No
        /// copy is made, and a null PhyCh gives null. Writing an element of another implementing
        /// type through this view throws ArrayTypeMismatchException.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public IUplinkPhyChParam[] PhyChInternal { get { return PhyCh; } }

        public double Power { get; set; }

        public Boolean PucchAutoCalc { get; set; }

        public Decimal PucchDeltaShift { get; set; }

        public Decimal PucchN_CS { get; set; }

        public Decimal PucchN_RB { get; set; }

        public Decimal PucchN1 { get; set; }

        public Decimal PucchN2 { get; set; }

        public Boolean PuschAutoCalc { get; set; }

        /// <summary>
        /// This array is kept by reference, so later changes to its elements by the caller change
        /// what this object holds.
        /// </summary>
        public int[] PuschCurrentTxNb { get; set; }

        public Decimal PuschDeltaSS { get; set; }

        public Boolean PuschDFTswap { get; set; }

        public Decimal PuschDMRS1 { get; set; }

        public PuschDMRS2Type PuschDMRS2 { get; set; }

        /// <summary>
        /// Casts the enum straight to its underlying integer with no range check. XmlIgnore keeps
        /// this derived value out of the XML, so only PuschDMRS2 is written and read.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int PuschDMRS2Internal { get { return (int)PuschDMRS2; } }

        public Boolean PuschFreqHopping { get; set; }

        public PuschFrequencyHoppingMode PuschFreqHoppingMode { get; set; }

        public PuschFrequencyHoppingType PuschFreqHoppingType { get; set; }

        public Decimal PuschHoppingOffset { get; set; }

        public Decimal PuschNumOfSubBands { get; set; }

        public RbParam[] Rbgs { get; set; }

        /// <summary>
        /// Uncopied covariant view of Rbgs, with the same rules as PhyChInternal.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public IRbParam[] RbgsInternal { get { return Rbgs; } }


        public Decimal RNTI { get; set; }


        public Decimal SRBandwidth { get; set; }

        public Decimal SRBWConfiguration { get; set; }

        public Decimal SRConfigurationIndex { get; set; }

        public Decimal SRCyclicShift { get; set; }

        public Decimal SRFreqDomainPos { get; set; }

        public Boolean SRFreqHopping { get; set; }

        public Decimal SRHoppingBW { get; set; }

        public double SRPower { get; set; }

        public Boolean SRState { get; set; }

        public Decimal SRSubframeConfiguration { get; set; }

        public Decimal SRTransmissionComb { get; set; }

        public Boolean State { get; set; }

        public TransmissionBandwidth TransBW { get; set; }

        public TrChParam[] TrCh { get; set; }

        /// <summary>
        /// Covariant view of TrCh; it is null when TrCh is unset.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public ITrChParam[] TrChInternal { get { return TrCh; } }

        public WaveformGenerationLength WaveGenLength { get; set; }
        #endregion
    }

    /// <summary>
    /// One uplink physical-channel entry. Per-slot values come in pairs for the first and second
    /// slot, and nothing ties the two values of a pair together.
    /// </summary>
    public class PhyChParam : IUplinkPhyChParam
    {
        #region Members of IPhyCh
        public Decimal CyclicShiftFor1stSlot { get; set; }

        public Decimal CyclicShiftFor2ndSlot { get; set; }

        public Decimal DmrsCyclicShiftFor1stSlot { get; set; }

        public Decimal DmrsCyclicShiftFor2ndSlot { get; set; }

        public Decimal DmrsGroupIndexForSlot0 { get; set; }

        public Decimal DmrsGroupIndexForSlot1 { get; set; }

        public double DmrsPower { get; set; }

        public Decimal DmrsSeqIndexForSlot0 { get; set; }

        public Decimal DmrsSeqIndexForSlot1 { get; set; }

        public PucchFormat Format { get; set; }

        public Decimal GroupIndexFor1stSlot { get; set; }

        public Decimal GroupIndexFor2ndSlot { get; set; }

        public Boolean MapToHigherLayer { get; set; }

        public String Name { get; set; }

        public Decimal OthogonalIndexFor1stSlot { get; set; }

        public Decimal OthogonalIndexFor2ndSlot { get; set; }

        public double Power { get; set; }

        public String RbGroups { get; set; }

        public Boolean State { get; set; }

        public Decimal VRBOffsetFor1stSlot { get; set; }

        public Decimal VRBOffsetFor2ndSlot { get; set; }

        public Decimal VRBSize { get; set; }
        #endregion
    }

    /// <summary>
    /// One resource-block entry. RbFrame, RbGroup and RbSlotNumber are free strings, so any format
    /// or range rules belong to whoever reads them.
    /// </summary>
    public class RbParam : IRbParam
    {
        #region Members of IRb
        public ModulationType Modulation { get; set; }

        public double Power { get; set; }

        public String RbFrame { get; set; }

        public String RbGroup { get; set; }

        public String RbSlotNumber { get; set; }

        public Boolean State { get; set; }
        #endregion
    }

    public class TrChParam : ITrChParam
    {
        #region Members of ITrCh
        public String Name { get; set; }
        public String PhyChannels { get; set; }

        public double Power { get; set; }

        /// <summary>
        /// Backing field behind State, false until assigned.
        /// </summary>
        Boolean state;
        public Boolean State
        {
            get { return state; }
            set { state = value; }
        }
        #endregion
    }
}
