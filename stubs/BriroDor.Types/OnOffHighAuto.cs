// Stand-in for the host platform's data model: OnOffHighAuto (BriroDor.Types).
namespace BriroDor.Types
{
    public enum OnOffHighAuto
    {
        Off,
        High,
        Medium,
        Auto,
    }
}
