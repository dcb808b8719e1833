// Stand-in for the host platform's command (SCPI) and UI layer: ScpiNameAliasAttribute (Keysight.Ccl.Api.UI).
using System;

namespace Keysight.Ccl.Api.UI
{
    // A further SCPI mnemonic that selects the same enum member.
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class ScpiNameAliasAttribute : Attribute
    {
        public ScpiNameAliasAttribute(string mixedName) { MixedName = mixedName; }
        public string MixedName { get; set; }
    }
}
