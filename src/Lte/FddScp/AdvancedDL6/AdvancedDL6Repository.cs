/*
 * Holds one downlink configuration as plain data and also exposes its channel objects through
 * interface-typed, read-only views. Each view getter returns the very object or array stored in
 * the matching concrete property, so a change made through either side is seen by both, and a null
 * channel comes back as null. The views carry [XmlIgnore], so XML serialization writes each
 * channel only under its concrete property.
 */
using System;
using System.Xml.Serialization;
using Keysight.Ccl.Api.UI.Scpi;

namespace BriroDor.Measurements.Lte.FddScp.AdvancedDL6
{
    public class Ch_BCH : IParam
    {
        public double Power { get; set; }
        public bool State { get; set; }
    }

    public class Ch_CFI : IParam
    {
        public double Power { get; set; }
        public bool State { get; set; }
    }

    public class Ch_DCI : IDci
    {
        public int[] PdcchAllocation { get; set; }
        public double Power { get; set; }
        public bool State { get; set; }
    }

    /// <summary>
    /// Implementing IParam is what lets DlSchInternal hand out the DlSch array as IParam[].
    /// </summary>
    public class Ch_DLSCH : IParam
    {
        public double Power { get; set; }
        public bool State { get; set; }
    }

    public class Ch_HI : IParam
    {
        public double Power { get; set; }
        public bool State { get; set; }
    }

    [Serializable]
    public class ELte6AdvancedDLRepository : IAdvancedDownlinkModel
    {
        public AntennaNumber Antenna { get; set; }
        public Ch_BCH Bch { get; set; }
        public int CellID { get; set; }
        public PDSCHCellSpecificRatio CellSpecificRatio { get; set; }
        public Ch_CFI Cfi { get; set; }
        public CyclicPrefix CyclicPrefix { get; set; }
        public Ch_DCI Dci { get; set; }
        public Ch_DLSCH[] DlSch { get; set; }
        public double FreqOffset { get; set; }
        public Ch_HI Hi { get; set; }
        public NumberOfAntenna NumOfAntenna { get; set; }
        public double Power { get; set; }
        public decimal PschPower { get; set; }
        public decimal RefSigPower { get; set; }
        public decimal SschPower { get; set; }
        public SSTransmitAntennaPort SSTransAntennaPort { get; set; }
        public TransmissionBandwidth TransBW { get; set; }

        [XmlIgnore]
        public IParam CfiInternal
        {
            get
            {
                return this.Cfi;
            }
        }

        [XmlIgnore]
        public IDci DciInternal
        {
            get
            {
                return this.Dci;
            }
        }

        [XmlIgnore]
        public IParam BchInternal
        {
            get
            {
                return this.Bch;
            }
        }

        [XmlIgnore]
        public IParam HiInternal
        {
            get
            {
                return this.Hi;
            }
        }

        /// <summary>
        /// Returns the Ch_DLSCH[] itself through array covariance, not a converted copy; storing an
        /// IParam of any other class into this array throws ArrayTypeMismatchException at run time.
        /// </summary>
        [XmlIgnore]
        public IParam[] DlSchInternal
        {
            get
            {
                return this.DlSch;
            }
        } 
    }
}
