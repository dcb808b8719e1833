// Stand-in for the host platform's services: CurrDetectorBarPower (BriroDor.Names).
namespace BriroDor.Names
{
    public class CurrDetectorBarPower
    {
    }
}
