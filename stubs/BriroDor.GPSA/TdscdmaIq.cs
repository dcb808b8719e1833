// Stand-in for the host platform's services: TdscdmaIq (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class TdscdmaIq
    {
    }
}
