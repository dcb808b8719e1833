// Stand-in for the host platform's measurement engines and signal processing: SCPI_ERRORS (BriroDor.MAC).
namespace BriroDor.MAC
{
    public enum SCPI_ERRORS
    {
        TooManyValues,
        ValueClipped,
    }
}
