// Stand-in for the host platform's services: CurrDetectorPower (BriroDor.Names).
namespace BriroDor.Names
{
    public class CurrDetectorPower
    {
    }
}
