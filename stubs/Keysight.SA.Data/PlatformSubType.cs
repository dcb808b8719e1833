// Stand-in for the host platform's data model: PlatformSubType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum PlatformSubType
    {
        DoMoBs,
    }
}
