// Stand-in for the host platform's data model: NBIoTNpuschGroupHoping (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class NBIoTNpuschGroupHoping
    {
    }
}
