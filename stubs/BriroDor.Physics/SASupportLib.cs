// Stand-in for the host platform's physics and hardware layer: SASupportLib (BriroDor.Physics).
namespace BriroDor.Physics
{
    public class SASupportLib
    {
    }
}
