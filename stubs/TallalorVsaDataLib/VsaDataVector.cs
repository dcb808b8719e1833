// Stand-in for the host platform's VSA engine: VsaDataVector (TallalorVsaDataLib).
namespace TallalorVsaDataLib
{
    public class VsaDataVector
    {
    }
}
