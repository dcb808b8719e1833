// Stand-in for the host platform's services: SlotSyncMode (BriroDor.Framework.TestMeasurement).
namespace BriroDor.Framework.TestMeasurement
{
    public enum SlotSyncMode
    {
        PhysicsGsmSslAutoNoRfSnc,
        PhysicsGsmSslAutoRfSnc,
        PhysicsGsmSslMntNoRfSnc,
        PhysicsGsmSslMntRfSnc,
    }
}
