// Stand-in for the host platform's measurement engines and signal processing: CopyFromSystemOnSetupType (BriroDor.MAC).
namespace BriroDor.MAC
{
    public enum CopyFromSystemOnSetupType
    {
        DoNotCopy,
        CopySAInputs,
        CopyAll,
    }
}
