// Stand-in for the host platform's command (SCPI) and UI layer: ScpiParameter (Keysight.Ccl.Api.UI.Scpi).

namespace Keysight.Ccl.Api.UI.Scpi
{
    // One argument of a SCPI command or one field of a query's reply, read into and written from its data element.
    public class ScpiParameter
    {
        public ScpiParameter() { }
        public ScpiParameter(IScpiSetting dataElement) { DataElement = dataElement as DataElement; }
        public ScpiParameter(ScpiParameter parameter) : this(parameter?.DataElement) { IsOptional = parameter?.IsOptional ?? false; }
        public DataElement DataElement { get; set; }
        public bool IsOptional { get; set; }

        internal virtual void Accept(string text)
        {
            DataElement?.SetText(text);
        }

        internal virtual string Reply()
        {
            return DataElement?.GetText() ?? string.Empty;
        }

        // A single parameter stands where a command or a query takes a list of them.
        public static implicit operator ScpiParameter[](ScpiParameter parameter) { return parameter == null ? null : new[] { parameter }; }

        // A parameter alone, where a node takes a command, is a command that only reads its argument into the parameter.
        public static implicit operator ScpiCommand(ScpiParameter parameter) { return parameter == null ? null : new ScpiCommand(new[] { parameter }, null); }
    }
}
