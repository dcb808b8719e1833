// Stand-in for the host platform's services: DataObjectNames (BriroDor.Platform).
namespace BriroDor.Platform
{
    public class DataObjectNames
    {
        public static string FmtAcqPerTrigger { get; set; }
        public static string FmtTqtCriteria { get; set; }
        public static string FmtTqtMinimumTime { get; set; }
        public static string FmtTqtTimeDuration1 { get; set; }
        public static string FmtTqtTimeDuration2 { get; set; }
        public static string FmtTqtTimeStepSize { get; set; }
        public static string LevTqtCriteria { get; set; }
        public static string LevTqtTimeDuration1 { get; set; }
        public static string LevTqtTimeDuration2 { get; set; }
        public static string SampleIntervalfromPhysics { get; set; }
        public static string VideoTriggerAcqPerTrigger { get; set; }
        public static string VideoTriggerTotalTime { get; set; }
        public static object YRefValue { get; set; }
    }
}
