// Stand-in for the host platform's data model: _dataSerializers (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class _dataSerializers
    {
        public static void Add(object p0, object p1) { }
        public static bool Contains(object p0) { return default(bool); }
    }
}
