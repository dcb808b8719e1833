// Stand-in for the host platform's data model: NameStringMeasEx (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class NameStringMeasEx
    {
        public const string ArbXValuesForTraces = "ArbXValuesForTraces";
        public const string FreqValidMax = "FreqValidMax";
        public const string FreqValidMin = "FreqValidMin";
    }
}
