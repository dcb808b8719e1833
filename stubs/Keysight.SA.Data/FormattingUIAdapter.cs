// Stand-in for the host platform's data model: FormattingUIAdapter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class FormattingUIAdapter
    {
        public static global::Keysight.Ccl.Api.UI.SAEnumDataElement ExternalUnitDataElement { get; set; }
        public static object Format { get; set; }
        public static object SuffixText { get; set; }
        public static object Unit { get; set; }
    }
}
