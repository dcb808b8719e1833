using BriroDor.Types;

namespace BriroDor.Measurements.CustomOfdm
{
    /// <summary>
    /// Modulation format.
    /// </summary>
    public enum ModFormat
    {
        /// <summary>
        /// Not specified
        /// </summary>
        [EnumGuiName("***")]
        NOT_SPECIFIED = 0,

        /// <summary>
        /// None
        /// </summary>
        [EnumGuiName("None")]
        NONE = 1,

        /// <summary>
        /// Default
        /// </summary>
        DEFAULT = 2,

        /// <summary>
        /// BPSK on I
        /// </summary>
        [EnumGuiName("BPSK")]
        BPSK_I = 11,

        /// <summary>
        /// BPSK on Q
        /// </summary>
        [EnumGuiName("BPSK")]
        BPSK_Q = 12,

        /// <summary>
        /// BPSK rotated by +45 degrees
        /// </summary>
        [EnumGuiName("BPSK")]
        BPSK_PLUS45 = 13,

        /// <summary>
        /// BPSK rotated by -45 degrees
        /// </summary>
        [EnumGuiName("BPSK")]
        BPSK_MINUS45 = 14,

        /// <summary>
        /// QPSK
        /// </summary>
        [EnumGuiName("QPSK")]
        QPSK = 20,

        /// <summary>
        /// QPSK rotated by +45 degrees
        /// </summary>
        [EnumGuiName("QPSK")]
        QPSK_PLUS45 = 21,

        /// <summary>
        /// 8PSK
        /// </summary>
        [EnumGuiName("8PSK")]
        PSK8 = 22,

        /// <summary>
        /// 8QAM
        /// </summary>
        [EnumGuiName("8QAM")]
        QAM8 = 30,

        /// <summary>
        /// 8QAM rotated by +45 degrees
        /// </summary>
        [EnumGuiName("8QAM")]
        QAM8_PLUS45 = 31,

        /// <summary>
        /// 16QAM
        /// </summary>
        [EnumGuiName("16QAM")]
        QAM16 = 32,

        /// <summary>
        /// 32QAM
        /// </summary>
        [EnumGuiName("32QAM")]
        QAM32 = 33,

        /// <summary>
        /// 64QAM
        /// </summary>
        [EnumGuiName("64QAM")]
        QAM64 = 34,

        /// <summary>
        /// 128QAM
        /// </summary>
        [EnumGuiName("128QAM")]
        QAM128 = 35,

        /// <summary>
        /// 256QAM
        /// </summary>
        [EnumGuiName("256QAM")]
        QAM256 = 36,

        /// <summary>
        /// 4QAM
        /// </summary>
        [EnumGuiName("4QAM")]
        QAM4 = 37,

        /// <summary>
        /// 512QAM
        /// </summary>
        [EnumGuiName("512QAM")]
        QAM512 = 38,

        /// <summary>
        /// 1024QAM
        /// </summary>
        [EnumGuiName("1024QAM")]
        QAM1024 = 39,

        /// <summary>
        /// 4-level PAM on I
        /// </summary>
        [EnumGuiName("PAM")]
        PAM4_I = 41,

        /// <summary>
        /// 4-level PAM on Q
        /// </summary>
        [EnumGuiName("PAM")]
        PAM4_Q = 42,

        /// <summary>
        /// 2048QAM
        /// </summary>
        [EnumGuiName("2048QAM")]
        QAM2048 = 45,

        /// <summary>
        /// 4096QAM
        /// </summary>
        [EnumGuiName("4096QAM")]
        QAM4096 = 46,

        /// <summary>
        /// 8192QAM
        /// </summary>
        [EnumGuiName("8192QAM")]
        QAM8192 = 47,

        /// <summary>
        /// 16384QAM
        /// </summary>
        [EnumGuiName("16384QAM")]
        QAM16384 = 48,

        /// <summary>
        /// 32768QAM
        /// </summary>
        [EnumGuiName("32768QAM")]
        QAM32768 = 49,

        /// <summary>
        /// 65536QAM
        /// </summary>
        [EnumGuiName("65536QAM")]
        QAM65536 = 50,

        /// <summary>
        /// 8PSK rotated by +45 degrees
        /// </summary>
        [EnumGuiName("8PSK")]
        PSK8_PLUS45 = 61,

        /// <summary>
        /// SCMA
        /// </summary>
        [EnumGuiName("SCMA")]
        SCMA = 62,

        /// <summary>
        /// To be determined
        /// </summary>
        TBD = 90,

        /// <summary>
        /// Detection failed
        /// </summary>
        [EnumGuiName("FAILED")]
        DETECTION_FAILED = 92,

        /// <summary>
        /// Not exist
        /// </summary>
        [EnumGuiName("***")]
        NOT_EXIST = 99
    }
}
