// Stand-in for the host platform's data model: SaveRecallTypeArgs (BriroDor.Serialize).
namespace BriroDor.Serialize
{
    public class SaveRecallTypeArgs : System.EventArgs
    {
        public int Type { get; set; }
    }
}
