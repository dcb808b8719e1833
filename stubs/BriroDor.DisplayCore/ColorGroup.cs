// Stand-in for the host platform's services: ColorGroup (BriroDor.DisplayCore).
namespace BriroDor.DisplayCore
{
    public class ColorGroup
    {
    }
}
