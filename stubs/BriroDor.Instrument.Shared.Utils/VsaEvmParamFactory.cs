// Stand-in for the host platform's physics and hardware layer: VsaEvmParamFactory (BriroDor.Instrument.Shared.Utils),
// the names of the result parameters of the modulation results (the keys the measurements' result factories give them).
namespace BriroDor.Instrument.Shared.Utils
{
    public class VsaEvmParamFactory
    {
        public const string ModScalerReslutsArray = "ModScalerReslutsArray";
        public const string OutputPwr = "OutputPwr";
        public const string OutputSemPwr = "OutputSemPwr";
    }
}
