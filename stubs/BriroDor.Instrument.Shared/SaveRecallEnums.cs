// Stand-in for the host platform's physics and hardware layer: SaveRecallEnums (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public enum SaveRecallEnums
    {
        SaveInShelfSave,
    }
}
