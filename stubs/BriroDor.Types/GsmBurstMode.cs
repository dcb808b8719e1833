// Stand-in for the host platform's data model: GsmBurstMode (BriroDor.Types).
namespace BriroDor.Types
{
    public enum GsmBurstMode
    {
    }
}
