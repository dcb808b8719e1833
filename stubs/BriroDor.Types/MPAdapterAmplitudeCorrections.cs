// Stand-in for the host platform's data model: MPAdapterAmplitudeCorrections (BriroDor.Types).
namespace BriroDor.Types
{
    public class MPAdapterAmplitudeCorrections
    {
    }
}
