// Stand-in for the host platform's data model: AudioRatioUnit (BriroDor.Types).
namespace BriroDor.Types
{
    public enum AudioRatioUnit
    {
        Percentage,
        dBc,
        Dbc,
        Dbno,
    }
}
