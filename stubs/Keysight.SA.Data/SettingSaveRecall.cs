// Stand-in for the host platform's data model: SettingSaveRecall (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SettingSaveRecall
    {
    }
}
