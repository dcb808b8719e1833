// Stand-in for the host platform's physics and hardware layer: VsaEvmParamFactory (BriroDor.Instrument.Shared.Utils).
namespace BriroDor.Instrument.Shared.Utils
{
    public class VsaEvmParamFactory
    {
        public static object ModScalerReslutsArray { get; set; }
        public static object OutputPwr { get; set; }
        public static object OutputSemPwr { get; set; }
    }
}
