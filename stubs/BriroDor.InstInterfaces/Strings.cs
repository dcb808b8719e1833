// Stand-in for the host platform's data model: Strings (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class Strings
    {
    }
}
