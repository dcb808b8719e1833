// Stand-in for the host platform's physics and hardware layer: LOMode (Agilent.Physics).
namespace Agilent.Physics
{
    public enum LOMode
    {
        AutoDontMove,
        NARROW,
        TriState,
        Fundamental,
        MinPhaseNoise,
        LowSpur,
        LowNoise,
        Invalid,
        Standard,
        Analog,
        Wide,
    }
}
