// Stand-in for the host platform's VSA engine: LogicalChannelOperation (BriroDor.Vsa).
namespace BriroDor.Vsa
{
    public class LogicalChannelOperation
    {
    }
}
