// Stand-in for the host platform's program: the data element through which the host joins a setting of the
// data model to its SCPI command and query. A command's text becomes the setting's value as the setting
// takes it (a number with its unit, clipped to the setting's range; an enum member by the SCPI name its members table gives,
// else by its enum's; ON/OFF; a list,
// element by element, comma-separated);
// a text the setting refuses raises the SCPI error that the host posts.
using System;
using System.Globalization;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace Host
{
    sealed class ParameterElement : DataElement
    {
        readonly Func<IParameter> _select;
        public ParameterElement(IParameter parameter) { _select = () => parameter; }
        // An element of a parameter array, chosen when a command or query runs (by the header's numeric suffix).
        public ParameterElement(Func<IParameter> select) { _select = select; }
        IParameter _parameter => _select();

        public override object ObjectValue { get => _parameter.Value; set => _parameter.Value = value; }

        internal override void SetText(string text)
        {
            string t = text.Trim(), upper = t.ToUpperInvariant();
            if (_parameter.Value is ListValue list)
            {
                // A list setting takes its elements in the element type it holds.
                string[] items = t.Split(',');
                Array values = Array.CreateInstance(list.ElementType, items.Length);
                for (int i = 0; i < items.Length; i++) values.SetValue(Element(list.ElementType, items[i].Trim()), i);
                _parameter.Value = new ListValue(values);
                return;
            }
            switch (_parameter)
            {
                case IBooleanParameter flag:
                    if (upper == "ON" || upper == "1") flag.Value = true;
                    else if (upper == "OFF" || upper == "0") flag.Value = false;
                    else throw Illegal(t);
                    break;
                case IEnumParameter choice:
                    choice.Value = CodeMember(choice, m => Keysight.Ccl.Api.UI.Scpi.ScpiMnemonic.Matches(m.ScpiName, t))?.EnumValue ?? ScpiNameAttribute.ParseEnum(choice.EnumType, t);
                    break;
                case IStringParameter words:
                    words.Value = t.Length >= 2 && (t[0] == '"' || t[0] == '\'') && t[t.Length - 1] == t[0] ? t.Substring(1, t.Length - 2) : t;
                    break;
                case INumericParameter number:
                    double value = upper.StartsWith("MIN") ? number.MinValue : upper.StartsWith("MAX") ? number.MaxValue
                        : upper.StartsWith("DEF") ? Convert.ToDouble(_parameter.DefaultValue, CultureInfo.InvariantCulture) : DoubleDataElement.ParseNumber(upper);
                    _parameter.Value = Convert.ChangeType(value, _parameter.Value?.GetType() ?? typeof(double), CultureInfo.InvariantCulture);
                    break;
                default:
                    _parameter.Value = t;
                    break;
            }
        }

        static object Element(Type type, string t)
        {
            string upper = t.ToUpperInvariant();
            if (type == typeof(bool)) return upper == "ON" || upper == "1" ? true : upper == "OFF" || upper == "0" ? false : throw Illegal(t);
            if (type.IsEnum) return ScpiNameAttribute.ParseEnum(type, t);
            if (type == typeof(string)) return t.Trim('"', '\'');
            return Convert.ChangeType(DoubleDataElement.ParseNumber(upper), type, CultureInfo.InvariantCulture);
        }

        internal override string GetText() => _parameter is IEnumParameter choice && CodeMember(choice, m => Equals(m.EnumValue, _parameter.Value)) is EnumMemberInfo member
            ? Keysight.Ccl.Api.UI.Scpi.ScpiMnemonic.ShortForm(member.ScpiName) : Text(_parameter.Value);

        // The member of an enum setting's table whose SCPI name the code gave (one that is not just the enum member's name).
        static EnumMemberInfo CodeMember(IEnumParameter choice, Func<EnumMemberInfo, bool> match) =>
            System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OfType<EnumMemberInfo>(choice.Members?.Values ?? (System.Collections.ICollection)new object[0]),
                m => !string.IsNullOrEmpty(m.ScpiName) && m.ScpiName != m.EnumValue?.ToString() && match(m));

        static string Text(object value)
        {
            switch (value)
            {
                case ListValue list: return string.Join(",", System.Linq.Enumerable.Select(System.Linq.Enumerable.Cast<object>(list), Text));
                case bool flag: return flag ? "1" : "0";
                case Enum member: return ScpiNameAttribute.ShortName(member);
                case string words: return "\"" + words + "\"";
                case double number: return number.ToString("R", CultureInfo.InvariantCulture);
                default: return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        static InstrumentException Illegal(string text) => new InstrumentException(ScpiStatusNumber.IllegalParameterValue, new ArgumentException(text + " is not a valid choice"));
    }

    // The SCPI error numbers of the host's error queue, and the standard text of each.
    static class ErrorNumbers
    {
        internal static int Of(object code)
        {
            switch (code)
            {
                case ScpiStatusNumber.UndefinedHeader: return -113;
                case ScpiStatusNumber.HeaderSuffixOutOfRange: return -114;
                case ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS: return -115;
                case ScpiStatusNumber.IllegalParameterValue: return -224;
                case ScpiStatusNumber.DataOutOfRange: return -222;
                case ScpiStatusNumber.HardwareMissing: return -241;
                case int number: return number;
                default: return -200;
            }
        }

        internal static string Text(object code)
        {
            switch (Of(code))
            {
                case -113: return "Undefined header";
                case -114: return "Header suffix out of range";
                case -115: return "Unexpected number of parameters";
                case -104: return "Data type error";
                case -224: return "Illegal parameter value";
                case -222: return "Data out of range";
                case -241: return "Hardware missing";
                default: return "Execution error; " + code;
            }
        }
    }
}
