// Stand-in for the host platform's data model: SAQuantityUIAdapter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SAQuantityUIAdapter
    {
        public SAQuantityUIAdapter(object p0) { }
        public global::Keysight.Ccl.Api.UI.SAAmplitudeDataElement DataElement { get; set; }
        public object ExternalUnitDataElement { get; set; }
        public object Format { get; set; }
        public string FormattedValue { get; set; }
        public object SuffixText { get; set; }
        public bool SuppressUnitDisplay { get; set; }
        public object Unit { get; set; }
        public object UnitDataElement { get; set; }
    }
}
