// Stand-in for the host platform's services: m_spectrumTrace3 (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class m_spectrumTrace3
    {
        public static void Resize(int a0) { }
    }
}
