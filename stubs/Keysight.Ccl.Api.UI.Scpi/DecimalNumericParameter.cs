// Stand-in for the host platform's command (SCPI) and UI layer: DecimalNumericParameter (Keysight.Ccl.Api.UI.Scpi).
namespace Keysight.Ccl.Api.UI.Scpi
{
    public class DecimalNumericParameter<T> : Keysight.SA.Data.ScpiNumericParameter<T>
    {
        public DecimalNumericParameter(IScpiSetting dataElement) : base(dataElement) { }
    }
    public class DecimalNumericParameter : DecimalNumericParameter<double>
    {
        public DecimalNumericParameter(IScpiSetting dataElement) : base(dataElement) { }
    }
}
