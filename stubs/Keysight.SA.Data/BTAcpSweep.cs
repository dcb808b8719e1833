// Stand-in for the host platform's data model: BTAcpSweep (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class BTAcpSweep
    {
    }
}
