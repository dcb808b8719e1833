// Stand-in for the host platform's services: RbwShape (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class RbwShape
    {
    }
}
