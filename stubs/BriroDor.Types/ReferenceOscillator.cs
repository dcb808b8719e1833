// Stand-in for the host platform's data model: ReferenceOscillator (BriroDor.Types).
namespace BriroDor.Types
{
    public enum ReferenceOscillator
    {
        Internal,
        External,
        OneDot6G,
        UseExternal,
    }
}
