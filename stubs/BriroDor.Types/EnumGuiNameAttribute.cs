// Stand-in for the host platform's data model: EnumGuiNameAttribute (BriroDor.Types).
namespace BriroDor.Types
{
    public class EnumGuiNameAttribute : System.Attribute
    {
    }
}
