/*
 * Collects string constants, one per modulation format, each formed from the format name prefixed
 * with "S_"; nothing in this class reads or combines them.
 */
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using BriroDor.Utils;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DDemod
{
    /// <summary>
    /// Holds only const members; their values are compile-time constants copied into any code that
    /// references them, so changing one requires that code to be rebuilt.
    /// </summary>
    public class Keys
    {
        /// <summary>
        /// FSK formats keyed by order: 2, 4, 8 and 16.
        /// </summary>
        public const string DEMOD_SYM_FSK2     = "S_2FSK";
        public const string DEMOD_SYM_FSK4     = "S_4FSK";
        public const string DEMOD_SYM_FSK8     = "S_8FSK";
        public const string DEMOD_SYM_FSK16    = "S_16FSK";
        /// <summary>
        /// QAM formats from 16 up to 4096; the order in which they are declared has no effect on
        /// their values.
        /// </summary>
        public const string DEMOD_SYM_QAM16    = "S_16QAM";
        public const string DEMOD_SYM_QAM32    = "S_32QAM";
        public const string DEMOD_SYM_QAM64    = "S_64QAM";
        public const string DEMOD_SYM_QAM256   = "S_256QAM";
        public const string DEMOD_SYM_QAM128   = "S_128QAM";
        public const string DEMOD_SYM_QAM512   = "S_512QAM";
        public const string DEMOD_SYM_QAM1024  = "S_1024QAM";
        public const string DEMOD_SYM_QAM2048  = "S_2048QAM";
        public const string DEMOD_SYM_QAM4096  = "S_4096QAM";
        /// <summary>
        /// Phase-shift formats follow, including the differential and offset variants.
        /// </summary>
        public const string DEMOD_SYM_QPSK     = "S_QPSK";
        public const string DEMOD_SYM_DQPSK    = "S_DQPSK";
        public const string DEMOD_SYM_P4DQPSK  = "S_P4DQPSK";
        public const string DEMOD_SYM_D8PSK    = "S_D8PSK";
        public const string DEMOD_SYM_P8D8PSK  = "S_P8D8PSK";
        public const string DEMOD_SYM_OQPSK    = "S_OQPSK";
        public const string DEMOD_SYM_SOQPSK   = "S_SOQPSK";
        public const string DEMOD_SYM_PSK8     = "S_8PSK";
        public const string DEMOD_SYM_BPSK     = "S_BPSK";
        public const string DEMOD_SYM_DBPSK    = "S_DBPSK";
        /// <summary>
        /// The remaining keys cover VSB, the PSKEDGE entry, APSK, ASK, MSK and CPMFM formats.
        /// </summary>
        public const string DEMOD_SYM_VSB8     = "S_8VSB";
        public const string DEMOD_SYM_VSB16    = "S_16VSB";
        public const string DEMOD_SYM_PSKEDGE  = "S_PSKEDGE";
        public const string DEMOD_SYM_APSK16   = "S_APSK16";
        public const string DEMOD_SYM_APSK32   = "S_APSK32";
        public const string DEMOD_SYM_ASK2     = "S_ASK2";
        public const string DEMOD_SYM_ASK4     = "S_ASK4";
        public const string DEMOD_SYM_MSK1     = "S_MSK1";
        public const string DEMOD_SYM_MSK2     = "S_MSK2";
        public const string DEMOD_SYM_CPMFM    = "S_CPMFM";
    }
}
