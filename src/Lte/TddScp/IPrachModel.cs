/*
 * Describes a model with only an uplink side, built from PRACH entries. It adds sampling,
 * filtering, clipping and frame settings to IModel's offset and power, but has no cell identity or
 * cyclic prefix.
 */
namespace BriroDor.Measurements.Lte.TddScp
{
    /// <summary>
    /// this interface is used to define the common properties in and out link
    /// </summary>
    public interface IPrachModel : IModel
    {
        decimal BaseWaveformLength { get; set; }
        bool BBFilter { get; set; }
        decimal ChipRate { get; set; }
        bool IsConfigurationSetModified { get; set; }
        OversampleRatioType OversampleType { get; set; }
        decimal OversamplingRatio { get; set; }
        decimal PostClipPercent { get; set; }
        decimal PreClipPercent { get; set; }
        decimal ReCalcCarrPowRatio_dB { get; set; }
        SamplingRateType SamplingRate { get; set; }
        bool State { get; set; }
        decimal SymbolRolloff { get; set; }
        decimal TimingOffset { get; set; }
        TransmissionBandwidth TransBW { get; set; }
        int UplinkDownlinkConfiguration { get; set; }
        WaveformGenerationLength WaveGenLength { get; set; }
        FilterType Filter { get; set; }
        decimal FilterAlpha { get; set; }
        decimal FilterBbT { get; set; }
        decimal InitialPhase { get; set; }

        /// <summary>
        /// This is the only parameter tree; unlike IBasicModel and IAdvancedModel, there is no
        /// downlink counterpart.
        /// </summary>
        IPrachUplinkParam UplinkDbInternal { get; }
    }
}
