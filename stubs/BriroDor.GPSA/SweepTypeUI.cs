// Stand-in for the host platform's services: SweepTypeUI (BriroDor.GPSA), the sweep types offered to the user. The members are the
// names the measurements use.
namespace BriroDor.GPSA
{
    public enum SweepTypeUI
    {
        Auto,
        FFT,
        None,
        Sweep,
        Swept,
        // The swept analyzer's rules name its swept sweep type (the "Swept" button, SWEep) Normal as well.
        Normal = Sweep,
    }
}
