// Stand-in for the host platform's command (SCPI) and UI layer: States (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public class States
    {
        public enum SaveRecallType
        {
            AutoSaveRecall,
            PhysicsOnly,
            AllFiles,
        }
    }
}
