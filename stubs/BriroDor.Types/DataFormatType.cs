// Stand-in for the host platform's data model: DataFormatType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum DataFormatType
    {
    }
}
