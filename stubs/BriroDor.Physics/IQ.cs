// Stand-in for the host platform's physics and hardware layer: IQ (BriroDor.Physics).
namespace BriroDor.Physics
{
    public class IQ
    {
    }
}
