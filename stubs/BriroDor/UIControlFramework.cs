// Stand-in for the host platform's services: UIControlFramework (BriroDor).
namespace BriroDor
{
    public enum UIControlFramework
    {
        Presentation,
    }
}
