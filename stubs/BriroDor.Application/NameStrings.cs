// Stand-in for the host platform's services: NameStrings (BriroDor.Application).
namespace BriroDor.Application
{
    public class NameStrings
    {
    }
}
