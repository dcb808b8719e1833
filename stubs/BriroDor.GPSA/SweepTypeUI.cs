// Stand-in for the host platform's services: SweepTypeUI (BriroDor.GPSA), the sweep types offered to the user. The members are the
// names the measurements use.
namespace BriroDor.GPSA
{
    public enum SweepTypeUI
    {
        Auto,
        FFT,
        None,
        Normal,
        Sweep,
        Swept,
    }
}
