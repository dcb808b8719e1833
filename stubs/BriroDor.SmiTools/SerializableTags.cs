// Stand-in for the host platform's services: SerializableTags (BriroDor.SmiTools).
namespace BriroDor.SmiTools
{
    public class SerializableTags
    {
    }
}
