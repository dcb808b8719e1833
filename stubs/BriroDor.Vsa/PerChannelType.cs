// Stand-in for the host platform's VSA engine: PerChannelType (BriroDor.Vsa).
namespace BriroDor.Vsa
{
    public enum PerChannelType
    {
        Neither,
        Both,
    }
}
