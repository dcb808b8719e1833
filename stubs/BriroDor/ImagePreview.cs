// Stand-in for the host platform's services: ImagePreview (BriroDor).
namespace BriroDor
{
    public class ImagePreview
    {
    }
}
