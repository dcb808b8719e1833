// Stand-in for the host platform's data model: ListSequencerTriggerInput (BriroDor.Types).
namespace BriroDor.Types
{
    public enum ListSequencerTriggerInput
    {
        EXTERNAL1,
        EXTERNAL2,
        EXTERNAL3,
        EXTERNAL4,
        Free,
        Video,
        ExternalFront,
        IF,
        FLEXCAP_TRIGGER_IMMEDIATE,
        Timer,
        Ignore,
        DigitalIn,
        RfBurst,
        NONE,
        External1,
        IFPower,
        long_list_sequencer_untriggered,
    }
}
