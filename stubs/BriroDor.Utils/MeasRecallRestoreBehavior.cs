// Stand-in for the host platform's services: MeasRecallRestoreBehavior (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class MeasRecallRestoreBehavior
    {
        public static object None { get; set; }
        public static object UserPreset { get; set; }
    }
}
