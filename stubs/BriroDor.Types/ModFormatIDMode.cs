// Stand-in for the host platform's data model: ModFormatIDMode (BriroDor.Types).
namespace BriroDor.Types
{
    public enum ModFormatIDMode
    {
        Off,
        UserEntry,
    }
}
