// Stand-in for the host platform's data model: FrequencyParameter (Keysight.SA.Data), a double parameter
// whose data element is a frequency and whose text carries its unit.
using Keysight.Ccl.Api.UI;

namespace Keysight.SA.Data
{
    public class FrequencyParameter : DoubleParameter, IFrequencyParameter
    {
        protected override DoubleDataElement CreateDataElement() { return new SAFrequencyDataElement(); }
        protected override SANumericUIAdapter CreateUIAdapter(DoubleDataElement element) { return new SAQuantityUIAdapter(element); }
        public new SAFrequencyDataElement DataElement { get { return DataElementCore as SAFrequencyDataElement; } }
        DoubleDataElement IFrequencyParameter.DataElement { get { return DataElementCore; } }
        public new SAQuantityUIAdapter FormattingUIAdapter { get { return (SAQuantityUIAdapter)base.FormattingUIAdapter; } }
        protected virtual void SetFormattingUnit(SAQuantityUIAdapter uiAdapter, System.Enum unit) { if (uiAdapter != null) uiAdapter.Unit = unit?.ToString(); }
    }
}
