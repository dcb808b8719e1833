// Stand-in for the host platform's services: NoiseFigureIFFixedFreqMultiStage (BriroDor.Names).
namespace BriroDor.Names
{
    public class NoiseFigureIFFixedFreqMultiStage
    {
    }
}
