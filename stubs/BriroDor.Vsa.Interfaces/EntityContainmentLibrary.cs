// Stand-in for the host platform's VSA engine: EntityContainmentLibrary (BriroDor.Vsa.Interfaces).
namespace BriroDor.Vsa.Interfaces
{
    public class EntityContainmentLibrary
    {
    }
}
