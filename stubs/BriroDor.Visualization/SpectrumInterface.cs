// Stand-in for the host platform's services: SpectrumInterface (BriroDor.Visualization).
namespace BriroDor.Visualization
{
    public class SpectrumInterface
    {
    }
}
