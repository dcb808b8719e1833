// Stand-in for the host platform's services: ILoMapping (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public interface ILoMapping
    {
    }
}
