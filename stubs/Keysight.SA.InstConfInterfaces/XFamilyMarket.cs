// Stand-in for the host platform's data model: XFamilyMarket (Keysight.SA.InstConfInterfaces).
namespace Keysight.SA.InstConfInterfaces
{
    public enum XFamilyMarket
    {
        Pf,
        UpconvertSA,
        WLAN,
    }
}
