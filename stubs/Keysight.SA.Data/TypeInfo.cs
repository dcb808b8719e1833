// Stand-in for the host platform's data model: TypeInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class TypeInfo
    {
        public TypeInfo(object p0, string p1) { }
    }
}
