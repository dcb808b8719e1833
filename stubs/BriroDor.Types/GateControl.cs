// Stand-in for the host platform's data model: GateControl (BriroDor.Types).
namespace BriroDor.Types
{
    public enum GateControl
    {
        Off,
        Edge,
        Level,
        External,
        EdgeTrigger,
        LevelTrigger,
        NonInverting,
        Inverting,
        EDGE,
        LEVEL,
        OFF,
        ON,
        kNone,
        edge,
        level,
    }
}
