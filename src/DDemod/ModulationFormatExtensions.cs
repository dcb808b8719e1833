/*
 * Looks up the enum member for a modulation format by reflection and returns the name from its GUI
 * or SCPI attribute, or the value's own text when the member or attribute is absent.
 */
using System.Reflection;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.DDemod
{
    /// <summary>
    /// Display and SCPI names of a modulation format, read from the attributes on its member.
    /// </summary>
    public static class ModulationFormatExtensions
    {
        public static string GetGuiName(this ModulationFormat format)
        {
            // A value with no single named member, such as a number outside the enum, gives digits
            // from ToString, so GetField finds nothing.
            FieldInfo field = typeof(ModulationFormat).GetField(format.ToString());
            EnumGuiNameAttribute attr = field == null ? null : field.GetCustomAttribute<EnumGuiNameAttribute>();
            return attr != null ? attr.Name : format.ToString();
        }

        public static string GetScpiName(this ModulationFormat format)
        {
            FieldInfo field = typeof(ModulationFormat).GetField(format.ToString());
            ScpiNameAttribute attr = field == null ? null : field.GetCustomAttribute<ScpiNameAttribute>();
            return attr != null ? attr.MixedName : format.ToString();
        }
    }
}
