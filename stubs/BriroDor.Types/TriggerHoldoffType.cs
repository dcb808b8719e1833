// Stand-in for the host platform's data model: TriggerHoldoffType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum TriggerHoldoffType
    {
        Below,
        Delay,
        TriggerHoldoff,
        DelayAfterSync,
        mSec2u,
        IMMediate,
        Sweep,
        Frame,
        TriggeringPolarityDiablesWhenSwept,
    }
}
