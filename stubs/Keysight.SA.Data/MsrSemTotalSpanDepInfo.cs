// Stand-in for the host platform's data model: MsrSemTotalSpanDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class MsrSemTotalSpanDepInfo
    {
    }
}
