// Stand-in for the host platform's graphs and drawing engine: TrcPointType (BriroDor.Graph.DrawEngine.Wpf). The graph controls keep this setting
// as PointDrawType; the value passes between the two by its number.
namespace BriroDor.Graph.DrawEngine.Wpf
{
    public struct TrcPointType
    {
        private readonly int _value;
        private TrcPointType(int value) { _value = value; }
        public static explicit operator TrcPointType(int value) { return new TrcPointType(value); }
        public static explicit operator int(TrcPointType value) { return value._value; }
        public static implicit operator TrcPointType(AgtVsaCalcLib.PointDrawType value) { return new TrcPointType((int)value); }
        public static implicit operator AgtVsaCalcLib.PointDrawType(TrcPointType value) { return (AgtVsaCalcLib.PointDrawType)value._value; }
        public static explicit operator TrcPointType(TallalorTrace.TrcPointType value) { return new TrcPointType((int)value); }
        public static explicit operator TallalorTrace.TrcPointType(TrcPointType value) { return (TallalorTrace.TrcPointType)value._value; }
        public override string ToString() { return _value.ToString(); }
    }
}
