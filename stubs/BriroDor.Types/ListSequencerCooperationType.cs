// Stand-in for the host platform's data model: ListSequencerCooperationType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum ListSequencerCooperationType
    {
        // An acquisition on its own (its setting's default), named Independent where the sequence is built and
        // Primary where its cooperations are checked.
        Independent,
        Primary = Independent,
        None,
        NotRelated,
        UnCooperated,
        Slave,
        CooperatedSlave,
        CoolerationUpper,
        CoolerationLowerFrequency,
        CooperatedSwitchMIMO,
        CooperationDone,
        CooperateReceive,
        NoUse,
        FLEXCAP_MIMO_2RX_1RX_1RX,
        AshMimo,
        Cooperative,
        SequencingOnly,
        CorrPower,
        InverseCorrPower,
    }
}
