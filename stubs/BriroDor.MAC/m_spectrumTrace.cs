// Stand-in for the host platform's measurement engines and signal processing: m_spectrumTrace (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class m_spectrumTrace
    {
    }
}
