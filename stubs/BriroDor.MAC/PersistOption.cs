// Stand-in for the host platform's measurement engines and signal processing: PersistOption (BriroDor.MAC).
namespace BriroDor.MAC
{
    public enum PersistOption
    {
        OnlyReset,
        SaveAll,
    }
}
