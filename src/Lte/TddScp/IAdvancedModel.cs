/*
 * Extends IModel's frequency offset and power with the full settings of an advanced waveform:
 * bandwidth, cyclic prefix, cell identity, configuration sets, uplink-downlink and special
 * subframe configuration, oversampling, filtering, clipping, antennas and fading. The downlink and
 * uplink parameter trees are getter-only, so callers edit them through their own members and
 * cannot replace them.
 */
namespace BriroDor.Measurements.Lte.TddScp
{
    public interface IAdvancedModel : IModel
    {
        bool State { get; set; }

        TransmissionBandwidth TransBW { get; set; }
        CyclicPrefix CyclicPrefix { get; set; }
        int CellIdGroup { get; set; }
        CellIdSector CellIdSector { get; set; }
        ChConfigSet ConfigurationSet { get; set; }
        /// <summary>
        /// This is FRC_DownlinkConfigurationType, not the FRCConfigurationType on
        /// IAdvancedDownlinkParam, so a value cannot be assigned from one to the other without
        /// conversion.
        /// </summary>
        FRC_DownlinkConfigurationType FRCConfiguration { get; set; }
        int UplinkDownlinkConfiguration { get; set; }
        int SpecialSubframeConfiguration { get; set; }

        decimal OversamplingRatio { get; set; }
        OversampleRatioType OversampleType { get; set; }
        decimal BaseWaveformLength { get; set; }
        /// <summary>
        /// This is an int here, while IBasicModel and IPrachModel use the WaveformGenerationLength
        /// enum.
        /// </summary>
        int WaveGenLength { get; set; }
        decimal ReCalcCarrPowRatio_dB { get; set; }
        SamplingRateType SamplingRate { get; set; }

        bool BBFilter { get; set; }
        FilterType Filter { get; set; }
        decimal FilterAlpha { get; set; }
        decimal FilterBbT { get; set; }
        decimal SymbolRolloff { get; set; }
        decimal PreClipPercent { get; set; }
        decimal PostClipPercent { get; set; }

        int TxAntennaNum { get; set; }
        decimal ChipRate { get; set; }
        decimal NumberOfOutput { get; set; }

        decimal InitialPhase { get; set; }
        decimal TimingOffset { get; set; }
        SubcarrierSpacing SubCarrSpacing { get; set; }
        int ResourceBlockSize { get; set; }
        bool IsConfigurationSetModified { get; set; }

        bool FadingChannelState { get; set; }
        FadingChannelType FadingChannelType { get; set; }

        IAdvancedDownlinkParam DownlinkDbInternal { get; }
        IAdvancedUplinkParam UplinkDbInternal { get; }
    }
}
