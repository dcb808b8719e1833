// Stand-in for the host platform's services: SwpTypeAutoRule (BriroDor.GPSA), the sweep type auto rules. The members are the
// names the measurements use.
namespace BriroDor.GPSA
{
    public enum SwpTypeAutoRule
    {
        Accuracy,
        Auto,
        AutoB,
        Avoidance,
        Best,
        DynamicRange,
        FFTRule,
        Fast,
        HwLimitsFavorFFT,
        NoImpulse,
        RBWdependent,
        RbwQualityDetector,
        SingleTone,
        Speed,
        StaticSteppedFC,
        SweptWhenNonEMIDetAndInCmprsMeasSync,
        Throughput,
        VBWdependent,
    }
}
