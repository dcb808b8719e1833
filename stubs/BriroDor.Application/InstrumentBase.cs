// Stand-in for the host platform's services: InstrumentBase (BriroDor.Application).
namespace BriroDor.Application
{
    public class InstrumentBase
    {
    }
}
