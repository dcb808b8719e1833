// Stand-in for the host platform's services: WlanEvmMeasReadFetch (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class WlanEvmMeasReadFetch
    {
    }
}
