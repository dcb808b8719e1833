// Stand-in for the host platform's data model: UIAction (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class UIAction
    {
    }
}
