// Stand-in for the host platform's measurement engines and signal processing: CalcAutoFftWidth (BriroDor.MAC.Sem).
namespace BriroDor.MAC.Sem
{
    public class CalcAutoFftWidth
    {
    }
}
