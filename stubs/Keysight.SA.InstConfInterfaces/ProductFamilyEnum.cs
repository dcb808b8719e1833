// Stand-in for the host platform's data model: ProductFamilyEnum (Keysight.SA.InstConfInterfaces).
namespace Keysight.SA.InstConfInterfaces
{
    /// <summary>
    /// Product families as enum members; Pxa and PXA differ only in case.
    /// </summary>
    public enum ProductFamilyEnum
    {
        Analyzer,
        B2000,
        BuiltInPhase,
        EXA,
        FLEX,
        HWAFamily,
        Instr_PC,
        M938x,
        MXA,
        MXE,
        MXE_Receiver,
        MilOscilloscope,
        ModularTransceiverTester,
        NFE,
        NR,
        NX90xxx,
        NXA_CDMA,
        P90xxx,
        PXA,
        Purple,
        Pxa,
        RTSA,
        SL,
        Swedish,
        TulipSB,
        UXA,
        UXM,
        VSG,
        VectorSignalAnalysis,
        X,
        X_Signal_Analyzer,
    }
}
