// Stand-in for the host platform's command (SCPI) and UI layer: DecimalNumericParameter (Keysight.Ccl.Api.UI.Scpi).
namespace Keysight.Ccl.Api.UI.Scpi
{
    public class DecimalNumericParameter<T> : ScpiNumericParameter
    {
        public DecimalNumericParameter(IScpiSetting dataElement) : base(dataElement) { }
        public new TypedDataElement<T> DataElement { get { return base.DataElement as TypedDataElement<T>; } set { base.DataElement = value; } }
    }
    public class DecimalNumericParameter : DecimalNumericParameter<double>
    {
        public DecimalNumericParameter(IScpiSetting dataElement) : base(dataElement) { }
    }
}
