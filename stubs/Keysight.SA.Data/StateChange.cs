// Stand-in for the host platform's data model: StateChange (Keysight.SA.Data), save/recall classes
// named after the state changes a setting follows.
namespace Keysight.SA.Data
{
    public static class StateChange
    {
        public static readonly SaveRecallType None = SaveRecallType.None;
        public static readonly SaveRecallType AllLocalModes = 300;
        public static readonly SaveRecallType NoMatter = 301;
        public static readonly SaveRecallType NormalRecall = 302;
    }
}
