// Stand-in for the host platform's services: AmpcorPhysicsUtil (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class AmpcorPhysicsUtil
    {
        public static object AmpcorDefaultNumber { get; set; }
    }
}
