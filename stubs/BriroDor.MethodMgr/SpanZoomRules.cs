// Stand-in for the host platform's services: SpanZoomRules (BriroDor.MethodMgr).
namespace BriroDor.MethodMgr
{
    public class SpanZoomRules
    {
        public static double Ratio(object sweepPoints, object spanRequest, object previousSpan, object rbwRatio, object rbwRatioMode) => default;
    }
}
