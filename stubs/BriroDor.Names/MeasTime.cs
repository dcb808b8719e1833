// Stand-in for the host platform's services: MeasTime (BriroDor.Names).
namespace BriroDor.Names
{
    public class MeasTime
    {
    }
}
