// Stand-in for the host platform's services: m_rightIm3rdOrderFreqList (Agilent.TMFrameworkInternal).
namespace Agilent.TMFrameworkInternal
{
    public class m_rightIm3rdOrderFreqList
    {
        public static void Clear() { }
    }
}
