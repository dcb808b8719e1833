// Stand-in for the host platform's data model: DistortionDisplay (BriroDor.Types).
namespace BriroDor.Types
{
    public enum DistortionDisplay
    {
        dB,
        Percent,
    }
}
