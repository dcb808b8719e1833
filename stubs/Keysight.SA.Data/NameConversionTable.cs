// Stand-in for the host platform's data model: NameConversionTable (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class NameConversionTable
    {
        public static void Add(string p0, string p1) { }
        public static void Remove(string p0) { }
        public static int Count { get; set; }
    }
}
