// Stand-in for the host platform's data model: WLSSpectrumType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum WLSSpectrumType
    {
        Mirror,
        unInverted,
    }
}
