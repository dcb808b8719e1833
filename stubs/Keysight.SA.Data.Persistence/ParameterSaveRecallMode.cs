// Stand-in for the host platform's data model: ParameterSaveRecallMode (Keysight.SA.Data.Persistence).
namespace Keysight.SA.Data.Persistence
{
    public enum ParameterSaveRecallMode
    {
        Auto,
        Cfg,
    }
}
