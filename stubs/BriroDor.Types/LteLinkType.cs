// Stand-in for the host platform's data model: LteLinkType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum LteLinkType
    {
        Uplink,
        Downlink,
        FDD,
        TDD,
        DL,
        DownLink,
        Uplink_SC_FDMA,
        Uplink_OFDMA,
        Layer,
        LteDownlink,
        ReverseLink,
        ForwardLink,
        Sdl,
        NB_IOT,
        SidelinkUE,
        BS,
        BTS,
        UL,
        DLTest,
        UpDown,
        UpLink,
    }
}
