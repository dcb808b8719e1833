// Stand-in for the host platform's services: FftConfigType (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public enum FftConfigType
    {
    }
}
