// Stand-in for the host platform's services: LteAppName (LteMeasureCommon).
namespace LteMeasureCommon
{
    public class LteAppName
    {
        public static object LTEADVTDD { get; set; }
    }
}
