// Stand-in for the host platform's data model: OnOffAuto (BriroDor.Types).
namespace BriroDor.Types
{
    public enum OnOffAuto
    {
        On,
        Auto,
    }
}
