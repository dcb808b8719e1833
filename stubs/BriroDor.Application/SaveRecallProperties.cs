// Stand-in for the host platform's services: SaveRecallProperties (BriroDor.Application).
namespace BriroDor.Application
{
    public class SaveRecallProperties
    {
        public static object Normal { get; set; }
        public static object UserInformational { get; set; }
    }
}
