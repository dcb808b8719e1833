// Stand-in for the host platform's services: StatusQuestionableFreq (Keysight.SA.Hooks).
namespace Keysight.SA.Hooks
{
    public class StatusQuestionableFreq
    {
        public static object FortyEightHundredMhzRefUnlocked { get; set; }
        public static object HundredMhzRefUnlocked { get; set; }
        public static object LOUnlocked { get; set; }
    }
}
