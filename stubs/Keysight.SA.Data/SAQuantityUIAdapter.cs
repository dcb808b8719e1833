// Stand-in for the host platform's data model: SAQuantityUIAdapter (Keysight.SA.Data), the text of
// a quantity with a unit (amplitude, frequency, time): the number, then its unit unless that is
// suppressed.
using Keysight.Ccl.Api.UI;

namespace Keysight.SA.Data
{
    public class SAQuantityUIAdapter : SANumericUIAdapter
    {
        public SAQuantityUIAdapter(object dataElement) : base(dataElement as DoubleDataElement) { }
        public SAEnumDataElement ExternalUnitDataElement { get; set; }
        public bool SuppressUnitDisplay { get; set; }
        public string Unit { get; set; }
        // The unit that entered text is parsed in.
        public IEnumParameter UnitDataElement { get; set; } = new EnumParameter();

        public override string FormattedValue
        {
            get
            {
                string text = base.FormattedValue;
                return SuppressUnitDisplay || string.IsNullOrEmpty(Unit) ? text : text + " " + Unit;
            }
        }
    }
}
