// Stand-in for the host platform's data model: RelativeAmplitudeParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class RelativeAmplitudeParameter : DoubleParameter, IRelativeAmplitudeParameter
    {
        protected override SANumericUIAdapter CreateUIAdapter(Keysight.Ccl.Api.UI.DoubleDataElement element) { return new SAQuantityUIAdapter(element); }
        public new SAQuantityUIAdapter FormattingUIAdapter { get { return (SAQuantityUIAdapter)base.FormattingUIAdapter; } }
        public SAQuantityUIAdapter ParsingUIAdapter { get { return _parsingUIAdapter ?? FormattingUIAdapter; } set { _parsingUIAdapter = value; } }
        private SAQuantityUIAdapter _parsingUIAdapter;
    }
}
