// Stand-in for the host platform's data model: IDataSerializer (BriroDor.Serialize).
namespace BriroDor.Serialize
{
    public interface IDataSerializer
    {
    }
}
