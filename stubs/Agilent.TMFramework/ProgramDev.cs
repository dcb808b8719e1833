// Stand-in for the host platform's services: ProgramDev (Agilent.TMFramework).
namespace Agilent.TMFramework
{
    public class ProgramDev
    {
    }
}
