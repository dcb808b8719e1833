// Stand-in for the host platform's services: Is97d98dBandClass (BriroDor.Names).
namespace BriroDor.Names
{
    public class Is97d98dBandClass
    {
    }
}
