// Stand-in for the host platform's services: NoiseCorrections (BriroDor.SmiTools).
namespace BriroDor.SmiTools
{
    public class NoiseCorrections
    {
        public double[] DIAGLastExcursions { get; set; }
    }
}
