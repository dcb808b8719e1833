// Stand-in for the host platform's services: WhichTrace (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class WhichTrace
    {
    }
}
