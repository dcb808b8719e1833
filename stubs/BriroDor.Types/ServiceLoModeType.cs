// Stand-in for the host platform's data model: ServiceLoModeType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum ServiceLoModeType
    {
    }
}
