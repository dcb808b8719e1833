// Stand-in for the host platform's data model: FmtMaskTrigCriteria (BriroDor.Types).
namespace BriroDor.Types
{
    public enum FmtMaskTrigCriteria
    {
        EntirelyInsidePattle,
        EntirelyOutsidePattle,
        eLeaving,
        eInside,
        eOutside,
        eEnterAndLeaving,
        eLeaveAndEnter,
        eEntering,
        Enter,
        Exit,
        TriggerInside,
    }
}
