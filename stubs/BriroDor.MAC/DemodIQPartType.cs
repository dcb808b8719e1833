// Stand-in for the host platform's measurement engines and signal processing: DemodIQPartType (BriroDor.MAC).
namespace BriroDor.MAC
{
    public enum DemodIQPartType
    {
        Iphase,
        Qphase,
        IQCombined,
        I_PHASE,
        Q_PHASE,
        IQ_COMBINE,
        I,
        Q,
        IQ,
        IQSum,
    }
}
