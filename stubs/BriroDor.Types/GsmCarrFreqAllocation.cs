// Stand-in for the host platform's data model: GsmCarrFreqAllocation (BriroDor.Types).
namespace BriroDor.Types
{
    public enum GsmCarrFreqAllocation
    {
        EqualInterval,
        NonSymmetrical_200,
        Contiguous,
        FREQALLOC_CONTINUOUS,
        DualBand,
        NonContiguous,
        NonEquiSpaced,
        NonContinous,
    }
}
