// Stand-in for the host platform's data model: DigitalVideoChanelPlanSerializer (BriroDor.Serialize).
namespace BriroDor.Serialize
{
    public class DigitalVideoChanelPlanSerializer
    {
    }
}
