// Stand-in for the host platform's services: Tm (Agilent).
namespace Agilent
{
    public class Tm
    {
    }
}
