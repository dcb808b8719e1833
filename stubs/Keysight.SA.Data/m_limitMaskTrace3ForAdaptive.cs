// Stand-in for the host platform's data model: m_limitMaskTrace3ForAdaptive (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class m_limitMaskTrace3ForAdaptive
    {
        public static void Resize(double p0) { }
        public static int Length { get; set; }
    }
}
