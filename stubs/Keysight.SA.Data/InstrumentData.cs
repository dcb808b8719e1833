// Stand-in for the host platform's data model: InstrumentData (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class InstrumentData
    {
        public static object KeyNames { get; set; }
    }
}
