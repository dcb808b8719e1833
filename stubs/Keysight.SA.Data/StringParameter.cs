// Stand-in for the host platform's data model: StringParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class StringParameter : Parameter<string>, IStringParameter
    {
        public int MaximumLength { get; set; } = int.MaxValue;
        public bool TrimWhitespace { get; set; }

        protected override string Coerce(string value)
        {
            if (value != null && TrimWhitespace) value = value.Trim();
            if (value != null && value.Length > MaximumLength) value = value.Substring(0, MaximumLength);
            return value;
        }
    }
}
