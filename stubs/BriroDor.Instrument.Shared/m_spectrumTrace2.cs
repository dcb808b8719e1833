// Stand-in for the host platform's physics and hardware layer: m_spectrumTrace2 (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class m_spectrumTrace2
    {
        public static void Resize(int a0) { }
    }
}
