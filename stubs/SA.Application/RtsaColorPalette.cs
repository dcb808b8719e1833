// Stand-in for the host platform's services: RtsaColorPalette (SA.Application).
namespace SA.Application
{
    public enum RtsaColorPalette
    {
        Rainbow1,
    }
}
