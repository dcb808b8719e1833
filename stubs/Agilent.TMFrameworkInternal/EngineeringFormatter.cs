// Stand-in for the host platform's services: EngineeringFormatter (Agilent.TMFrameworkInternal), a format provider
// that writes real numbers in engineering notation (an SI prefix for each power of 1000); other values as usual.
using System;
using System.Globalization;

namespace Agilent.TMFrameworkInternal
{
    public class EngineeringFormatter : IFormatProvider, ICustomFormatter
    {
        public static IFormatProvider Default { get; set; } = new EngineeringFormatter();
        static readonly string[] Prefixes = { "f", "p", "n", "u", "m", "", "k", "M", "G", "T", "P" };

        public object GetFormat(Type formatType) => formatType == typeof(ICustomFormatter) ? this : null;

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (!(arg is double || arg is float || arg is decimal))
                return arg is IFormattable f ? f.ToString(format, CultureInfo.CurrentCulture) : arg?.ToString() ?? string.Empty;
            double v = Convert.ToDouble(arg);
            if (v == 0 || double.IsNaN(v) || double.IsInfinity(v)) return v.ToString(format, CultureInfo.CurrentCulture);
            int exp = (int)Math.Floor(Math.Log10(Math.Abs(v)) / 3);
            exp = Math.Max(-5, Math.Min(5, exp));
            return (v / Math.Pow(1000, exp)).ToString(string.IsNullOrEmpty(format) ? "G6" : format, CultureInfo.CurrentCulture) + " " + Prefixes[exp + 5];
        }
    }
}
