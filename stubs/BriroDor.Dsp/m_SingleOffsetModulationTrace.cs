// Stand-in for the host platform's measurement engines and signal processing: m_SingleOffsetModulationTrace (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public class m_SingleOffsetModulationTrace
    {
        public static void Resize(int p0) { }
    }
}
