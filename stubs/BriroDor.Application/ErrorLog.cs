// Stand-in for the host platform's services: ErrorLog (BriroDor.Application).
namespace BriroDor.Application
{
    public class ErrorLog
    {
    }
}
