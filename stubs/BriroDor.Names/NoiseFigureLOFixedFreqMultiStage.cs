// Stand-in for the host platform's services: NoiseFigureLOFixedFreqMultiStage (BriroDor.Names).
namespace BriroDor.Names
{
    public class NoiseFigureLOFixedFreqMultiStage
    {
    }
}
