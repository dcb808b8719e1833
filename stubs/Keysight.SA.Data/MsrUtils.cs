// Stand-in for the host platform's data model: MsrUtils (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class MsrUtils
    {
    }
}
