// Stand-in for the host platform's services: Setting (Keysight.SAPhysics.Interfaces30), the keyed facet
// of a parameter that the code reaches through a cast.
namespace Keysight.SAPhysics.Interfaces30
{
    public interface Setting
    {
        string Key { get; set; }
        object SaveRecallType { get; set; }
    }
}
