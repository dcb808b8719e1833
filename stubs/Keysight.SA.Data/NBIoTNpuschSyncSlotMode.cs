// Stand-in for the host platform's data model: NBIoTNpuschSyncSlotMode (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum NBIoTNpuschSyncSlotMode
    {
        Auto,
        UserSyncSlot,
    }
}
