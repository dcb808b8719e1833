// Stand-in for the host platform's data model: WimaxOfdmaRadioStandard (BriroDor.Types).
namespace BriroDor.Types
{
    public enum WimaxOfdmaRadioStandard
    {
        None,
        Ieee802_16e2005,
        Wibro,
        WimaxOFDMAStd802_16e,
        WimaxOFDMAStdWibro,
        WimaxOfdma,
        IEEE80216_2005,
        Wibro80216,
        IEEE0216e2005,
        IEEE80216eOFDMA10MHzWiBro,
        Mobile,
    }
}
