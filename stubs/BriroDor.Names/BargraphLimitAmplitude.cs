// Stand-in for the host platform's services: BargraphLimitAmplitude (BriroDor.Names).
namespace BriroDor.Names
{
    public class BargraphLimitAmplitude
    {
    }
}
