// Stand-in for the host platform's data model: TemperatureParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class TemperatureParameter
    {
        public bool CustomerVisible { get; set; }
        public double DefaultValue { get; set; }
        public string DisabledErrorMessage { get; set; }
        public string DisplayName { get; set; }
        public object DynamicMax { get; set; }
        public object DynamicMin { get; set; }
        public bool Enabled { get; set; }
        public string FormatString { get; set; }
        public string FormattedValue { get; set; }
        public string Key { get; set; }
        public int MaxValue { get; set; }
        public int MinValue { get; set; }
        public bool NanAllowed { get; set; }
        public global::Keysight.Ccl.Api.UI.LinearSequenceProvider RpgProvider { get; set; }
        public object SaveRecallType { get; set; }
        public global::Keysight.Ccl.Api.UI.LinearSequenceProvider StepProvider { get; set; }
        public int Value { get; set; }
    }
}
