// Stand-in for the host platform's services: ListSequencerObwResults (Keysight.SA.Hooks).
namespace Keysight.SA.Hooks
{
    public class ListSequencerObwResults
    {
        public static global::Keysight.SA.Hooks.ListSequencerObwResults Frequency { get; set; }
        public static int MaxValue { get; set; }
        public static global::Keysight.SA.Hooks.ListSequencerObwResults Obw { get; set; }
        public static object ObwOccupiedBw { get; set; }
        public static object ObwPassFail { get; set; }
        public static object ObwTransmitFreqError { get; set; }
        public static object ObwXdBBwith { get; set; }
        public static global::Keysight.SA.Hooks.ListSequencerObwResults Status { get; set; }
        public static global::Keysight.SA.Hooks.ListSequencerObwResults TotalAvgPower { get; set; }
    }
}
