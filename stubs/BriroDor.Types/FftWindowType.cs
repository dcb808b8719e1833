// Stand-in for the host platform's data model: FftWindowType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum FftWindowType
    {
        FlatTop,
        Rectangular,
    }
}
