// Stand-in for the host platform's data model: GateControl (BriroDor.Types), into which several platform enums were merged.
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
        kNone,
        edge,
        level,
        // The emission mask's gate types for the gate control's edge and level.
        OFF = Edge,
        ON = Level,
    }
}
