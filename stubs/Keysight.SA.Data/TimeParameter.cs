// Stand-in for the host platform's data model: TimeParameter (Keysight.SA.Data), a double parameter
// whose data element is a time and whose text carries its unit.
using Keysight.Ccl.Api.UI;

namespace Keysight.SA.Data
{
    public class TimeParameter : DoubleParameter, ITimeParameter
    {
        protected override DoubleDataElement CreateDataElement() { return new SATimeDataElement(); }
        protected override SANumericUIAdapter CreateUIAdapter(DoubleDataElement element) { return new SAQuantityUIAdapter(element); }
        public new SATimeDataElement DataElement { get { return DataElementCore as SATimeDataElement; } }
        DoubleDataElement ITimeParameter.DataElement { get { return DataElementCore; } }
        public new SAQuantityUIAdapter FormattingUIAdapter { get { return (SAQuantityUIAdapter)base.FormattingUIAdapter; } }
    }
}
