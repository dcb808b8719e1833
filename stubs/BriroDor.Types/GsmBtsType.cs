// Stand-in for the host platform's data model: GsmBtsType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum GsmBtsType
    {
    }
}
