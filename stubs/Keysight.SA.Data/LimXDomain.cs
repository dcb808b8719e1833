// Stand-in for the host platform's data model: LimXDomain (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum LimXDomain
    {
        Frequency,
    }
}
