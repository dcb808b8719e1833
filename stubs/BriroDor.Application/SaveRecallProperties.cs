// Stand-in for the host platform's services: SaveRecallProperties (BriroDor.Application).
namespace BriroDor.Application
{
    public class SaveRecallProperties
    {
        public static global::Keysight.SA.Data.SaveRecallType Normal { get; set; }
        public static global::Keysight.SA.Data.SaveRecallType UserInformational { get; set; }
    }
}
