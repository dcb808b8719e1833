// Stand-in for the host platform's physics and hardware layer: Rules (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class Rules
    {
        public class PhysicsTypeRules : global::BriroDor.GPSA.Rules.PhysicsTypeRules
        {
        }
    }
}
