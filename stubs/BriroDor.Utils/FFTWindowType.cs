// Stand-in for the host platform's services: FFTWindowType (BriroDor.Utils).
namespace BriroDor.Utils
{
    public enum FFTWindowType
    {
        FlatTop,
    }
}
