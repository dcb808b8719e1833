// Stand-in for the host platform's services: TunedRfLvlMeasMode (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public enum TunedRfLvlMeasMode
    {
        MacCalibrate,
        MacMtLevel,
        MacSaRangeLevel,
        MacSwitchingLevel,
    }
}
