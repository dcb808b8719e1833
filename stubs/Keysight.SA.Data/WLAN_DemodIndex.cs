// Stand-in for the host platform's data model: WLAN_DemodIndex (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class WLAN_DemodIndex
    {
    }
}
