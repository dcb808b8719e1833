// Stand-in for the host platform's physics and hardware layer: VsaEvmParamFactory (BriroDor.Instrument.Shared.Utils).
namespace BriroDor.Instrument.Shared.Utils
{
    public class VsaEvmParamFactory
    {
        public static string ModScalerReslutsArray { get; set; }
        public static string OutputPwr { get; set; }
        public static string OutputSemPwr { get; set; }
    }
}
