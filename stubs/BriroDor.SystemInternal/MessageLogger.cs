// Stand-in for the host platform's services: MessageLogger (BriroDor.SystemInternal).
namespace BriroDor.SystemInternal
{
    public class MessageLogger
    {
        public static object Instance { get; set; }
    }
}
