// Stand-in for the host platform's services: Dsp (Agilent.TMFrameworkInternal.DataAnalysis).
namespace Agilent.TMFrameworkInternal.DataAnalysis
{
    public class Dsp
    {
    }
}
