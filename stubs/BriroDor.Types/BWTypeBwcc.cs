// Stand-in for the host platform's data model: BWTypeBwcc (BriroDor.Types).
namespace BriroDor.Types
{
    public enum BWTypeBwcc
    {
        Gauss,
        Norm,
        Auto,
        Rbw_9kHz,
        Rbw_120kHz,
        Rbw_1MHz,
        ThreedB,
        SixdB,
    }
}
