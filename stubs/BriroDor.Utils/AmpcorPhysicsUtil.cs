// Stand-in for the host platform's services: AmpcorPhysicsUtil (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class AmpcorPhysicsUtil
    {
        public static int AmpcorDefaultNumber { get; set; }
    }
}
