// Stand-in for the host platform's data model: Lte2DMeasStrings (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class Lte2DMeasStrings
    {
        public const string SummaryValueAttrib = "SummaryValueAttrib";
        public const string SummaryValueDataWidth = "SummaryValueDataWidth";
        public const string SummaryValueLblWidth = "SummaryValueLblWidth";
    }
}
