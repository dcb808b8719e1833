// Stand-in for the host platform's data model: ContinuousMode (BriroDor.Types).
namespace BriroDor.Types
{
    public enum ContinuousMode
    {
    }
}
