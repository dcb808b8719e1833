// Stand-in for the host platform's services: UserTrace (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class UserTrace
    {
    }
}
