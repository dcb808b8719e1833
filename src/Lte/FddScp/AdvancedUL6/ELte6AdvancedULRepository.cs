/*
 * Holds one uplink configuration as plain data: cell, PUCCH, PUSCH and sounding-reference settings
 * in auto-properties, with the two channel objects also exposed as IParam. The two [XmlIgnore]
 * getters return the stored Pucch and UlSch objects themselves. An edit made through either path
 * lands on the same instance, and XML output writes each channel only once.
 */
using System;
using System.Xml.Serialization;
using Keysight.Ccl.Api.UI.Scpi;

namespace BriroDor.Measurements.Lte.FddScp.AdvancedUL6
{
    [Serializable]
    public class ELte6AdvancedULRepository : IAdvancedUplinkModel
    {
        public int CellID { get; set; }
        public CyclicPrefix CyclicPrefix { get; set; }
        public double FreqOffset { get; set; }
        public bool HalfSubcarrierShiftState { get; set; }
        public HoppingType Hopping { get; set; }
        public double Power { get; set; }
        public Ch_PUCCH Pucch { get; set; }
        /// <summary>
        /// The auto-calculation flags sit beside the values they relate to; nothing here recomputes
        /// or overrides those values when a flag is set.
        /// </summary>
        public bool PucchAutoCalc { get; set; }
        public decimal PucchDeltaShift { get; set; }
        public decimal PucchN_CS { get; set; }
        public decimal PucchN_RB { get; set; }
        public decimal PucchN2 { get; set; }
        public bool PuschAutoCalc { get; set; }
        public decimal PuschDeltaSS { get; set; }
        public bool PuschDFTswap { get; set; }
        public decimal PuschDMRS1 { get; set; }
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
        public TransmissionBandwidth TransBW { get; set; }
        public Ch_ULSCH UlSch { get; set; }

        /// <summary>
        /// This getter compiles only because Ch_PUCCH converts implicitly to IParam; a null Pucch
        /// is returned as null.
        /// </summary>
        [XmlIgnore]
        public IParam PucchInternal
        {
            get
            {
                return this.Pucch;
            }
        }

        [XmlIgnore]
        public IParam UlSchInternal
        {
            get
            {
                return this.UlSch;
            }
        }

    }
}
