// Stand-in for the host platform's data model: Presentation (BriroDor.Types).
namespace BriroDor.Types
{
    public enum Presentation
    {
        Normal,
        Full,
    }
}
