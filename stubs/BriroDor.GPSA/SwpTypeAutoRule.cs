// Stand-in for the host platform's services: SwpTypeAutoRule (BriroDor.GPSA), the sweep type auto rules. The members are the
// names the measurements use.
namespace BriroDor.GPSA
{
    public enum SwpTypeAutoRule
    {
        Accuracy,
        Auto,
        AutoB,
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
        // The rules that the spurious emission ranges give the FFT width rule favour dynamic range: the width that
        // depends on the RBW.
        Avoidance = RBWdependent,
        Best = RBWdependent,
    }
}
