// Stand-in for the host platform's data model: TimeRefType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum TimeRefType
    {
        BurstMid,
        BurstStart,
        MidOfBurst,
        Preamble,
        Rising,
        StartOfSymbol,
        LeadingEdge,
        MidPoint,
        Index,
    }
}
