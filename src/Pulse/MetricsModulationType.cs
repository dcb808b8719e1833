using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.Pulse
{
    /// <summary>
    /// Set or enable if this modulation type is assumed.
    /// When the modulation type is disabled, the modulation specific metrics and traces are not calculated and retained.
    /// </summary>
    public enum MetricsModulationType
    {
        /// <summary>
        /// Unmodulated RF pulse.
        /// </summary>
        [ScpiName("CW")]
        [EnumGuiName("PulseMetricsModulationCW")]
        CW,

        /// <summary>
        /// Linear FM (chirp).
        /// </summary>
        [ScpiName("LFM")]
        [EnumGuiName("PulseMetricsModulationLfm")]
        Lfm,

        /// <summary>
        /// Triangular FM.
        /// </summary>
        [ScpiName("TFM")]
        [EnumGuiName("PulseMetricsModulationTfm")]
        Tfm,

        /// <summary>
        /// Barker phase code.
        /// </summary>
        [ScpiName("BARKer")]
        [EnumGuiName("PulseMetricsModulationBarker")]
        Barker,

        /// <summary>
        /// Binary phase shift keying.
        /// </summary>
        [ScpiName("BPSK")]
        [EnumGuiName("PulseMetricsModulationBpsk")]
        Bpsk,

        /// <summary>
        /// Quaternary phase shift keying.
        /// </summary>
        [ScpiName("QPSK")]
        [EnumGuiName("PulseMetricsModulationQpsk")]
        Qpsk,

        /// <summary>
        /// Frank phase code.
        /// </summary>
        [ScpiName("FRANk")]
        [EnumGuiName("PulseMetricsModulationFrank")]
        Frank,

        /// <summary>
        /// P1 phase code.
        /// </summary>
        [ScpiName("P1Code")]
        [EnumGuiName("PulseMetricsModulationP1Code")]
        P1Code,

        /// <summary>
        /// P2 phase code.
        /// </summary>
        [ScpiName("P2Code")]
        [EnumGuiName("PulseMetricsModulationP2Code")]
        P2Code,

        /// <summary>
        /// P3 phase code.
        /// </summary>
        [ScpiName("P3Code")]
        [EnumGuiName("PulseMetricsModulationP3Code")]
        P3Code,

        /// <summary>
        /// P4 phase code.
        /// </summary>
        [ScpiName("P4Code")]
        [EnumGuiName("PulseMetricsModulationP4Code")]
        P4Code,
    }
}
