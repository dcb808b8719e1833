// Stand-in for the host platform's services: the LO mode that ILoMapping.Mapping finds for a phase
// noise option, acquisition and span; null when the table holds no entry, so callers keep their mode.
namespace BriroDor.PlatformDatabase
{
    public sealed class LoModeMapping
    {
        public LoModeMapping(global::Agilent.Physics.LOMode mode) { Mode = mode; }
        public global::Agilent.Physics.LOMode Mode { get; }
        public static implicit operator global::Agilent.Physics.LOMode(LoModeMapping mapping) => mapping.Mode;
    }
}
