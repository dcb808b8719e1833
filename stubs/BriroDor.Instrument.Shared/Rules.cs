// Stand-in for the host platform's physics and hardware layer: Rules (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class Rules
    {
        public enum PhysicsTypeRules
        {
            DeEmphasisToTime,
        }
    }
}
