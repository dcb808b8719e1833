// Stand-in for the host platform's data model: ErrorCodes (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class ErrorCodes
    {
    }
}
