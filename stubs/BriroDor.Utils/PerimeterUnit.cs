// Stand-in for the host platform's services: PerimeterUnit (BriroDor.Utils).
namespace BriroDor.Utils
{
    public enum PerimeterUnit
    {
        Divs,
        PU_GRID,
        TenPoint,
        Pixel,
    }
}
