/*
 * Holds an advanced uplink setup as one serializable object: cell, prefix and hopping settings,
 * PUCCH and sounding parameters, plus two channel holders for power and state. The concrete
 * Ch_PUCCH and Ch_ULSCH properties are what the XML serializer reads and writes. The XmlIgnore
 * views hand the same objects to callers as IParam. No member checks or derives anything, so
 * ranges are whatever the caller stores.
 */
using System;

namespace BriroDor.Measurements.Lte.FddScp.AdvancedUL7
{
    [Serializable]
    public class ELte7AdvancedULRepository : IAdvancedUplinkModel
    {
        #region Members of ELteUplinkRepository
        public int CellID { get; set; }

        public CyclicPrefix CyclicPrefix { get; set; }

        public double FreqOffset { get; set; }

        public Boolean HalfSubcarrierShiftState { get; set; }

        public HoppingType Hopping { get; set; }

        public double Power { get; set; }

        public Ch_PUCCH Pucch { get; set; }

        /// <summary>
        /// Returns the very object held in Pucch, not a copy, so changes made through it show in
        /// Pucch. It is null until Pucch is set, and XmlIgnore keeps it out of the XML.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public IParam PucchInternal { get { return Pucch; } }

        public Boolean PucchAutoCalc { get; set; }

        public Decimal PucchDeltaShift { get; set; }

        public Decimal PucchN_CS { get; set; }

        public Decimal PucchN_RB { get; set; }

        public Decimal PucchN2 { get; set; }

        public Boolean PuschAutoCalc { get; set; }

        public Decimal PuschDeltaSS { get; set; }

        public Boolean PuschDFTswap { get; set; }

        public Decimal PuschDMRS1 { get; set; }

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

        public TransmissionBandwidth TransBW { get; set; }

        public Ch_ULSCH UlSch { get; set; }

        /// <summary>
        /// Shares the UlSch reference in the same way as PucchInternal and is null if UlSch was
        /// never assigned.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public IParam UlSchInternal { get { return UlSch; } }
        #endregion

    }

    public class Ch_PUCCH : IParam
    {
        #region Members of IPhyCh
        public double Power { get; set; }

        public Boolean State { get; set; }
        #endregion
    }

    public class Ch_ULSCH : IParam
    {
        #region Members of IPhyCh
        public double Power { get; set; }

        public Boolean State { get; set; }
        #endregion
    }
}
