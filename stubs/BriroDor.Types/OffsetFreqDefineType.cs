// Stand-in for the host platform's data model: OffsetFreqDefineType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum OffsetFreqDefineType
    {
    }
}
