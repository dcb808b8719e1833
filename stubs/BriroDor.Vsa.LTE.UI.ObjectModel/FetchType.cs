// Stand-in for the host platform's VSA engine: FetchType (BriroDor.Vsa.LTE.UI.ObjectModel).
namespace BriroDor.Vsa.LTE.UI.ObjectModel
{
    public enum FetchType
    {
        AcqRmsEvmTime,
        DelayTrace,
        PhaseTrace,
        AmpTrace,
        DatDevIqDb,
        MERVsCarr,
        ConstIQdB,
    }
}
