// Stand-in for the host platform's data model: AppState (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum AppState
    {
        Vsa,
    }
}
