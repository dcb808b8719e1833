// Stand-in for the host platform's data model: ScpiTable (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ScpiTable
    {
        public static void Remove(object p0) { }
    }
}
