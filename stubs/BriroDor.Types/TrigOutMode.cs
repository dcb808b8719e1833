// Stand-in for the host platform's data model: TrigOutMode (BriroDor.Types).
namespace BriroDor.Types
{
    public enum TrigOutMode
    {
    }
}
