// Stand-in for the host platform's data model: FrequencyContext (BriroDor.Types).
namespace BriroDor.Types
{
    public enum FrequencyContext
    {
        IFtoLO,
        Lo,
        Rf,
        If,
        LO,
        IF,
        IFSide,
        LOSide,
        RFSide,
        DutPath,
        RF,
        InputFrequency,
        IFFrequency,
        LOFrequency,
        IFTablesOnly,
        LOFreqTableOnly,
        IFSweep,
        LOPath,
        Input,
        Local,
        OutputFrequency,
        LoFrequency,
    }
}
