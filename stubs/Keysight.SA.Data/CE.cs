// Stand-in for the host platform's data model: CE (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class CE
    {
    }
}
