// Stand-in for the host platform's data model: BbiqSignalInput (BriroDor.Types).
namespace BriroDor.Types
{
    public enum BbiqSignalInput
    {
        FrontPanelBbiqComplex,
        DsaBbiqChannel1,
        DsaBbiqChannel2,
        DsaBbiqChannel3,
        AuxPath,
    }
}
