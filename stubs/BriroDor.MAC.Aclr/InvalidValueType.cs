// Stand-in for the host platform's measurement engines and signal processing: InvalidValueType (BriroDor.MAC.Aclr).
namespace BriroDor.MAC.Aclr
{
    public enum InvalidValueType
    {
        QNaN,
    }
}
