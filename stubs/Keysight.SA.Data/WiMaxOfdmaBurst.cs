// Stand-in for the host platform's data model: WiMaxOfdmaBurst (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class WiMaxOfdmaBurst
    {
    }
}
