// Stand-in for the host platform's VSA engine: TrcXAxisStyle (TallalorTrace). The graph controls keep this setting
// as XAxisType; the value passes between the two by its number.
namespace TallalorTrace
{
    public struct TrcXAxisStyle
    {
        private readonly int _value;
        private TrcXAxisStyle(int value) { _value = value; }
        public static explicit operator TrcXAxisStyle(int value) { return new TrcXAxisStyle(value); }
        public static explicit operator int(TrcXAxisStyle value) { return value._value; }
        public static implicit operator TrcXAxisStyle(Keysight.SA.Data.XAxisType value) { return new TrcXAxisStyle((int)value); }
        public static implicit operator Keysight.SA.Data.XAxisType(TrcXAxisStyle value) { return (Keysight.SA.Data.XAxisType)value._value; }
        public override string ToString() { return _value.ToString(); }
    }
}
