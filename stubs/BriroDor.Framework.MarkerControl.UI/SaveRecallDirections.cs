// Stand-in for the host platform's services: SaveRecallDirections (BriroDor.Framework.MarkerControl.UI).
namespace BriroDor.Framework.MarkerControl.UI
{
    public class SaveRecallDirections
    {
        public static object InAppOnly { get; set; }
        public static object InDisabled { get; set; }
        public static object InEnabled { get; set; }
        public static object OutAppOnly { get; set; }
        public static object OutEnabled { get; set; }
    }
}
