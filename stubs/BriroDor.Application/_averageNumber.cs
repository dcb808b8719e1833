// Stand-in for the host platform's services: _averageNumber (BriroDor.Application).
namespace BriroDor.Application
{
    public class _averageNumber
    {
        public static bool CustomerVisible { get; set; }
        public static bool DefaultEnableState { get; set; }
        public static int DefaultValue { get; set; }
        public static string DisplayName { get; set; }
        public static bool Enabled { get; set; }
        public static string FormatString { get; set; }
        public static int MaxValue { get; set; }
        public static int MinValue { get; set; }
        public static object RpgProvider { get; set; }
        public static int RpgTicksPerRevolution { get; set; }
        public static int SaveRecallType { get; set; }
        public static object StepProvider { get; set; }
        public static int Value { get; set; }
        public static event global::System.EventHandler ValueChanged;
    }
}
