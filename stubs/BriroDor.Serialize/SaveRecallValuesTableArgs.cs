// Stand-in for the host platform's data model: SaveRecallValuesTableArgs (BriroDor.Serialize).
namespace BriroDor.Serialize
{
    public class SaveRecallValuesTableArgs : System.EventArgs
    {
        public global::System.Collections.Hashtable ValuesTable { get; set; }
    }
}
