// Stand-in for the host platform's data model: RFPreselBandLock (BriroDor.Types).
namespace BriroDor.Types
{
    public enum RFPreselBandLock
    {
        Off,
        AutoUnlocked,
        Auto,
        kRFPreselBandLockTypeNone,
    }
}
