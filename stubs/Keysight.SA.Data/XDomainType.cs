// Stand-in for the host platform's data model: XDomainType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum XDomainType
    {
        dmmXFrequency,
        dmmXTime,
    }
}
