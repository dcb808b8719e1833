// Stand-in for the host platform's services: MessageResource (BriroDor.Application).
namespace BriroDor.Application
{
    public class MessageResource
    {
    }
}
