// Stand-in for the host platform's services: MccMacIQMeasBase (Keysight.SA.FrameworkCommon).
namespace Keysight.SA.FrameworkCommon
{
    public class MccMacIQMeasBase : global::BriroDor.MAC.MacIQMeasBase
    {
    }
}
