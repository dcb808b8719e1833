// Stand-in for the host platform's data model: AnalogOutDemodTypeDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class AnalogOutDemodTypeDepInfo
    {
        public AnalogOutDemodTypeDepInfo(object p0, string p1) { }
    }
}
