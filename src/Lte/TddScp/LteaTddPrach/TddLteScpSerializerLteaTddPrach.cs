using System;
using System.Xml.Serialization;

namespace BriroDor.Measurements.Lte.TddScp.LteaTddPrach
{
    /// <summary>
    /// PRACH preamble settings for this format. Unlike the TDD format, it also holds FrameNumber.
    /// </summary>
    public class PrachParam : IPrachPara, IParam
    {
        // Name.
        public string Name { get; set; }

        // On/OFF.
        public bool State { get; set; }

        // Power.
        public decimal Power { get; set; }

        // Configuration Index.
        public int ConfigIndex { get; set; }

        // Resource Index.
        public int ResourceIndex { get; set; }

        // Preamble Time Offset.
        public PreambleTimeOffset TimeOffset { get; set; }

        // Frequency Offset.
        public int FrequencyOffset { get; set; }

        // Cyclic Shift Set.
        public CyclicShiftSet CyclicShiftSet { get; set; }

        public int PreambleIndex { get; set; }
        public int FrameNumber { get; set; }

        // Root Sequence.
        public int LogicRootSeq { get; set; }

        public int PhyRootSeq { get; set; }
        public int NcsConfig { get; set; }
        public int CyclicShiftV { get; set; }
    }

    /// <summary>
    /// Uplink settings of a PRACH carrier. Its State takes part in the link-type decision when the
    /// file is imported.
    /// </summary>
    [Serializable]
    public class UplinkParam : IPrachUplinkParam, ILinkParam
    {
        // PRACH.
        public bool State { get; set; }

        // Number of Antenna.
        public NumberOfAntenna NumOfAntenna { get; set; }

        // Antenna
        public AntennaNumber Antenna { get; set; }

        // DFT/SC-FDM.
        public bool PrachDFTswap { get; set; }

        // TDD PRACH Configuration Index.
        public int PrachConfigurationIndex { get; set; }

        // TDD PRACH Preamble Auto Calc.
        public bool PrachPreambleAutoCalc { get; set; }

        // TDD PRACH[1 - 64].
        public PrachParam[] Prach { get; set; }

        /// <summary>
        /// Exposes the array through the shared interface. XmlIgnore keeps it out of the XML so
        /// that Prach is written only once.
        /// </summary>
        [XmlIgnore]
        public IPrachPara[] PrachInternal => Prach;
    }

    /// <summary>
    /// Root object read from the serialized repository text. FreqOffset and Power are added to the
    /// generator frequency and amplitude on import.
    /// </summary>
    [Serializable]
    public class LteTddPrachRepository : IPrachModel, IModel
    {
        // Base Waveform Length.
        public decimal BaseWaveformLength { get; set; }

        // TDD Uplink Database.
        public UplinkParam UplinkDb { get; set; }

        // TDD PRACH.
        public bool State { get; set; }

        // Chip Rate :0.96MHz.
        public decimal ChipRate { get; set; }

        // Configuration Set.
        public ChConfigSet ConfigurationSet { get; set; }

        // IsConfigurationSetModified.
        public bool IsConfigurationSetModified { get; set; }

        // Waveform Generation Length.
        public WaveformGenerationLength WaveGenLength { get; set; }

        // Oversampling Ratio.
        public decimal OversamplingRatio { get; set; }

        // Oversampling Ratio Type.
        public OversampleRatioType OversampleType { get; set; }

        // Sampling Rate Type.
        public SamplingRateType SamplingRate { get; set; }

        // Pre-Clipping Percent.
        public decimal PreClipPercent { get; set; }

        // Post-Clipping Percent.
        public decimal PostClipPercent { get; set; }

        // Frequency Offset(-150 - +150 kHz).
        public decimal FreqOffset { get; set; }

        // Power(-30 - +15 dBm).
        public decimal Power { get; set; }

        // Timing Offset(-100 - +100 us).
        public decimal TimingOffset { get; set; }

        // Initial Phase(0 - 359.99 degrees).
        public decimal InitialPhase { get; set; }

        // Roll-Off Ratio.
        public decimal SymbolRolloff { get; set; }

        // BB Filter.
        public bool BBFilter { get; set; }

        // Filter Type.
        public FilterType Filter { get; set; }

        // Filter Alpha,BT.
        public decimal FilterAlpha { get; set; }

        /// <summary>
        /// Paired with FilterAlpha. The stored element name has to match this property name for the
        /// value to be read.
        /// </summary>
        public decimal FilterBbT { get; set; }

        // TDD Uplink-downlink Configuration.
        public int UplinkDownlinkConfiguration { get; set; }

        // Transmission Bandwidth.
        public TransmissionBandwidth TransBW { get; set; }

        // Ratio between the paylaod carrier power and other carrier power
        public decimal ReCalcCarrPowRatio_dB { get; set; }

        /// <summary>
        ///     The aggregation status indicates whether this component carrier is part of an aggregation or not. In diagram, this
        ///     is represented by the Plus Sign (in gray) that is to the left of the Activation Switch.
        /// </summary>
        public bool IsAggregated { get; set; }

        /// <summary>
        ///     The Primary Cell becomes ‘dimmed’ for all secondary component carriers in the configurations.
        /// </summary>
        public bool IsPrimaryCell { get; set; }

        /// <summary>
        /// Interface view of UplinkDb used by the shared code. XmlIgnore stops it being serialized
        /// a second time.
        /// </summary>
        [XmlIgnore] public IPrachUplinkParam UplinkDbInternal => UplinkDb;
    }
}
