// Stand-in for the host platform's data model: SaveRecallSetting (BriroDor.Data).
namespace BriroDor.Data
{
    public enum SaveRecallSetting
    {
        State,
        Ignore,
    }
}
