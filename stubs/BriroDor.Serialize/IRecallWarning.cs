// Stand-in for the host platform's data model: IRecallWarning (BriroDor.Serialize).
namespace BriroDor.Serialize
{
    public interface IRecallWarning
    {
    }
}
