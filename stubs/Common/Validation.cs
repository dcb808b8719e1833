// Stand-in for the host platform's services: Validation (Common).
namespace Common
{
    public class Validation
    {
    }
}
