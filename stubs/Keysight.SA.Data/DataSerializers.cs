// Stand-in for the host platform's data model: DataSerializers (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class DataSerializers
    {
        public static void Add(global::BriroDor.Serialize.DataContainerType p0, object p1) { }
    }
}
