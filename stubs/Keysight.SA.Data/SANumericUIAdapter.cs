// Stand-in for the host platform's data model: SANumericUIAdapter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SANumericUIAdapter
    {
        public SANumericUIAdapter(global::Keysight.SA.Data.SADoubleDataElement p0) { }
        public object DataElement { get; set; }
        public object Format { get; set; }
        public string FormattedValue { get; set; }
        public object SuffixText { get; set; }
    }
}
