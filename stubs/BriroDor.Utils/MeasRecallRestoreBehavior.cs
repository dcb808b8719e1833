// Stand-in for the host platform's services: MeasRecallRestoreBehavior (BriroDor.Utils).
namespace BriroDor.Utils
{
    public enum MeasRecallRestoreBehavior
    {
        None,
        UserPreset,
    }
}
