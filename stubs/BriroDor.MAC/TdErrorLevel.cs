// Stand-in for the host platform's measurement engines and signal processing: TdErrorLevel (BriroDor.MAC).
namespace BriroDor.MAC
{
    public enum TdErrorLevel
    {
        ErrorNone,
        Warning,
    }
}
