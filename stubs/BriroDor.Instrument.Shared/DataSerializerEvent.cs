// Stand-in for the host platform's physics and hardware layer: DataSerializerEvent (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class DataSerializerEvent
    {
        public DataSerializerEvent(global::System.Action<global::BriroDor.Serialize.IDataSerializer, int> a0) { }
        public DataSerializerEvent() { }
    }
}
