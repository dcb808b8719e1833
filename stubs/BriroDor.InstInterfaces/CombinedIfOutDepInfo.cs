// Stand-in for the host platform's data model: CombinedIfOutDepInfo (BriroDor.InstInterfaces), the rule
// of the measurement's IF output; a measurement that routes more to the IF output takes and gives
// back those hardware resources in its overrides.
namespace BriroDor.InstInterfaces
{
    public class CombinedIfOutDepInfo : global::Common.DR.DependencyInfo
    {
        public CombinedIfOutDepInfo(global::BriroDor.Application.IMeasurement measurement) { Measurement = measurement; }
        public global::BriroDor.Application.IMeasurement Measurement { get; }
        protected virtual bool AcquireSystemResourceLocks(IPhysicsResourceLockProvider iprlp) { return true; }
        protected virtual bool ReleaseFromSystemResourceLocks(IPhysicsResourceLockProvider iprlp) { return true; }
        protected readonly global::System.Collections.Generic.List<string> _auxIfResourceList = new global::System.Collections.Generic.List<string>();
    }
}
