// Stand-in for the host platform's command (SCPI) and UI layer: GuiNameAttribute (Keysight.Ccl.Api.UI).
using System;

namespace Keysight.Ccl.Api.UI
{
    // The name a setting or an enum member shows on the front panel.
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class GuiNameAttribute : Attribute
    {
        public GuiNameAttribute(string name) { Name = name; }
        public string Name { get; set; }
    }
}
