// Stand-in for the host platform's services: ScpiUtil (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class ScpiUtil
    {
    }
}
