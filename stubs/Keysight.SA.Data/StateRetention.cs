// Stand-in for the host platform's data model: StateRetention (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class StateRetention
    {
        public static global::Keysight.SA.Data.SaveRecallType NeverRetain { get; set; }
    }
}
