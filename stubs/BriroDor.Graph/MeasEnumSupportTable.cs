// Stand-in for the host platform's graphs and drawing engine: MeasEnumSupportTable (BriroDor.Graph).
namespace BriroDor.Graph
{
    public class MeasEnumSupportTable<T>
    {
        public MeasEnumSupportTable() { }
        public MeasEnumSupportTable(object p0) { }
    }
}
