using BriroDor.Types;

namespace BriroDor.Measurements.CustomOfdm
{
    /// <summary>
    /// OFDM modulation type.
    /// </summary>
    public enum OfdmModulationType
    {
        /// <summary>
        /// Auto detect
        /// </summary>
        [EnumGuiName("CommonAuto")]
        AutoDetect,

        /// <summary>
        /// BPSK
        /// </summary>
        [EnumGuiName("Bpsk")]
        Bpsk,

        /// <summary>
        /// QPSK
        /// </summary>
        [EnumGuiName("ModulationQPSK")]
        Qpsk,

        /// <summary>
        /// 8PSK
        /// </summary>
        [EnumGuiName("Modulation8PSK")]
        Psk8,

        /// <summary>
        /// 16QAM
        /// </summary>
        [EnumGuiName("Modulation16QAM")]
        Qam16,

        /// <summary>
        /// 32QAM
        /// </summary>
        [EnumGuiName("Modulation32QAM")]
        Qam32,

        /// <summary>
        /// 64QAM
        /// </summary>
        [EnumGuiName("Modulation64QAM")]
        Qam64,

        /// <summary>
        /// 128QAM
        /// </summary>
        [EnumGuiName("Modulation128QAM")]
        Qam128,

        /// <summary>
        /// 256QAM
        /// </summary>
        [EnumGuiName("Modulation256QAM")]
        Qam256,

        /// <summary>
        /// 512QAM
        /// </summary>
        [EnumGuiName("Modulation512QAM")]
        Qam512,

        /// <summary>
        /// 1024QAM
        /// </summary>
        [EnumGuiName("Modulation1024QAM")]
        Qam1024,

        /// <summary>
        /// 2048QAM
        /// </summary>
        [EnumGuiName("Modulation2048QAM")]
        Qam2048,

        /// <summary>
        /// 4096QAM
        /// </summary>
        [EnumGuiName("Modulation4096QAM")]
        Qam4096
    }
}
