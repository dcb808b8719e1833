// Stand-in for the host platform's data model: RecallType (Keysight.SA.Data), which save/recall
// group a setting belongs to; it converts to SaveRecallType by member name.
namespace Keysight.SA.Data
{
    public enum RecallType
    {
        None,
        Instrument,
        Hardware,
        Trace_Measurement,
        IQMeasurement,
    }
}
