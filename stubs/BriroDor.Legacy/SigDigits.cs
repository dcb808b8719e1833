// Stand-in for the host platform's services: SigDigits (BriroDor.Legacy).
namespace BriroDor.Legacy
{
    public class SigDigits
    {
    }
}
