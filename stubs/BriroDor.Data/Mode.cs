// Stand-in for the host platform's data model: Mode (BriroDor.Data).
namespace BriroDor.Data
{
    public enum Mode
    {
        Spectrum,
    }
}
