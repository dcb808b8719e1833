// Stand-in for the host platform's measurement engines and signal processing: LimitState (BriroDor.MAC.Sem).
namespace BriroDor.MAC.Sem
{
    public enum LimitState
    {
        Custom,
        Man,
        Std,
        ESCH3,
        IEEE,
        AUTO,
        MANual,
    }
}
