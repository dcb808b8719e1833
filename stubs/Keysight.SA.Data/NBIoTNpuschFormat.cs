// Stand-in for the host platform's data model: NBIoTNpuschFormat (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum NBIoTNpuschFormat
    {
        Format1,
        Format2,
    }
}
