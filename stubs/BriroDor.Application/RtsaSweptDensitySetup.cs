// Stand-in for the host platform's services: RtsaSweptDensitySetup (BriroDor.Application).
namespace BriroDor.Application
{
    public class RtsaSweptDensitySetup
    {
        public void Setup(object a0, object a1, bool a2, object a3) { }
        public double ChunkSpacing { get; set; }
        public int NumChunks { get; set; }
        public RtsaSweptDensitySetup(object a0) { }
        public RtsaSweptDensitySetup() { }
    }
}
