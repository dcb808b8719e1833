// Stand-in for the host platform's data model: FrequencyContext (BriroDor.Types). Several platform enums were merged
// here: the names that stand for one side of the noise figure's frequency context (RF, IF, LO) share a number.
namespace BriroDor.Types
{
    public enum FrequencyContext
    {
        RF,
        IF,
        LO,
        // The names other callers give the sides share their numbers; the context's default (IF tables only) is the RF side,
        // and its members that the LO mode disables are the IF (not available when the LO is swept) and LO sides.
        Rf = RF,
        RFSide = RF,
        InputFrequency = RF,
        Input = RF,
        DutPath = RF,
        IFTablesOnly = RF,
        If = IF,
        IFSide = IF,
        OutputFrequency = IF,
        IFFrequency = IF,
        IFtoLO = IF,
        LOFreqTableOnly = IF,
        Lo = LO,
        LOSide = LO,
        LoFrequency = LO,
        LOFrequency = LO,
        Local = LO,
        LOPath = LO,
        IFSweep = LO,
    }
}
