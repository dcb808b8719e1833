// Stand-in for the host platform's services: TraceMathMode (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public enum TraceMathMode
    {
    }
}
