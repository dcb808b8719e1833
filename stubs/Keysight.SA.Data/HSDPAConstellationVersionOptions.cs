// Stand-in for the host platform's data model: HSDPAConstellationVersionOptions (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum HSDPAConstellationVersionOptions
    {
        notDecoded,
    }
}
