// Stand-in for the host platform's data model: MmrDeEmphasis (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum MmrDeEmphasis
    {
        FiftyUs,
        None,
        Off,
        SeventyFiveUs,
        TwentyFiveUs,
        Us750,
    }
}
