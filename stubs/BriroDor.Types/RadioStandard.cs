// Stand-in for the host platform's data model: RadioStandard (BriroDor.Types).
namespace BriroDor.Types
{
    public enum RadioStandard
    {
        None,
        cdmaOneMRFC,
        WCDMA,
        CdmaEvdo,
        CdmaTdma,
        LSecamNicam,
        GPalNicam,
        IPalNicam,
        WLAN80211b,
        WLAN80211bg,
        WLAN2P4GHzchanneltest80211b,
        LTETestModel12HARQACKNACK,
        LTETestModel12HARQDTX,
        LTETestModel3UnderstandingOfHARQandDTX,
        NONE,
        Std_None_UWB,
        Std_FCC15,
        WcdmaDl,
        UserDefined,
        CDMAcdma2000,
    }
}
