// Stand-in for the host platform's physics and hardware layer: ActiveResults (Agilent.SAPhysics.RealTimeSA),
// the set of results a real-time acquisition is asked to produce.
namespace Agilent.SAPhysics.RealTimeSA
{
    [System.Flags]
    public enum ActiveResults
    {
        None = 0,
        Spectrum = 1 << 0,
        Density = 1 << 1,
        InternalDensity = 1 << 2,
        DensityTrace = 1 << 3,
        Spectrogram = 1 << 4,
        Powergram = 1 << 5,
        PowerVsTime = 1 << 6,
        Peaktable = 1 << 7,
        LevelTrigger = 1 << 8,
        RealTime = 1 << 9,
        Clrw = 1 << 10,
    }
}
