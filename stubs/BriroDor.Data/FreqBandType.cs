// Stand-in for the host platform's data model: FreqBandType (BriroDor.Data).
namespace BriroDor.Data
{
    public enum FreqBandType
    {
        BTS,
        MS,
    }
}
