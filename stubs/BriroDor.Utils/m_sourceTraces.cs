// Stand-in for the host platform's services: m_sourceTraces (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class m_sourceTraces
    {
        public static int Length { get; set; }
    }
}
