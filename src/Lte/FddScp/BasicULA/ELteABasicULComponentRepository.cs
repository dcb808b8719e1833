/*
 * Holds one uplink component-carrier configuration: cell, PUCCH, PUSCH, sounding-reference and
 * waveform settings, plus arrays of physical-channel, resource-block and transport-channel
 * parameters. The arrays are also exposed as interface-typed arrays through [XmlIgnore] getters
 * that return the stored array itself. PuschDMRS2Internal turns the enum setting into a
 * non-negative integer for callers that need a number.
 */
using System;
using System.Linq;
using System.Xml.Serialization;

namespace BriroDor.Measurements.Lte.FddScp.BasicULA
{
    [Serializable]
    public class ELteABasicULComponentRepository : ILteAdvancedBasicUplinkModel
    {
        public int CellID { get; set; }
        public CyclicPrefix CyclicPrefix { get; set; }
        public double FreqOffset { get; set; }
        public bool HalfSubcarrierShiftState { get; set; }
        public HoppingType Hopping { get; set; }
        public PhyChParam[] PhyCh { get; set; }
        public double Power { get; set; }
        public bool PucchAutoCalc { get; set; }
        public decimal PucchDeltaShift { get; set; }
        public decimal PucchN_CS { get; set; }
        public decimal PucchN_RB { get; set; }
        public decimal PucchN1 { get; set; }
        public decimal PucchN2 { get; set; }
        public bool PuschAutoCalc { get; set; }
        public int[] PuschCurrentTxNb { get; set; }
        public decimal PuschDeltaSS { get; set; }
        public bool PuschDFTswap { get; set; }
        public decimal PuschDMRS1 { get; set; }
        /// <summary>
        /// Serialized as the enum itself; only PuschDMRS2Internal, which XML ignores, gives the
        /// clamped integer.
        /// </summary>
        public CommonPuschDMRS2Type PuschDMRS2 { get; set; }
        public bool PuschFreqHopping { get; set; }
        public PuschFrequencyHoppingMode PuschFreqHoppingMode { get; set; }
        public PuschFrequencyHoppingType PuschFreqHoppingType { get; set; }
        public decimal PuschHoppingOffset { get; set; }
        public decimal PuschNumOfSubBands { get; set; }
        public RbParam[] Rbgs { get; set; }
        public decimal RNTI { get; set; }
        public decimal SRBandwidth { get; set; }
        public decimal SRBWConfiguration { get; set; }
        public decimal SRConfigurationIndex { get; set; }
        public decimal SRCyclicShift { get; set; }
        public decimal SRFreqDomainPos { get; set; }
        public bool SRFreqHopping { get; set; }
        public decimal SRHoppingBW { get; set; }
        public double SRPower { get; set; }
        public bool SRState { get; set; }
        public decimal SRSubframeConfiguration { get; set; }
        public decimal SRTransmissionComb { get; set; }
        public bool State { get; set; }
        public TransmissionBandwidth TransBW { get; set; }
        public TrChParam[] TrCh { get; set; }
        public WaveformGenerationLength WaveGenLength { get; set; }
        public int[] PucchN3 { get; set; }

        /// <summary>
        /// Through array covariance the returned IUplinkPhyChParam[] is still a PhyChParam[], so
        /// storing another implementation into it throws ArrayTypeMismatchException.
        /// </summary>
        [XmlIgnore]
        public IUplinkPhyChParam[] PhyChInternal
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

        /// <summary>
        /// Casts the enum to its underlying integer and clamps anything below zero to 0, so a
        /// member with value -1 yields 0 and one with value 2 yields 2. Every negative member
        /// therefore maps to the same 0 as a member whose value is 0, and callers cannot tell them
        /// apart.
        /// </summary>
        [XmlIgnore]
        public int PuschDMRS2Internal
        {
            get
            {
                return Math.Max((int)PuschDMRS2, 0);
            }
        }

    }
}
