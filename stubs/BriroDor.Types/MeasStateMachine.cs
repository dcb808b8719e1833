// Stand-in for the host platform's data model: MeasStateMachine (BriroDor.Types).
namespace BriroDor.Types
{
    public class MeasStateMachine
    {
        public enum MeasState
        {
            Measuring,
            DataInvalid,
            Paused,
            Idle,
            Waiting,
        }
    }
}
