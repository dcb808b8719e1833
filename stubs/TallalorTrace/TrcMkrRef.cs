// Stand-in for the host platform's VSA engine: TrcMkrRef (TallalorTrace). The graph controls keep this setting
// as MkrRefType; the value passes between the two by its number.
namespace TallalorTrace
{
    public struct TrcMkrRef
    {
        private readonly int _value;
        private TrcMkrRef(int value) { _value = value; }
        public static explicit operator TrcMkrRef(int value) { return new TrcMkrRef(value); }
        public static explicit operator int(TrcMkrRef value) { return value._value; }
        public static implicit operator TrcMkrRef(BriroDor.Graph.DrawEngine.MkrRefType value) { return new TrcMkrRef((int)value); }
        public static implicit operator BriroDor.Graph.DrawEngine.MkrRefType(TrcMkrRef value) { return (BriroDor.Graph.DrawEngine.MkrRefType)value._value; }
        public override string ToString() { return _value.ToString(); }
    }
}
