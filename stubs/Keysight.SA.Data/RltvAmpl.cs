// Stand-in for the host platform's data model: RltvAmpl (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class RltvAmpl
    {
    }
}
