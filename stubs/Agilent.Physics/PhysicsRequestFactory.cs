// Stand-in for the host platform's physics and hardware layer: PhysicsRequestFactory (Agilent.Physics)
// makes a new request of the kind it is asked for by name; the caller casts it to that request type.
namespace Agilent.Physics
{
    public class PhysicsRequestFactory
    {
        private static readonly System.Collections.Generic.Dictionary<string, System.Type> Kinds = new System.Collections.Generic.Dictionary<string, System.Type>
        {
            { "SweptBuckets", typeof(Agilent.SAPhysics.SweptBuckets.SweptBucketsRequest) },
            { "IQPairs", typeof(Agilent.SAPhysics.IQPairs.IQPairsRequest) },
            { "CompatibleSources", typeof(Agilent.SAPhysics.SourceCapability.CompatibleSourcesRequest) },
            { "RFAutoRanging", typeof(BriroDor.MACServices.RFAutoRangingRequest) },
            { "HWCapability", typeof(Agilent.SAPhysics.HWCapability.HWCapabilityRequest) },
            { "RealTimeSA", typeof(BriroDor.MeasUI.RealTime.RealTimeSARequest) },
            { "SourceCapability", typeof(Keysight.SA.Data.SourceCapabilityRequest) },
        };

        public Agilent.SAPhysics.Alignment.AlignmentRequest ConstructAlignment(string name) { return new Agilent.SAPhysics.Alignment.AlignmentRequest(); }

        public object ConstructRequest(string name)
        {
            return Kinds.TryGetValue(name ?? "", out var type) ? System.Activator.CreateInstance(type) : null;
        }
    }
}
