// Stand-in for the host platform's services: m_userTraces (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class m_userTraces
    {
        public static int Length { get; set; }
    }
}
