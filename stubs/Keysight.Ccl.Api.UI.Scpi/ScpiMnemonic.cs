// Stand-in for the host platform's command (SCPI) and UI layer: ScpiMnemonic, the mnemonic matching that ScpiNode and the name attributes share (Keysight.Ccl.Api.UI.Scpi).
using System.Text;

namespace Keysight.Ccl.Api.UI.Scpi
{
    // A mnemonic is written in mixed case, "FREQuency": the capitals are its short form, the whole word its long form.
    // "[...]" marks a node that a header may leave out.
    internal static class ScpiMnemonic
    {
        internal static string Bare(string mnemonic, out bool optional)
        {
            string m = (mnemonic ?? string.Empty).Trim();
            optional = m.StartsWith("[") && m.EndsWith("]");
            return m.Replace("[", string.Empty).Replace("]", string.Empty).TrimStart(':');
        }

        internal static string ShortForm(string mixed)
        {
            var sb = new StringBuilder();
            foreach (char c in mixed) if (!char.IsLower(c)) sb.Append(c);
            return sb.Length == 0 ? mixed.ToUpperInvariant() : sb.ToString();
        }

        internal static bool Matches(string mixed, string text)
        {
            string t = text.ToUpperInvariant();
            return t == mixed.ToUpperInvariant() || t == ShortForm(mixed);
        }
    }
}
