// Stand-in for the host platform's data model: ExternalSweepSettings (Keysight.SA.Data), the names
// under which the external sweep settings are kept in a data dictionary.
namespace Keysight.SA.Data
{
    public static class ExternalSweepSettings
    {
        public static class DataKey
        {
            public const string GateState = "GateState";
        }
    }
}
