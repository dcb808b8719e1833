// Stand-in for the host platform's VSA engine: OMidambleShitModeIndex (BriroDor.Vsa.Tdscdma).
namespace BriroDor.Vsa.Tdscdma
{
    public class OMidambleShitModeIndex
    {
    }
}
