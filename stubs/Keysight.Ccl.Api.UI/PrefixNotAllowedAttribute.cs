// Stand-in for the host platform's command (SCPI) and UI layer: PrefixNotAllowedAttribute (Keysight.Ccl.Api.UI).
using System;

namespace Keysight.Ccl.Api.UI
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class PrefixNotAllowedAttribute : Attribute
    {
    }
}
