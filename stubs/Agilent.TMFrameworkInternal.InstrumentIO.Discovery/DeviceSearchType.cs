// Stand-in for the host platform's services: DeviceSearchType (Agilent.TMFrameworkInternal.InstrumentIO.Discovery).
namespace Agilent.TMFrameworkInternal.InstrumentIO.Discovery
{
    public enum DeviceSearchType
    {
        GPIB,
        LAN,
        SearchAll,
        USB,
    }
}
