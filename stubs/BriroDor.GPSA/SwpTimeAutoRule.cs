// Stand-in for the host platform's services: SwpTimeAutoRule (BriroDor.GPSA), the sweep time auto rules. The members are the
// names the measurements use.
namespace BriroDor.GPSA
{
    public enum SwpTimeAutoRule
    {
        AUTO,
        Accuracy,
        Auto,
        Coupled,
        Fast,
        HwLimitsFavorFFT,
        NONE,
        No,
        NoAuto,
        Norm,
        Normal,
        Optimal,
        PointRatio,
        SWPAUTORULE_DEFAULT,
        StaticEmp,
        SweepTimeAutoNone,
        kCouplePoints,
        kCoupleResBW,
    }
}
