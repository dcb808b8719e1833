// Stand-in for the host platform's VSA engine: OModulationSchemeCode (BriroDor.Vsa.Tdscdma).
namespace BriroDor.Vsa.Tdscdma
{
    public class OModulationSchemeCode
    {
        /// <summary>
        /// All five codes are 0 until set.
        /// </summary>
        public static int OModulationSchemeCode_16QAM { get; set; }
        public static int OModulationSchemeCode_8PSK { get; set; }
        public static int OModulationSchemeCode_BPSK { get; set; }
        public static int OModulationSchemeCode_QPSK { get; set; }
        public static int OModulationSchemeCode_UserTestPattern { get; set; }
    }
}
