// Stand-in for the host platform's data model: FullAdaptiveOff (BriroDor.Types).
namespace BriroDor.Types
{
    public enum FullAdaptiveOff
    {
        Off,
        Adaptive,
        Full,
    }
}
