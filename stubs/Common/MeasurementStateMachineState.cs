// Stand-in for the host platform's services: MeasurementStateMachineState (Common).
namespace Common
{
    public enum MeasurementStateMachineState
    {
    }
}
