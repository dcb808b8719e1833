// Stand-in for the host platform's data model: DataSerializerBase (BriroDor.Serialize).
namespace BriroDor.Serialize
{
    public class DataSerializerBase
    {
    }
}
