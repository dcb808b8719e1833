/*
 * Holds a basic downlink setup as one serializable object, covering cell, antenna, synchronisation
 * and power settings and three entry arrays. Physical-channel, resource-block and
 * transport-channel entries are serialized through their concrete array properties. XmlIgnore
 * companions return the same arrays under interface element types. Nothing here computes,
 * validates or links values, so consistency is up to whoever fills the object.
 */
using System;

namespace BriroDor.Measurements.Lte.FddScp.BasicDL7
{
    [Serializable]
    public class ELte7BasicDLRepository : IBasicDownlinkModel
    {
        #region Members of ELteDownlinkRepository
        public AntennaNumber Antenna { get; set; }

        public int CellID { get; set; }

        public PDSCHCellSpecificRatio CellSpecificRatio { get; set; }

        public CyclicPrefix CyclicPrefix { get; set; }

        public double FreqOffset { get; set; }

        public NumberOfAntenna NumOfAntenna { get; set; }

        public PhyChParam[] PhyCh { get; set; }

        /// <summary>
        /// The concrete PhyChParam[] is returned as IDownlinkPhyChParam[] by array covariance,
        /// without copying. A null PhyCh yields null. Assigning an element of another implementing
        /// type through this view throws ArrayTypeMismatchException at run time.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public IDownlinkPhyChParam[] PhyChInternal { get { return PhyCh; } }

        public double Power { get; set; }

        public Decimal PschPower { get; set; }

        public RbParam[] Rbgs { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public IRbParam[] RbgsInternal { get { return Rbgs; } }


        public Decimal RefSigPower { get; set; }

        public Decimal SschPower { get; set; }

        public SSTransmitAntennaPort SSTransAntennaPort { get; set; }

        public TransmissionBandwidth TransBW { get; set; }

        public TrChParam[] TrCh { get; set; }

        /// <summary>
        /// Returns the TrCh array itself under its interface type; it is null when TrCh is unset.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public ITrChParam[] TrChInternal { get { return TrCh; } }

        public WaveformGenerationLength WaveGenLength { get; set; }
        #endregion
    }

    public class PhyChParam : IDownlinkPhyChParam
    {
        #region Members of IPhyCh
        public Boolean MapToHigherLayer { get; set; }
        public String Name { get; set; }
        public int[] PdcchAllocation { get; set; }
        public PhichAllocation PhichAllocation { get; set; }
        public PhichDuration PhichDuration { get; set; }

        public double Power { get; set; }

        public String RbGroups { get; set; }

        public Boolean State { get; set; }
        #endregion
    }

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
        /// Backing field read and written by State; it starts false.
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
