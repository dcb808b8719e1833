// Stand-in for the host platform's command (SCPI) and UI layer: ScpiNumericParameter (Keysight.Ccl.Api.UI.Scpi).
namespace Keysight.Ccl.Api.UI.Scpi
{
    public class ScpiNumericParameter : ScpiParameter
    {
        public ScpiNumericParameter(IScpiSetting dataElement) : base(dataElement) { }
        public bool DefaultEnabled { get; set; }
    }
}
