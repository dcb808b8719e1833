// Stand-in for the host platform's data model: IDataSerializerContainer (BriroDor.Serialize).
namespace BriroDor.Serialize
{
    public interface IDataSerializerContainer
    {
    }
}
