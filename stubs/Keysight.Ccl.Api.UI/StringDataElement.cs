// Stand-in for the host platform's command (SCPI) and UI layer: StringDataElement (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    // A text setting; SCPI text is quoted.
    public class StringDataElement : TypedDataElement<string>
    {
        public StringDataElement() { }
        public StringDataElement(string value) : base(value) { }

        internal override void SetText(string text)
        {
            string t = text.Trim();
            if (t.Length >= 2 && (t[0] == '"' || t[0] == '\'') && t[t.Length - 1] == t[0]) t = t.Substring(1, t.Length - 2);
            Value = t;
        }
        internal override string GetText() { return "\"" + Value + "\""; }
    }
}
