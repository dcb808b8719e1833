// Stand-in for the host platform's services: DataObjectNames (BriroDor.Platform).
// Each key reads as its own name.
namespace BriroDor.Platform
{
    public class DataObjectNames
    {
        public static string FmtAcqPerTrigger => nameof(FmtAcqPerTrigger);
        public static string FmtTqtCriteria => nameof(FmtTqtCriteria);
        public static string FmtTqtMinimumTime => nameof(FmtTqtMinimumTime);
        public static string FmtTqtTimeDuration1 => nameof(FmtTqtTimeDuration1);
        public static string FmtTqtTimeDuration2 => nameof(FmtTqtTimeDuration2);
        public static string FmtTqtTimeStepSize => nameof(FmtTqtTimeStepSize);
        public static string LevTqtCriteria => nameof(LevTqtCriteria);
        public static string LevTqtTimeDuration1 => nameof(LevTqtTimeDuration1);
        public static string LevTqtTimeDuration2 => nameof(LevTqtTimeDuration2);
        public static string SampleIntervalfromPhysics => nameof(SampleIntervalfromPhysics);
        public static string VideoTriggerAcqPerTrigger => nameof(VideoTriggerAcqPerTrigger);
        public static string VideoTriggerTotalTime => nameof(VideoTriggerTotalTime);
        public static string YRefValue => nameof(YRefValue);
    }
}
