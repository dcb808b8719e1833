// Stand-in for the host platform's services: WhichLimit (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class WhichLimit
    {
    }
}
