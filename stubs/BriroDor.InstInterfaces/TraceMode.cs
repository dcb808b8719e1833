// Stand-in for the host platform's data model: TraceMode (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public enum TraceMode
    {
        Blank,
        Clear,
        ContinuousSweep,
        GatedRealTime,
        Maxhold,
        Minhold,
        NormalRealTime,
        SingleSweep,
        Unknown,
        View,
    }
}
