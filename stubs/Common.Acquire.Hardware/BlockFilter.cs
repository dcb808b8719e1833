// Stand-in for the host platform's services: BlockFilter (Common.Acquire.Hardware).
namespace Common.Acquire.Hardware
{
    public class BlockFilter
    {
    }
}
