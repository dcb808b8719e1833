// Stand-in for the host platform's data model: ListSequencerBasicIQDataResults (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ListSequencerBasicIQDataResults
    {
        public static object RawIqDataArray { get; set; }
        public static global::Keysight.SA.Data.ListSequencerBasicIQDataResults SequencerResult_I { get; set; }
        public static global::Keysight.SA.Data.ListSequencerBasicIQDataResults SequencerResult_InstAmpl { get; set; }
        public static global::Keysight.SA.Data.ListSequencerBasicIQDataResults SequencerResult_InstFreq { get; set; }
        public static global::Keysight.SA.Data.ListSequencerBasicIQDataResults SequencerResult_InstPhase { get; set; }
        public static global::Keysight.SA.Data.ListSequencerBasicIQDataResults SequencerResult_Q { get; set; }
        public static global::Keysight.SA.Data.ListSequencerBasicIQDataResults SequencerResult_Time { get; set; }
    }
}
