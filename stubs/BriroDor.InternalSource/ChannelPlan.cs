// Stand-in for the host platform's physics and hardware layer: ChannelPlan (BriroDor.InternalSource).
namespace BriroDor.InternalSource
{
    public class ChannelPlan
    {
        public static object Instance { get; set; }
    }
}
