// Stand-in for the host platform's services: PostSetupEventArgs (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public class PostSetupEventArgs : System.EventArgs
    {
        public bool AutoSetRFLevelPassed { get; set; }
        public bool PreviewSettingPassed { get; set; }
    }
}
