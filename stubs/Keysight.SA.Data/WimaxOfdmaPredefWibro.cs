// Stand-in for the host platform's data model: WimaxOfdmaPredefWibro (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    /// <summary>
    /// WiBro bandwidth presets, several of whose names differ only in case.
    /// </summary>
    public enum WimaxOfdmaPredefWibro
    {
        BW10MHz,
        BW10Mhz,
        BW17_5MHz,
        BW1_75Mhz,
        BW20MHz,
        BW4_375MHz,
        BW5MHz,
        BW8_75MHz,
        BW8_75Mhz,
        Bw17_5MHz,
        Bw4_375MHz,
        Bw8_75MHz,
        Custom,
        WIBRO9_875_10_75_1024,
        WIBRO9_875_4_878_512,
        WIBRO9_875_8_75_512,
        WiBro8MHzTDD5ms01Ty2,
        WiBro9MHzTDD5ms01Ty2,
        bw17_5MHz,
        bw4_375MHz,
        bw8_75MHz,
    }
}
