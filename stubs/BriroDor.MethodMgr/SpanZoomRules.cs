// Stand-in for the host platform's services: SpanZoomRules (BriroDor.MethodMgr).
namespace BriroDor.MethodMgr
{
    public class SpanZoomRules
    {
    }
}
