// Stand-in for the host platform's data model: DataSaveRecall (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class DataSaveRecall
    {
    }
}
