// Stand-in for the host platform's command (SCPI) and UI layer: PhysicsGsmModulationFormat (Keysight.Ccl.Api.UI.Scpi).
namespace Keysight.Ccl.Api.UI.Scpi
{
    public enum PhysicsGsmModulationFormat
    {
        PHYSICS_GSM_MOD_8PSK,
        PHYSICS_GSM_MOD_GMSK,
    }
}
