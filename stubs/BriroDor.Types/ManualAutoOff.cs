// Stand-in for the host platform's data model: ManualAutoOff (BriroDor.Types).
namespace BriroDor.Types
{
    public enum ManualAutoOff
    {
        Off,
        Manual,
        Auto,
        AutoSweep,
        MAC21Auto,
        OFF,
        MANUAL,
        AutoOn,
        ManualAutoAtten,
        ManualUserSpecify,
        AUTO,
        Keep,
    }
}
