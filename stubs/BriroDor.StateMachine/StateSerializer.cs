// Stand-in for the host platform's services: StateSerializer (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public class StateSerializer
    {
        public static readonly global::Keysight.SA.Data.SaveRecallType RestartMeasOnChanged = 1 << 20;
        public static readonly global::Keysight.SA.Data.SaveRecallType SaveToSetup = 1 << 21;
        public static readonly global::Keysight.SA.Data.SaveRecallType UseInRestart = 1 << 22;
    }
}
