// Stand-in for the host platform's data model: SANumericUIAdapter (Keysight.SA.Data), the text of a
// number shown on screen: its data element's value in a .NET format, then the suffix.
using System.Globalization;
using Keysight.Ccl.Api.UI;

namespace Keysight.SA.Data
{
    public class SANumericUIAdapter
    {
        public SANumericUIAdapter(DoubleDataElement dataElement) { DataElement = dataElement; }
        public DoubleDataElement DataElement { get; set; }
        public string Format { get; set; }
        public string SuffixText { get; set; }

        public virtual string FormattedValue
        {
            get
            {
                if (DataElement == null) return "";
                string text = DataElement.Value.ToString(string.IsNullOrEmpty(Format) ? "G" : Format, CultureInfo.InvariantCulture);
                return string.IsNullOrEmpty(SuffixText) ? text : text + " " + SuffixText;
            }
        }
    }
}
