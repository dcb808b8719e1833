// Stand-in for the host platform's graphs and drawing engine: TrcPeakType (BriroDor.Graph.DrawEngine.Wpf). The graph controls keep this setting
// as PeakType; the value passes between the two by its number.
namespace BriroDor.Graph.DrawEngine.Wpf
{
    public struct TrcPeakType
    {
        private readonly int _value;
        private TrcPeakType(int value) { _value = value; }
        public static explicit operator TrcPeakType(int value) { return new TrcPeakType(value); }
        public static explicit operator int(TrcPeakType value) { return value._value; }
        public static implicit operator TrcPeakType(Keysight.SA.Data.PeakType value) { return new TrcPeakType((int)value); }
        public static implicit operator Keysight.SA.Data.PeakType(TrcPeakType value) { return (Keysight.SA.Data.PeakType)value._value; }
        public static explicit operator TrcPeakType(TallalorTrace.TrcPeakType value) { return new TrcPeakType((int)value); }
        public static explicit operator TallalorTrace.TrcPeakType(TrcPeakType value) { return (TallalorTrace.TrcPeakType)value._value; }
        public override string ToString() { return _value.ToString(); }
    }
}
