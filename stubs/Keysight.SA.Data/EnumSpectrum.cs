// Stand-in for the host platform's data model: EnumSpectrum (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum EnumSpectrum
    {
        Invert,
    }
}
