// Stand-in for the host platform's data model: DataFileType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum DataFileType
    {
    }
}
