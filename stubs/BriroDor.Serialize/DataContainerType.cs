// Stand-in for the host platform's data model: DataContainerType (BriroDor.Serialize).
namespace BriroDor.Serialize
{
    public enum DataContainerType
    {
    }
}
