// Stand-in for the host platform's data model: PropertyApiAttribute (BriroDor.Data).
namespace BriroDor.Data
{
    public class PropertyApiAttribute : System.Attribute
    {
    }
}
