// Stand-in for the host platform's services: Database (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class Database
    {
    }
}
