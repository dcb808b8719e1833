// Stand-in for the host platform's data model: StateItem (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class StateItem
    {
        public static object StateItemTypes { get; set; }
    }
}
