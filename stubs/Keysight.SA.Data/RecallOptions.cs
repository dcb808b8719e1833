// Stand-in for the host platform's data model: RecallOptions (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum RecallOptions
    {
        Instrument,
        Screen,
        Settings,
    }
}
