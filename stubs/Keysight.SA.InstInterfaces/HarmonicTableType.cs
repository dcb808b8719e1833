// Stand-in for the host platform's services: HarmonicTableType (Keysight.SA.InstInterfaces).
namespace Keysight.SA.InstInterfaces
{
    public enum HarmonicTableType
    {
        Dual,
        Multi,
        Single,
    }
}
