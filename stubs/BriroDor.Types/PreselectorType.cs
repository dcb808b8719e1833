// Stand-in for the host platform's data model: PreselectorType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum PreselectorType
    {
        Speed,
        External,
        Mmwave,
        Mwave,
        Auto,
    }
}
