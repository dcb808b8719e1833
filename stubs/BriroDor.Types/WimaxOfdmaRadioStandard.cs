// Stand-in for the host platform's data model: WimaxOfdmaRadioStandard (BriroDor.Types).
namespace BriroDor.Types
{
    public enum WimaxOfdmaRadioStandard
    {
        None,
        // The names the callers give the 802.16e-2005 standard share one value, and those of WiBro another.
        IEEE80216_2005,
        Wibro80216,
        IEEE0216e2005 = IEEE80216_2005,
        Ieee802_16e2005 = IEEE80216_2005,
        WimaxOFDMAStd802_16e = IEEE80216_2005,
        Mobile = IEEE80216_2005,
        IEEE80216eOFDMA10MHzWiBro = Wibro80216,
        Wibro = Wibro80216,
        WimaxOFDMAStdWibro = Wibro80216,
        WimaxOfdma = IEEE80216_2005,
    }
}
