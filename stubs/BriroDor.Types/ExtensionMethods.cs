// Stand-in for the host platform's data model: ExtensionMethods (BriroDor.Types).
namespace BriroDor.Types
{
    public class ExtensionMethods
    {
    }
}
