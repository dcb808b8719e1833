// Stand-in for the host platform's services: IPlatformDatabase (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public interface IPlatformDatabase
    {
    }
}
