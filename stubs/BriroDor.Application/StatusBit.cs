// Stand-in for the host platform's services: StatusBit (BriroDor.Application).
namespace BriroDor.Application
{
    public class StatusBit
    {
    }
}
