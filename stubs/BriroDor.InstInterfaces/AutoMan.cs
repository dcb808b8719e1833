// Stand-in for the host platform's data model: AutoMan (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class AutoMan
    {
        public static global::BriroDor.InstInterfaces.AutoMan Auto { get; set; }
        public static object Automatic { get; set; }
        public static object Man { get; set; }
        public static object Manual { get; set; }
    }
}
