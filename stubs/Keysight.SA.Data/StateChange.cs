// Stand-in for the host platform's data model: StateChange (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class StateChange
    {
        public static global::Keysight.SA.Data.SaveRecallType AllLocalModes { get; set; }
        public static global::Keysight.SA.Data.SaveRecallType None { get; set; }
    }
}
