// Stand-in for the host platform's data model: DoubleParameter (Keysight.SA.Data). NaN is kept
// as given when NanAllowed; other values are held inside the range, an infinity as given where the range
// is open on its side (the whole of the doubles, as made without a range). Its data element and its
// formatting adapter are of the kind that suits the parameter (a unit quantity for amplitudes,
// frequencies and times); the element is brought up to the parameter's value and range each time
// either is asked for.
using Keysight.Ccl.Api.UI;

namespace Keysight.SA.Data
{
    public class DoubleParameter : NumericParameter<double>, IDoubleParameter, BriroDor.Types.IFormatAdapter<SANumericUIAdapter>
    {
        private DoubleDataElement _dataElement;
        private SANumericUIAdapter _adapter;

        public DoubleParameter() : base(double.MinValue, double.MaxValue) { }
        public virtual bool NanAllowed { get; set; }
        public virtual Accuracy Accuracy { get; set; }
        public Precision Precision { get; set; }

        protected virtual DoubleDataElement CreateDataElement() { return new SADoubleDataElement(); }
        protected virtual SANumericUIAdapter CreateUIAdapter(DoubleDataElement element) { return new SANumericUIAdapter(element); }

        protected DoubleDataElement DataElementCore
        {
            get
            {
                var e = _dataElement ?? (_dataElement = CreateDataElement());
                e.MinValue = MinValue; e.MaxValue = MaxValue; e.NanAllowed = NanAllowed; e.Accuracy = Accuracy;
                e.FactoryDefaultValue = DefaultValue;
                e.Value = Value;
                return e;
            }
        }

        public SADoubleDataElement DataElement { get { return DataElementCore as SADoubleDataElement; } }

        public SANumericUIAdapter FormattingUIAdapter
        {
            get { var element = DataElementCore; return _adapter ?? (_adapter = CreateUIAdapter(element)); }
        }

        protected override void OnCloned() { base.OnCloned(); _dataElement = null; _adapter = null; }

        protected override double Coerce(double value)
        {
            if (double.IsNaN(value)) return NanAllowed ? value : Value;
            if (double.IsInfinity(value) && (value < 0 ? MinValue == double.MinValue : MaxValue == double.MaxValue)) return value;
            return base.Coerce(value);
        }
    }
}
