// Stand-in for the host platform's services: RbwFilterBw (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class RbwFilterBw
    {
    }
}
