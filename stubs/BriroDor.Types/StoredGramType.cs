// Stand-in for the host platform's data model: StoredGramType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum StoredGramType
    {
        GramTypeF,
        GramTypeE,
        GramTypeG,
        GramTypeH,
        SpecGram,
        PvtGram,
        RtSpecGram,
        RtPvtGram,
        Average,
        Maxhold,
    }
}
