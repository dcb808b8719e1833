// Stand-in for the host platform's data model: NameStringVsaEx (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class NameStringVsaEx
    {
        public static object Idx { get; set; }
        public static object TraceHintYOnlySyms { get; set; }
    }
}
