// Stand-in for the host platform's command (SCPI) and UI layer: SaveRecallType (Agilent.Ccl.Api.Data).
namespace Agilent.Ccl.Api.Data
{
    public enum SaveRecallType
    {
        PerMode,
        NoSave,
    }
}
