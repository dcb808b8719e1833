// Stand-in for the host platform's data model: MicrowavePathControl (BriroDor.Types).
namespace BriroDor.Types
{
    public enum MicrowavePathControl
    {
        Path500MHZ,
        Path2GHZ,
        Path7GHZ,
    }
}
