// Stand-in for the host platform's services: LimitPassEnum (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public enum LimitPassEnum
    {
    }
}
