// Stand-in for the host platform's data model: FmtMaskType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum FmtMaskType
    {
        Upper,
        Lower,
        SpectralMask,
    }
}
