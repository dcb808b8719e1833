// Stand-in for the host platform's services: SwpTypeAutoRule (BriroDor.GPSA), the sweep type auto rules. The members are the
// names the measurements use. Several platform enums were merged into it: the sweep type rule's auto state takes the
// dynamic range rule (the swept analyzer's rule parameter has only Speed and Dynamic Range), fast sweeps the speed
// rule, and the FFT width rule reads speed as the width that depends on the VBW, dynamic range as the one that
// depends on the RBW.
namespace BriroDor.GPSA
{
    public enum SwpTypeAutoRule
    {
        Accuracy,
        AutoB,
        DynamicRange,
        FFTRule,
        HwLimitsFavorFFT,
        NoImpulse,
        RbwQualityDetector,
        SingleTone,
        Speed,
        StaticSteppedFC,
        SweptWhenNonEMIDetAndInCmprsMeasSync,
        Throughput,
        Auto = DynamicRange,
        Fast = Speed,
        RBWdependent = DynamicRange,
        VBWdependent = Speed,
        // The rules that the spurious emission ranges give the FFT width rule favour dynamic range: the width that
        // depends on the RBW.
        Avoidance = RBWdependent,
        Best = RBWdependent,
    }
}
