// Stand-in for the host platform's data model: InformationType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum InformationType
    {
        Error,
        Warning,
    }
}
