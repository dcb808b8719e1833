// Stand-in for the host platform's services: WhichLimit (BriroDor.GPSA), which limit a setting names. The members are the
// names the measurements use.
namespace BriroDor.GPSA
{
    public enum WhichLimit
    {
        LimitOne,
        LspecOrScanLimit,
    }
}
