// Stand-in for the host platform's measurement engines and signal processing: the Aclr engine (BriroDor.MAC), with its types.
namespace BriroDor.MAC
{
    public class Aclr
    {
        public enum InvalidValueType
        {
            QNaN,
        }
    }
}
