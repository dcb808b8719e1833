// Stand-in for the host platform's data model: TimeQualifiedCriteria (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class TimeQualifiedCriteria
    {
        public static object Disabled { get; set; }
        public static object Equal { get; set; }
        public static object GreaterThan { get; set; }
        public static object LessThan { get; set; }
        public static object LessThanTime1 { get; set; }
        public static object LessThanTime1MoreThanTime2 { get; set; }
        public static object MoreThanTime1 { get; set; }
        public static object MoreThanTime1LessThanTime2 { get; set; }
        public static object None { get; set; }
        public static global::Keysight.SA.Data.TimeQualifiedCriteria NotApplicable { get; set; }
        public static object NotEqual { get; set; }
        public static object Off { get; set; }
    }
}
