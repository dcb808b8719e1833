// Stand-in for the host platform's measurement engines and signal processing: OModulationSchemeIndex (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class OModulationSchemeIndex
    {
        public static int OModulationSchemeIndex_AutoOff { get; set; }
        public static int OModulationSchemeIndex_UseUserValueAndDecode { get; set; }
    }
}
