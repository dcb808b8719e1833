// Stand-in for the host platform's physics and hardware layer: UserPortLine (Agilent.Physics).
namespace Agilent.Physics
{
    public class UserPortLine
    {
    }
}
