// Stand-in for the host platform's VSA engine: TrcPeakType (TallalorTrace). The graph controls keep this setting
// as PeakType; the value passes between the two by its number.
namespace TallalorTrace
{
    public struct TrcPeakType
    {
        private readonly int _value;
        private TrcPeakType(int value) { _value = value; }
        public static explicit operator TrcPeakType(int value) { return new TrcPeakType(value); }
        public static explicit operator int(TrcPeakType value) { return value._value; }
        public static implicit operator TrcPeakType(Keysight.SA.Data.PeakType value) { return new TrcPeakType((int)value); }
        public static implicit operator Keysight.SA.Data.PeakType(TrcPeakType value) { return (Keysight.SA.Data.PeakType)value._value; }
        public override string ToString() { return _value.ToString(); }
    }
}
