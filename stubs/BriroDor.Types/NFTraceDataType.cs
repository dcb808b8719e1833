// Stand-in for the host platform's data model: NFTraceDataType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum NFTraceDataType
    {
    }
}
