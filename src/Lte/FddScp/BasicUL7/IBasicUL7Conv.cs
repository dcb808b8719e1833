/*
 * Holds a basic uplink setup as one serializable object, covering cell, hopping, PUCCH, PUSCH and
 * sounding settings and arrays of channel and resource-block entries. Each entry array is
 * serialized through its concrete element type. Each is also exposed through an XmlIgnore property
 * typed by the matching interface. Only the DMRS view computes anything, turning the enum into an
 * int that is never below zero. The entry classes just store values.
 */
using System;
using System.Linq;

namespace BriroDor.Measurements.Lte.FddScp.BasicUL7
{
    [Serializable]
    public class ELte7BasicULRepository : IBasicUplinkModel
    {
        #region Members of ELteUplinkRepository
        public int CellID { get; set; }

        public CyclicPrefix CyclicPrefix { get; set; }

        public double FreqOffset { get; set; }

        public Boolean HalfSubcarrierShiftState { get; set; }

        public HoppingType Hopping { get; set; }

        public PhyChParam[] PhyCh { get; set; }

        /// <summary>
        /// PhyCh returned uncopied as IUplinkPhyChParam[] by array covariance, so a null PhyCh
        /// gives null. Writing an element of a different implementing type through it throws
        /// ArrayTypeMismatchException.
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
        /// Stored by reference, so changes to its elements by the caller after assignment are seen
        /// here.
        /// </summary>
        public int[] PuschCurrentTxNb { get; set; }

        public Decimal PuschDeltaSS { get; set; }

        public Boolean PuschDFTswap { get; set; }

        public Decimal PuschDMRS1 { get; set; }

        public CommonPuschDMRS2Type PuschDMRS2 { get; set; }

        /// <summary>
        /// Takes the enum's underlying integer and raises anything negative to zero. For example,
        /// -1 becomes 0 and 1 stays 1. Being XmlIgnore, it is recomputed from PuschDMRS2 on each
        /// read rather than serialized.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int PuschDMRS2Internal { get { return Math.Max((int)PuschDMRS2, 0);  }  }

        public Boolean PuschFreqHopping { get; set; }

        public PuschFrequencyHoppingMode PuschFreqHoppingMode { get; set; }

        public PuschFrequencyHoppingType PuschFreqHoppingType{ get; set; }

        public Decimal PuschHoppingOffset { get; set; }

        public Decimal PuschNumOfSubBands { get; set; }

        public RbParam[] Rbgs { get; set; }

        /// <summary>
        /// Uncopied covariant view of Rbgs; null stays null.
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
        /// Uncopied covariant view of TrCh, with the same rules as PhyChInternal.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public ITrChParam[] TrChInternal { get { return TrCh; } }

        public WaveformGenerationLength WaveGenLength { get; set; }
        #endregion
    }

    /// <summary>
    /// One uplink physical-channel entry. Cyclic-shift, group, sequence, orthogonal and VRB values
    /// come in first and second slot pairs that are stored independently.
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
    /// One resource-block entry. The frame, group and slot fields are free-form strings with no
    /// validation in this class.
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
        /// Field behind State, false until assigned.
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
