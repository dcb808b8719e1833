// Stand-in for the host platform's services: GroupByEnum (Keysight.Hooks).
namespace Keysight.Hooks
{
    public enum GroupByEnum
    {
    }
}
