// Stand-in for the host platform's services: AverageNumber (BriroDor.Application).
namespace BriroDor.Application
{
    /// <summary>
    /// Plain static properties here; nothing raises ValueChanged.
    /// </summary>
    public class AverageNumber
    {
        public static int DefaultValue { get; set; }
        public static string DisplayName { get; set; }
        public static string FormatString { get; set; }
        public static int MaxValue { get; set; }
        public static int MinValue { get; set; }
        public static object SaveRecallType { get; set; }
        public static int Value { get; set; }
        public static event global::System.EventHandler ValueChanged;
    }
}
