// Stand-in for the host platform's data model: SerializeService (BriroDor.Serialize).
namespace BriroDor.Serialize
{
    public class SerializeService
    {
    }
}
