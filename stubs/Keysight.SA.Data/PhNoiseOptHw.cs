// Stand-in for the host platform's data model: PhNoiseOptHw (Keysight.SA.Data), the hardware's
// phase noise optimisations, in the order of the measurements' own choice of them.
namespace Keysight.SA.Data
{
    public enum PhNoiseOptHw
    {
        CloseIn,
        WideOffset,
        FastTuning,
    }
}
