// Stand-in for the host platform's data model: ISaveRecallable (BriroDor.Serialize).
namespace BriroDor.Serialize
{
    public interface ISaveRecallable
    {
    }
}
