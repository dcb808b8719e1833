// Stand-in for the host platform's services: EnumParameterNameStrings (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class EnumParameterNameStrings
    {
    }
}
