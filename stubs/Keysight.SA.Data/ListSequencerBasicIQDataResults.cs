// Stand-in for the host platform's data model: ListSequencerBasicIQDataResults (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum ListSequencerBasicIQDataResults
    {
        RawIqDataArray,
        SequencerResult_I,
        SequencerResult_InstAmpl,
        SequencerResult_InstFreq,
        SequencerResult_InstPhase,
        SequencerResult_Q,
        SequencerResult_Time,
    }
}
