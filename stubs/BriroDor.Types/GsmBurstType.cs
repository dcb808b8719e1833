// Stand-in for the host platform's data model: GsmBurstType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum GsmBurstType
    {
    }
}
