// Stand-in for the host platform's data model: Enum_RhoCdma1xev_SubType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum Enum_RhoCdma1xev_SubType
    {
        SostdC,
        Sostd3xc,
    }
}
