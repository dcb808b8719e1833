// Stand-in for the host platform's VSA engine: OModulationSchemeCode (BriroDor.Vsa.Tdscdma).
namespace BriroDor.Vsa.Tdscdma
{
    public class OModulationSchemeCode
    {
    }
}
