/*
 * Holds one downlink component-carrier configuration: cell and synchronisation settings, CSI-RS
 * settings, and three arrays of physical-channel, resource-block and transport-channel parameters.
 * Each array is offered again through an [XmlIgnore] getter typed as the matching interface array.
 * These getters return the stored array itself through covariance, so element edits are shared and
 * XML output carries each array once.
 */
using System;
using System.Xml.Serialization;

namespace BriroDor.Measurements.Lte.FddScp.BasicDLA
{
    [Serializable]
    public class ELteABasicDLComponentRepository : ILteAdvancedBasicDownlinkModel
    {
        public AntennaNumber Antenna { get; set; }
        public int CellID { get; set; }
        public PDSCHCellSpecificRatio CellSpecificRatio { get; set; }
        public CyclicPrefix CyclicPrefix { get; set; }
        public double FreqOffset { get; set; }
        public NumberOfAntenna NumOfAntenna { get; set; }
        public PhyChParam[] PhyCh { get; set; }
        public double Power { get; set; }
        public decimal PschPower { get; set; }
        public RbParam[] Rbgs { get; set; }
        public decimal RefSigPower { get; set; }
        public decimal SschPower { get; set; }
        public SSTransmitAntennaPort SSTransAntennaPort { get; set; }
        public TransmissionBandwidth TransBW { get; set; }
        public TrChParam[] TrCh { get; set; }
        public WaveformGenerationLength WaveGenLength { get; set; }
        public bool CSIRSState { get; set; }
        public double CSIRSPower { get; set; }
        public NumberOfCSIRSAntennaPort NumOfCSIRSAntennaPort { get; set; }
        public decimal CSIRSConfiguration { get; set; }
        public decimal CSIRSSubframeConfiguration { get; set; }

        /// <summary>
        /// The runtime array is still PhyChParam[], so storing an IDownlinkPhyChParam that is not a
        /// PhyChParam into the returned array throws ArrayTypeMismatchException.
        /// </summary>
        [XmlIgnore]
        public IDownlinkPhyChParam[] PhyChInternal
        {
            get
            {
                return this.PhyCh;
            }
        }

        [XmlIgnore]
        public IRbParam[] RbgsInternal
        {
            get
            {
                return this.Rbgs;

            }
        }

        [XmlIgnore]
        public ITrChParam[] TrChInternal
        {
            get
            {
                return this.TrCh;
            }
        }

    }
}
