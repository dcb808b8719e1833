// Stand-in for the host platform's data model: PferMeas (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class PferMeas
    {
    }
}
