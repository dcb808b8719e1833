// Stand-in for the host platform's services: Dsa (Agilent).
namespace Agilent
{
    public class Dsa
    {
    }
}
