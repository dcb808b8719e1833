// Stand-in for the host platform's data model: UIUsage (BriroDor.Types).
namespace BriroDor.Types
{
    public enum UIUsage
    {
    }
}
