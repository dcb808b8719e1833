// Stand-in for the host platform's data model: DigitalVideoChanelPlanSerializer (BriroDor.Serialize).
namespace BriroDor.Serialize
{
    public class DigitalVideoChanelPlanSerializer
    {
        public DigitalVideoChanelPlanSerializer(global::Keysight.SA.Data.DataDictionary p0, object p1) { }
        public DigitalVideoChanelPlanSerializer() { }
    }
}
