// Stand-in for the host platform's data model: LimYRef (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class LimYRef
    {
    }
}
