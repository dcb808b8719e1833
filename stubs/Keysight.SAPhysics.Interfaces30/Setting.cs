// Stand-in for the host platform's services: Setting (Keysight.SAPhysics.Interfaces30).
namespace Keysight.SAPhysics.Interfaces30
{
    public class Setting
    {
        public string Key { get; set; }
        public object SaveRecallType { get; set; }
    }
}
