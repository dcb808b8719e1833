// Stand-in for the host platform's services: LimitPassFail (Keysight.SA.Hooks).
namespace Keysight.SA.Hooks
{
    public class LimitPassFail
    {
        public static global::Keysight.SA.Hooks.LimitPassFail Pass { get; set; }
    }
}
