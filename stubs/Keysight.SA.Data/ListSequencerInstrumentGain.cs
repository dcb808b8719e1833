// Stand-in for the host platform's data model: ListSequencerInstrumentGain (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum ListSequencerInstrumentGain
    {
        AutoLow,
        FLEXCAP_INSTRUMENT_GAIN_AUTO,
        LOW,
        Low,
        Middle,
        NA,
        None,
        Off,
        ZERO,
    }
}
