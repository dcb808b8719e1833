// Stand-in for the host platform's services: SpanZoomRules (BriroDor.MethodMgr).
namespace BriroDor.MethodMgr
{
    public class SpanZoomRules
    {
        public static double Ratio(object a0, object a1, object a2, object a3, object a4) => default;
    }
}
