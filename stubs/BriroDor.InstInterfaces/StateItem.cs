// Stand-in for the host platform's data model: StateItem (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class StateItem
    {
        public static class StateItemTypes { public static readonly global::Keysight.SA.Data.SaveRecallType Persistent = global::Keysight.SA.Data.SaveRecallType.UserPersistent; }
    }
}
