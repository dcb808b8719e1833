// Stand-in for the host platform's measurement engines and signal processing: m_limitMaskTrace (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class m_limitMaskTrace
    {
    }
}
