// Stand-in for the host platform's services: GroupByEnum (BriroDor.LicenseCommonInterfaces).
namespace BriroDor.LicenseCommonInterfaces
{
    public enum GroupByEnum
    {
        SlotDesignator,
    }
}
