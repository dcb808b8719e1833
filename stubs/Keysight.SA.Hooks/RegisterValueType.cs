// Stand-in for the host platform's services: RegisterValueType (Keysight.SA.Hooks).
namespace Keysight.SA.Hooks
{
    public enum RegisterValueType
    {
        Application,
        Measurement,
        MeasurementSetup,
    }
}
