// Stand-in for the host platform's command (SCPI) and UI layer: ScpiQueryAttribute (Keysight.Ccl.Api.UI).
using System;

namespace Keysight.Ccl.Api.UI
{
    // The SCPI query mnemonic of a setting.
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class ScpiQueryAttribute : Attribute
    {
        public ScpiQueryAttribute(string mixedName) { MixedName = mixedName; }
        public string MixedName { get; set; }
    }
}
