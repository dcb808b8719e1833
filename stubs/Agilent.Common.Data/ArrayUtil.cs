// Stand-in for the host platform's services: ArrayUtil (Agilent.Common.Data).
namespace Agilent.Common.Data
{
    public class ArrayUtil
    {
    }
}
