// Stand-in for the host platform's services: Perimeter (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class Perimeter
    {
    }
}
