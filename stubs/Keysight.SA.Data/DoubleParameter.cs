// Stand-in for the host platform's data model: DoubleParameter (Keysight.SA.Data). NaN is kept
// as given when NanAllowed; other values are held inside the range.
using Keysight.Ccl.Api.UI;

namespace Keysight.SA.Data
{
    public class DoubleParameter : NumericParameter<double>, IDoubleParameter
    {
        public DoubleParameter() : base(double.MinValue, double.MaxValue) { }
        public bool NanAllowed { get; set; }
        public Accuracy Accuracy { get; set; }
        public Precision Precision { get; set; }

        protected override double Coerce(double value)
        {
            if (double.IsNaN(value)) return NanAllowed ? value : Value;
            return base.Coerce(value);
        }
    }
}
