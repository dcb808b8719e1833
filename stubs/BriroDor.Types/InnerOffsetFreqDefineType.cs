// Stand-in for the host platform's data model: InnerOffsetFreqDefineType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum InnerOffsetFreqDefineType
    {
    }
}
