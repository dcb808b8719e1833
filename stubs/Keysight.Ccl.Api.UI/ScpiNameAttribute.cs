// Stand-in for the host platform's command (SCPI) and UI layer: ScpiNameAttribute (Keysight.Ccl.Api.UI).
using System;
using System.Linq;
using System.Reflection;
using Keysight.Ccl.Api.UI.Scpi;

namespace Keysight.Ccl.Api.UI
{
    // The SCPI mnemonic of an enum member or a setting, written in mixed case: its capitals are the short form.
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class ScpiNameAttribute : Attribute
    {
        public ScpiNameAttribute(string mixedName) { MixedName = mixedName; }
        // Several names, all accepted; the first is the one a query answers.
        public ScpiNameAttribute(string[] values) { _values = values ?? new string[0]; MixedName = _values.FirstOrDefault(); }
        public string MixedName { get; set; }
        private readonly string[] _values;
        public string[] Values { get { return _values ?? new[] { MixedName }; } }

        // The enum member whose SCPI name (or alias, or member name) the text matches in long or short form; a number is taken as the member's value.
        internal static Enum ParseEnum(Type enumType, string text)
        {
            foreach (FieldInfo field in enumType.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var names = field.GetCustomAttributes<ScpiNameAttribute>().SelectMany(a => a.Values)
                    .Concat(field.GetCustomAttributes<ScpiNameAliasAttribute>().Select(a => a.MixedName)).ToList();
                if (names.Count == 0) names.Add(field.Name);
                if (names.Any(n => ScpiMnemonic.Matches(n, text))) return (Enum)field.GetValue(null);
            }
            if (long.TryParse(text, out long number)) return (Enum)Enum.ToObject(enumType, number);
            throw new InstrumentException(ScpiStatusNumber.IllegalParameterValue, new ArgumentException(text + " is not a valid choice"));
        }

        // The short form of an enum member's SCPI name, as a query answers it; of members that share a value, the one that has a SCPI name.
        internal static string ShortName(Enum value)
        {
            FieldInfo field = value.GetType().GetFields(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(f => f.IsDefined(typeof(ScpiNameAttribute)) && value.Equals(f.GetValue(null))) ?? value.GetType().GetField(value.ToString());
            var attribute = field?.GetCustomAttribute<ScpiNameAttribute>();
            return attribute == null ? value.ToString().ToUpperInvariant() : ScpiMnemonic.ShortForm(attribute.MixedName);
        }
    }
}
