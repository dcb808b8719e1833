// Stand-in for the host platform's physics and hardware layer: LOMode (Agilent.Physics).
namespace Agilent.Physics
{
    public enum LOMode
    {
        Standard,
        Wide,
        Analog,
        Fundamental,
        TriState,
        MinPhaseNoise,
        AutoDontMove,
        NARROW,
        LowNoise,
        LowSpur,
        Invalid,
    }
}
