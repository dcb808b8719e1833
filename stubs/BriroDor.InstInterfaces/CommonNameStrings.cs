// Stand-in for the host platform's data model: CommonNameStrings (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class CommonNameStrings
    {
    }
}
