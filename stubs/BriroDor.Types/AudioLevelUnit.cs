// Stand-in for the host platform's data model: AudioLevelUnit (BriroDor.Types).
namespace BriroDor.Types
{
    public enum AudioLevelUnit
    {
        V,
    }
}
