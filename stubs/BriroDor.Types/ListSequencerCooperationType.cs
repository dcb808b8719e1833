// Stand-in for the host platform's data model: ListSequencerCooperationType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum ListSequencerCooperationType
    {
        None,
        NotRelated,
        UnCooperated,
        Primary,
        Slave,
        CooperatedSlave,
        CoolerationUpper,
        CoolerationLowerFrequency,
        CooperatedSwitchMIMO,
        CooperationDone,
        Independent,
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
