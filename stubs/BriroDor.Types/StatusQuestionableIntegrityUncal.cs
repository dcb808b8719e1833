// Stand-in for the host platform's data model: StatusQuestionableIntegrityUncal (BriroDor.Types).
namespace BriroDor.Types
{
    public enum StatusQuestionableIntegrityUncal
    {
        PreampUnspec,
        MeasUncal,
        Calibration,
        UserCalError,
        UserCal,
        TgUncalFreqRbwPoint,
        TgUncalAmp,
    }
}
