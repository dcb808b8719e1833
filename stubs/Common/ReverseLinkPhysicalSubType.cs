// Stand-in for the host platform's services: ReverseLinkPhysicalSubType (Common).
namespace Common
{
    public enum ReverseLinkPhysicalSubType
    {
        DRC1,
    }
}
