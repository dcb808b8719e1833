// Stand-in for the host platform's data model: ExternalSweepSettings (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum ExternalSweepSettings
    {
        DataKey,
    }
}
