// Stand-in for the host platform's data model: m_leftIm3rdOrderFreqList (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class m_leftIm3rdOrderFreqList
    {
        public static void Clear() { }
    }
}
