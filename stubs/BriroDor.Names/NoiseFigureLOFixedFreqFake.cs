// Stand-in for the host platform's services: NoiseFigureLOFixedFreqFake (BriroDor.Names).
namespace BriroDor.Names
{
    public class NoiseFigureLOFixedFreqFake
    {
    }
}
