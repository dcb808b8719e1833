// Stand-in for the host platform's services: StateSerializer (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public class StateSerializer
    {
        public static object RestartMeasOnChanged { get; set; }
        public static object SaveToSetup { get; set; }
        public static object UseInRestart { get; set; }
    }
}
