// Stand-in for the host platform's data model: TemperatureParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class TemperatureParameter : DoubleParameter, ITemperatureParameter
    {
        protected override Keysight.Ccl.Api.UI.DoubleDataElement CreateDataElement() { return new BriroDor.InstInterfaces.SATemperatureDataElement(); }
        public new BriroDor.InstInterfaces.SATemperatureDataElement DataElement { get { return DataElementCore as BriroDor.InstInterfaces.SATemperatureDataElement; } }
        protected override SANumericUIAdapter CreateUIAdapter(Keysight.Ccl.Api.UI.DoubleDataElement element) { return new SAQuantityUIAdapter(element); }
        public SAQuantityUIAdapter ParsingUIAdapter { get { return _parsingUIAdapter ?? (SAQuantityUIAdapter)FormattingUIAdapter; } set { _parsingUIAdapter = value; } }
        private SAQuantityUIAdapter _parsingUIAdapter;
    }
}
