// Stand-in for the host platform's physics and hardware layer: ShortFileUtil (BriroDor.Physics).
namespace BriroDor.Physics
{
    public class ShortFileUtil
    {
    }
}
