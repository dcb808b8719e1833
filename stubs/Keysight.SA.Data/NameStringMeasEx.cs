// Stand-in for the host platform's data model: NameStringMeasEx (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class NameStringMeasEx
    {
        public static object ArbXValuesForTraces { get; set; }
        public static object FreqValidMax { get; set; }
        public static object FreqValidMin { get; set; }
    }
}
