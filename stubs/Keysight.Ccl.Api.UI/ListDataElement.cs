// Stand-in for the host platform's command (SCPI) and UI layer: ListDataElement (Keysight.Ccl.Api.UI).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Keysight.Ccl.Api.UI
{
    // A list setting; a SCPI list argument fills it with values of the element type it already holds.
    public class ListDataElement : TypedDataElement<ListValue>, BriroDor.Types.IScpiList
    {
        public ListDataElement(ListValue value) : base(value) { }
        public ListDataElement(Array values) : base(new ListValue(values)) { }
        public ListDataElement(IScpiListValue value) : base(value as ListValue) { }

        internal void SetTexts(IList<string> texts)
        {
            Type type = Value?.ElementType ?? typeof(double);
            var values = Array.CreateInstance(type, texts.Count);
            for (int i = 0; i < texts.Count; i++) values.SetValue(Parse(texts[i].Trim(), type), i);
            Value = new ListValue(values);
        }
        internal override void SetText(string text) { SetTexts(new[] { text }); }
        internal override string GetText()
        {
            if (Value == null) return string.Empty;
            return string.Join(",", Enumerable.Range(0, Value.Length).Select(i => (object)Value[i]).Select(v =>
                v is Enum e ? ScpiNameAttribute.ShortName(e) : v is bool b ? (b ? "1" : "0") : Convert.ToString(v, CultureInfo.InvariantCulture)));
        }

        private static object Parse(string text, Type type)
        {
            if (type.IsEnum) return ScpiNameAttribute.ParseEnum(type, text);
            if (type == typeof(bool)) { string t = text.ToUpperInvariant(); return t == "ON" || t == "1"; }
            if (type == typeof(string)) return text.Trim('"', '\'');
            return Convert.ChangeType(DoubleDataElement.ParseNumber(text.ToUpperInvariant()), type, CultureInfo.InvariantCulture);
        }
    }
}
