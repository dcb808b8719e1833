// Stand-in for the host platform's VSA engine: TrcSymbolDrawType (TallalorTrace). The graph controls keep this setting
// as SymbolDrawType; the value passes between the two by its number.
namespace TallalorTrace
{
    public struct TrcSymbolDrawType
    {
        private readonly int _value;
        private TrcSymbolDrawType(int value) { _value = value; }
        public static explicit operator TrcSymbolDrawType(int value) { return new TrcSymbolDrawType(value); }
        public static explicit operator int(TrcSymbolDrawType value) { return value._value; }
        public static implicit operator TrcSymbolDrawType(Keysight.SA.Data.SymbolDrawType value) { return new TrcSymbolDrawType((int)value); }
        public static implicit operator Keysight.SA.Data.SymbolDrawType(TrcSymbolDrawType value) { return (Keysight.SA.Data.SymbolDrawType)value._value; }
        public override string ToString() { return _value.ToString(); }
    }
}
