// Stand-in for the host platform's physics and hardware layer: TrackingResultsSerializer (BriroDor.Instrument), the
// serializer of results that a measurement keeps track of; the measurement result serializers derive from it.
namespace BriroDor.Instrument
{
    public class TrackingResultsSerializer : global::BriroDor.Serialize.DataSerializerBase
    {
    }
}
