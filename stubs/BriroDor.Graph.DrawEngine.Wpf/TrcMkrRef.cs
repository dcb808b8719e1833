// Stand-in for the host platform's graphs and drawing engine: TrcMkrRef (BriroDor.Graph.DrawEngine.Wpf). The graph controls keep this setting
// as MkrRefType; the value passes between the two by its number.
namespace BriroDor.Graph.DrawEngine.Wpf
{
    public struct TrcMkrRef
    {
        private readonly int _value;
        private TrcMkrRef(int value) { _value = value; }
        public static explicit operator TrcMkrRef(int value) { return new TrcMkrRef(value); }
        public static explicit operator int(TrcMkrRef value) { return value._value; }
        public static implicit operator TrcMkrRef(BriroDor.Graph.DrawEngine.MkrRefType value) { return new TrcMkrRef((int)value); }
        public static implicit operator BriroDor.Graph.DrawEngine.MkrRefType(TrcMkrRef value) { return (BriroDor.Graph.DrawEngine.MkrRefType)value._value; }
        public static explicit operator TrcMkrRef(TallalorTrace.TrcMkrRef value) { return new TrcMkrRef((int)value); }
        public static explicit operator TallalorTrace.TrcMkrRef(TrcMkrRef value) { return (TallalorTrace.TrcMkrRef)value._value; }
        public override string ToString() { return _value.ToString(); }
    }
}
