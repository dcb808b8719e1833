// Stand-in for the host platform's services: ShareableType (BriroDor.Utils).
namespace BriroDor.Utils
{
    public enum ShareableType
    {
        None,
        SweptMeasFunc,
    }
}
