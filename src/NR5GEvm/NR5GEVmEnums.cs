/*
 * Declares enums for 5G NR EVM settings and results: equalizer and IF-gain choices, a list of
 * modulation-format codes, and choices of waveform, multicarrier filter, filter window and
 * multiple-access scheme. IfGainState carries SCPI and GUI names, ModFormat carries only GUI
 * names, and the other enums carry no attributes.
 */
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using BriroDor.Application.ResourceCatalog;

namespace BriroDor.Measurements.NR5GEvm
{
    public enum EqualizerMode
    {
        EqualWeight = 0,
        LeastSquares = 1
    }

    public enum IfGainState
    {
        [ScpiName("OTHer"), GuiName("Other")]
        Other = 0,
        [ScpiName("HIGH"), GuiName("High Gain")]
        High = 1,
        [ScpiName("LOW"), GuiName("Low Gain")]
        Low = 2
    }

    public enum InitialEqualizerMode
    {
        Automatic = 0,
        Manual = 1
    }

    /// <summary>
    /// Values are explicit codes grouped by family, with gaps between groups. For example, 11 to 14
    /// are BPSK variants, 32 to 39 are QAM orders, and QAM4 is 37. A code therefore cannot be
    /// worked out from a member's position in the list.
    /// </summary>
    public enum ModFormat
    {
        [EnumGuiName("***")]
        NOT_SPECIFIED = 0,
        [EnumGuiName("None")]
        NONE = 1,
        DEFAULT = 2,
        /// <summary>
        /// Several members share one GUI name, such as the four BPSK variants, so a displayed label
        /// cannot be mapped back to a single member. DEFAULT and TBD have no GUI name at all.
        /// </summary>
        [EnumGuiName("BPSK")]
        BPSK_I = 11,
        [EnumGuiName("BPSK")]
        BPSK_Q = 12,
        [EnumGuiName("BPSK")]
        BPSK_PLUS45 = 13,
        [EnumGuiName("BPSK")]
        BPSK_MINUS45 = 14,
        [EnumGuiName("QPSK")]
        QPSK = 20,
        [EnumGuiName("QPSK")]
        QPSK_PLUS45 = 21,
        [EnumGuiName("8PSK")]
        PSK8 = 22,
        [EnumGuiName("8QAM")]
        QAM8 = 30,
        [EnumGuiName("8QAM")]
        QAM8_PLUS45 = 31,
        [EnumGuiName("16QAM")]
        QAM16 = 32,
        [EnumGuiName("32QAM")]
        QAM32 = 33,
        [EnumGuiName("64QAM")]
        QAM64 = 34,
        [EnumGuiName("128QAM")]
        QAM128 = 35,
        [EnumGuiName("256QAM")]
        QAM256 = 36,
        [EnumGuiName("4QAM")]
        QAM4 = 37,
        [EnumGuiName("512QAM")]
        QAM512 = 38,
        [EnumGuiName("1024QAM")]
        QAM1024 = 39,
        [EnumGuiName("PAM")]
        PAM4_I = 41,
        [EnumGuiName("PAM")]
        PAM4_Q = 42,
        [EnumGuiName("2048QAM")]
        QAM2048 = 45,
        [EnumGuiName("4096QAM")]
        QAM4096 = 46,
        [EnumGuiName("8192QAM")]
        QAM8192 = 47,
        [EnumGuiName("16384QAM")]
        QAM16384 = 48,
        [EnumGuiName("32768QAM")]
        QAM32768 = 49,
        [EnumGuiName("65536QAM")]
        QAM65536 = 50,
        [EnumGuiName("8PSK")]
        PSK8_PLUS45 = 61,
        [EnumGuiName("SCMA")]
        SCMA = 62,
        TBD = 90,
        [EnumGuiName("FAILED")]
        DETECTION_FAILED = 92,
        [EnumGuiName("***")]
        NOT_EXIST = 99
    }

    public enum ModulationScheme
    {
        Ofdm = 0,
        FOfdm,
        Fbmc
    }

    public enum MulticarrierFilterSelection
    {
            /// <summary>
            /// Implicit numbering gives Arbitrary 1, WindowedSinc 2 and Remez 3. Inserting a member
            /// before Remez would change its value.
            /// </summary>
            None = 0,
            Arbitrary,
            WindowedSinc,
            Remez
    }

    public enum MulticarrierFilterWindowedSincWindow
    {
            Uniform = 0,
            Hanning,
            Hamming
    }

    public enum MultipleAccessScheme
    {
        None = 0,
        Scma,
        Noma
    }
}
