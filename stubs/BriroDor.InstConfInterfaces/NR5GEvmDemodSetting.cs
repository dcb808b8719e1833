// Stand-in for the host platform's services: NR5GEvmDemodSetting (BriroDor.InstConfInterfaces).
namespace BriroDor.InstConfInterfaces
{
    public class NR5GEvmDemodSetting
    {
    }
}
