// Stand-in for the host platform's VSA engine: LogicalChannelOperation (BriroDor.VsaInternal).
namespace BriroDor.VsaInternal
{
    public enum LogicalChannelOperation
    {
        AND,
        OR,
        InPhaseQuad,
    }
}
