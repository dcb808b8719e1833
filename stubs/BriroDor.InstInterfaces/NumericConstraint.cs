// Stand-in for the host platform's data model: NumericConstraint (BriroDor.InstInterfaces), a limit
// of a numeric setting given as a number; None is no limit.
namespace BriroDor.InstInterfaces
{
    public struct NumericConstraint
    {
        private readonly double _value;
        private readonly bool _set;
        private NumericConstraint(double value) { _value = value; _set = true; }

        public static readonly NumericConstraint None = default(NumericConstraint);
        public bool IsNone { get { return !_set; } }
        public double Value { get { return _set ? _value : double.NaN; } }

        public static explicit operator NumericConstraint(double value) { return new NumericConstraint(value); }
        public static explicit operator double(NumericConstraint constraint) { return constraint.Value; }
        public override string ToString() { return _set ? _value.ToString(System.Globalization.CultureInfo.InvariantCulture) : "None"; }
    }
}
