// Stand-in for the host platform's services: Wcdma (Agilent).
namespace Agilent
{
    public class Wcdma
    {
    }
}
