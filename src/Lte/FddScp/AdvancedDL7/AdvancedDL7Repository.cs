/*
 * Holds one downlink configuration that adds positioning reference signal settings and a multicast
 * channel block to the cell, synchronisation and channel fields. Channels live in concrete
 * properties and are mirrored by [XmlIgnore] interface-typed getters that return the same objects.
 * Serialized output therefore lists each channel once, and callers can treat the channel objects
 * uniformly through IParam or IDci. Mch has no such view and is reachable only as its concrete
 * type.
 */
using System;
using System.Xml.Serialization;
using Keysight.Ccl.Api.UI.Scpi;

namespace BriroDor.Measurements.Lte.FddScp.AdvancedDL7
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

    /// <summary>
    /// Implements no interface, so code working through the IParam views never sees it; its
    /// settings are read only through the Mch property.
    /// </summary>
    public class Ch_MCH
    {
        public bool State { get; set; }
        public int MBSFNAreaID { get; set; }
        public decimal MBSFNRSPower { get; set; }
        public int NumOfPDCCHSymbols { get; set; }
        /// <summary>
        /// The caller sets the length and contents of this array, which stays null until assigned.
        /// </summary>
        public int[] AllocBitmap { get; set; }
        public decimal PMCHPower { get; set; }
    }

    [Serializable]
    public class ELte7AdvancedDLRepository : IAdvancedDownlinkModel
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
        /// <summary>
        /// The PRS values are independent fields; nothing here makes PRSState clear or gate the
        /// others, so they keep their values whether it is true or false.
        /// </summary>
        public bool PRSState { get; set; }
        public TransmissionBandwidth PRSBandwidth { get; set; }
        public decimal PRSPower { get; set; }
        public decimal PRSConfigurationIndex { get; set; }
        public PRSNumOfConsecutiveDLSubframesType PRSNumberOfConsecutiveDLSubframes { get; set; }
        public Ch_MCH Mch { get; set; }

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
        /// This is the same array as DlSch, viewed as IParam[] through covariance; writing a
        /// non-Ch_DLSCH element through it throws ArrayTypeMismatchException.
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
