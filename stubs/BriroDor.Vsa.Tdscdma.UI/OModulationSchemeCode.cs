// Stand-in for the host platform's VSA engine: OModulationSchemeCode (BriroDor.Vsa.Tdscdma.UI).
namespace BriroDor.Vsa.Tdscdma.UI
{
    public class OModulationSchemeCode
    {
    }
}
