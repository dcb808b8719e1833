// Stand-in for the host platform's data model: TestLimit (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class TestLimit
    {
    }
}
