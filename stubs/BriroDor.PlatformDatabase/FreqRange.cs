// Stand-in for the host platform's services: FreqRange (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class FreqRange
    {
    }
}
