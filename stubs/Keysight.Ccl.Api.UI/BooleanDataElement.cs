// Stand-in for the host platform's command (SCPI) and UI layer: BooleanDataElement (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    // An on/off setting; SCPI text is ON/OFF or 1/0.
    public class BooleanDataElement : TypedDataElement<bool>, IScpiBoolean
    {
        public BooleanDataElement() { }
        public BooleanDataElement(bool value) : base(value) { }

        internal override void SetText(string text)
        {
            string t = text.Trim().ToUpperInvariant();
            Value = t == "ON" || t == "1" || t == "TRUE";
        }
        internal override string GetText() { return Value ? "1" : "0"; }
    }
}
