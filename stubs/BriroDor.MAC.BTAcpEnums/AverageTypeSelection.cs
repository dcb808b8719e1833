// Stand-in for the host platform's measurement engines: AverageTypeSelection (BriroDor.MAC.BTAcpEnums),
// how the Bluetooth ACP engine averages its traces.
namespace BriroDor.MAC.BTAcpEnums
{
    public enum AverageTypeSelection
    {
        None,
        Normal,
        Average,
        MaxHold,
        MinHold,
        Power,
        RMS,
    }
}
