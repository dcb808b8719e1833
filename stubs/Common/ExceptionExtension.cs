// Stand-in for the host platform's services: ExceptionExtension (Common).
namespace Common
{
    public class ExceptionExtension
    {
    }
}
