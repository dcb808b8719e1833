// Stand-in for the host platform's data model: Instigator (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class Instigator
    {
        public static object Name { get; set; }
    }
}
