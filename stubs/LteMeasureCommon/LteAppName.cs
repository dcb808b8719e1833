// Stand-in for the host platform's services: LteAppName (LteMeasureCommon).
namespace LteMeasureCommon
{
    public class LteAppName
    {
        public static string LTEADVTDD => nameof(LTEADVTDD);
    }
}
