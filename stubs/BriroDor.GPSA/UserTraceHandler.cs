// Stand-in for the host platform's services: UserTraceHandler (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class UserTraceHandler
    {
    }
}
