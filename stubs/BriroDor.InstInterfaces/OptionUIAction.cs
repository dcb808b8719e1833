// Stand-in for the host platform's data model: OptionUIAction (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class OptionUIAction
    {
        public static void AddACOption(object p0, object p1) { }
    }
}
