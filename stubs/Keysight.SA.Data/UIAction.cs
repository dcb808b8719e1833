// Stand-in for the host platform's data model: UIAction (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class UIAction
    {
        public UIAction() { }
        public UIAction(global::System.Func<string> p0, object p1) { }
    }
}
