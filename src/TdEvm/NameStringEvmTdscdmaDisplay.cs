/*
 * Holds unit label strings as compile-time constants, kept apart from the label strings above.
 */
using System.ComponentModel;


namespace BriroDor.Measurements.TdEvm
{
    [DesignerCategory("")] //hide from properties page
    public class NameStringEvmTdscdmaDisplay
    {
        public const string PpmUnit = "ppm";
        public const string SubframeUnit = "subframes";
    }
}
