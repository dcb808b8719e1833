// Stand-in for the host platform's data model: ListSequencerInstrumentGain (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ListSequencerInstrumentGain
    {
        public static object AutoLow { get; set; }
        public static global::Keysight.SA.Data.ListSequencerInstrumentGain FLEXCAP_INSTRUMENT_GAIN_AUTO { get; set; }
        public static global::Keysight.SA.Data.ListSequencerInstrumentGain LOW { get; set; }
        public static global::Keysight.SA.Data.ListSequencerInstrumentGain Low { get; set; }
        public static global::Keysight.SA.Data.ListSequencerInstrumentGain Middle { get; set; }
        public static global::Keysight.SA.Data.ListSequencerInstrumentGain NA { get; set; }
        public static global::Keysight.SA.Data.ListSequencerInstrumentGain None { get; set; }
        public static object Off { get; set; }
        public static object ZERO { get; set; }
    }
}
