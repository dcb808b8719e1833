// Stand-in for the host platform's services: EnumAnalysisTimeSlot (BriroDor.CSP.ImplementationExtensions).
namespace BriroDor.CSP.ImplementationExtensions
{
    public enum EnumAnalysisTimeSlot
    {
        DwPTS,
        TS0,
        TS1,
        TS2,
        TS3,
        TS4,
        TS5,
        TS6,
        UpPTS,
    }
}
