// Stand-in for the host platform's VSA engine: VsaDataVectorClass (TallalorVsaDataLib).
namespace TallalorVsaDataLib
{
    public class VsaDataVectorClass
    {
    }
}
