/*
 * Holds one downlink signal configuration as plain data. A top-level repository object keeps
 * scalar cell settings and nested per-channel objects, and each of those is a bag of
 * auto-properties with no logic or validation. Nothing here computes or checks values, so ranges
 * and consistency are left to the code that reads the model. Nested objects and arrays are null
 * until they are assigned.
 */
using System;
using System.Xml.Serialization;
using Keysight.Ccl.Api.UI.Scpi;

namespace BriroDor.Measurements.Lte.FddScp.AdvancedDL5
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
    /// Implements no interface, unlike Ch_BCH, Ch_CFI, Ch_DCI and Ch_HI, so it cannot be passed
    /// where IParam is expected; its per-transmission settings sit in TxParam.
    /// </summary>
    public class Ch_DLSCH
    {
        public string AssignedHarqProcess { get; set; }
        public int NumberOfHarqProcess { get; set; }
        public int NumberOfRetransmission { get; set; }
        public double Power { get; set; }
        public int StartOffset { get; set; }
        public bool State { get; set; }
        /// <summary>
        /// Each element carries one modulation type with a resource-block offset and size; the
        /// array length is whatever the caller assigns.
        /// </summary>
        public Ch_PDSCH[] TxParam { get; set; }
    }

    public class Ch_HI : IParam
    {
        public PhichAllocation PhichAllocation { get; set; }
        public PhichDuration PhichDuration { get; set; }
        public double Power { get; set; }
        public bool State { get; set; }
    }

    public class Ch_PDSCH
    {
        public ModulationType ModType { get; set; }
        public int RbOffset { get; set; }
        public int RbSize { get; set; }
    }

    [Serializable]
    public class ELte5AdvancedDLRepository : IDownlinkModel
    {
        public AntennaNumber Antenna { get; set; }
        public Ch_BCH Bch { get; set; }
        public int CellID { get; set; }
        public PDSCHCellSpecificRatio CellSpecificRatio { get; set; }
        public Ch_CFI Cfi { get; set; }
        public int CodebookIndex { get; set; }
        public CyclicPrefix CyclicPrefix { get; set; }
        public Ch_DCI Dci { get; set; }
        public DiversityMethod DiversityMethod { get; set; }
        public Ch_DLSCH[] DlSch { get; set; }
        public double FreqOffset { get; set; }
        public Ch_HI Hi { get; set; }
        public NumberOfLayers NumberOfLayers { get; set; }
        public NumberOfAntenna NumOfAntenna { get; set; }
        public int NumOfCodeWords { get; set; }
        public double Power { get; set; }
        public PrecodingMethod PrecodingMethod { get; set; }
        /// <summary>
        /// These three power levels are decimal while the channel and overall Power values are
        /// double, so arithmetic mixing them needs an explicit conversion.
        /// </summary>
        public decimal PschPower { get; set; }
        public decimal RefSigPower { get; set; }
        public decimal SschPower { get; set; }
        public SSTransmitAntennaPort SSTransAntennaPort { get; set; }
        public TransmissionBandwidth TransBW { get; set; }
    }
}
